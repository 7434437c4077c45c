/*
 * Forwards the two signals a UIControllable receives, changes of enable state and screen-size
 * changes, to a listener screen outside the UI system. The base handlers run first, and with a
 * null listener the signal is dropped.
 */
namespace Briletro
{
	/// <summary>
	/// UIManagerに載せる見えないUIControllable. UIでない画面(Legacy系のウィジェットを持つ画面)に,
	/// 操作できる状態の変化(排他制御のポップアップなど)と画面の大きさの変化を知らせる.
	/// </summary>
	public class UIControllableObserver : UIControllable
	{
		private UIControllableObserverListner listener;

		public UIControllableObserver(UICanvas _uiCanvas, UIControllableObserverListner _listener) : base(_uiCanvas)
		{
			listener = _listener;
		}

		protected override void totalizedEnableStatedChanged(bool enable)
		{
			base.totalizedEnableStatedChanged(enable);
			if (listener != null) {
				listener.TotalizedEnableStatedChanged(enable);
			}
		}

		public override void CalledChangedScreenSize()
		{
			base.CalledChangedScreenSize();
			if (listener != null) {
				listener.CalledChangedScreenSize();
			}
		}
	}
}
