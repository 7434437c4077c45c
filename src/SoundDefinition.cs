namespace Briletro
{
	//===============================================================
	//! サウンド定義: SE cue ids that SoundManager.PlaySE takes.
	//===============================================================
	public static class SoundDefinition
	{
		public static class SE
		{
			public const int SELECT_OK = 1004;
		}
	}
}
