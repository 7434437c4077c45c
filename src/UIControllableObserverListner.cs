namespace Briletro
{
	/// <summary>
	/// UIControllableObserverから知らせを受ける画面.
	/// </summary>
	public interface UIControllableObserverListner
	{
		//! 操作できる状態が変わった.
		void TotalizedEnableStatedChanged(bool enable);
		//! 画面の大きさが変わった.
		void CalledChangedScreenSize();
	}
}
