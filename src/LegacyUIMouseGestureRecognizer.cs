namespace Briletro
{
	/// <summary>
	/// マウスでの操作 (ホイールでの拡大縮小など) を manipulatorUpdate へ知らせる.
	/// </summary>
	public class LegacyUIMouseGestureRecognizer
	{
		public delegate void ManipulatorHandler(LegacyUIMouseGestureRecognizer sender, LegacyUIManipulatorEvent e);

		public ManipulatorHandler manipulatorUpdate;

		//! 毎フレーム. ホイールもマウスの右ボタンも無い機械では何も起こらない.
		public void Update()
		{
		}
	}
}
