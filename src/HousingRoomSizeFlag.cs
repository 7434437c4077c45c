namespace Briletro
{
	/// <summary>
	/// Room sizes, one bit each, so a set of unlocked sizes fits one value. The room grade from
	/// the server picks one (HousingUtility.HousingRoomGradeToSizeFlag).
	/// </summary>
	[System.Flags]
	public enum HousingRoomSizeFlag
	{
		None = 0,
		Small = 1,
		Medium = 2,
		Large = 4,
	}
}
