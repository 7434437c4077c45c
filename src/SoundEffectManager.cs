namespace Briletro
{
	//===============================================================
	//! 効果音の番号. The values are the SE cue ids that SoundManager.PlaySE takes
	//! (1001 back/cancel, 1004 decide, as the screens pass them directly).
	//===============================================================
	public static class SoundEffectManager
	{
		public enum ID
		{
			SE_OK = 1004,
			SE_CHA_SELECT = 1004,
		}
	}
}
