namespace Briletro
{
	/// <summary>
	/// What an ICharacterAvatarData describes: nothing, an NPC, or a coordinate (a worn set).
	/// </summary>
	public enum CharacterAvatarType
	{
		None,
		Npc,
		Coordinate,
	}
}
