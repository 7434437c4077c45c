namespace Briletro
{
	/// <summary>
	/// Kind of look an entrant in the field has (NpcPcEvent, EntrantCharacter).
	/// </summary>
	public enum EntrantAvatarType : byte
	{
		Human,
		Preset,
		Enemy,
	}
}
