namespace Briletro
{
	/// <summary>
	/// What a character made by the field stands for, beyond players: an action event's point,
	/// or a housing gimmick on a block.
	/// </summary>
	public enum CharacterType
	{
		ActionEvent,
		HousingGimmick,
	}
}
