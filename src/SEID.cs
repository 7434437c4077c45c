namespace Zalreto.SE
{
	//===============================================================
	//! 効果音の番号: SE cue ids that Briletro.SoundManager.PlaySE takes
	//! (1001 back/cancel, 1004 decide).
	//===============================================================
	public enum SEID
	{
		CANCEL = 1001,
		BUTTON_01 = 1004,
	}
}
