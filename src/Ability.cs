namespace GameData
{
	/// <summary>
	/// The game data namespace's ability record; ElementalUtil.cs imports it by name only.
	/// </summary>
	public class Ability
	{
	}
}
