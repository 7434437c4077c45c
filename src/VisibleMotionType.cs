namespace Briletro
{
	/// <summary>
	/// 設定: whether a weapon, accessory or head gear shows while a motion (emote, action) plays:
	/// always, never, or only during the motion.
	/// </summary>
	public enum VisibleMotionType
	{
		Visible,
		Invisible,
		MotionOnly,
	}
}
