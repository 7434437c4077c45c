namespace Briletro
{
	/// <summary>
	/// Who may not enter a room, one bit per kind of visitor; Free keeps no one out and All,
	/// its own bit, everyone.
	/// </summary>
	[System.Flags]
	public enum HousingEnterFlag
	{
		Free = 0,
		Random = 1,
		Friend = 2,
		Bond = 4,
		Favorite = 8,
		All = 16,
	}
}
