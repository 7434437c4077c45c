namespace Briletro
{
	/// <summary>
	/// What kind of object a map object character is (MapActionPointManager.Create*).
	/// What a character made by the field stands for, beyond players: an action event's point,
	/// or a housing gimmick on a block.
	/// </summary>
	public enum CharacterType
	{
		ActionEvent,
		HousingGimmick,
		//! treasure: a treasure hunt point of the map (MapActionPointManager.CreateTreasureHunt).
		TreasureHunt,
	}
}
