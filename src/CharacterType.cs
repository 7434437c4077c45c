namespace Briletro
{
	/// <summary>
	/// What kind of object a map object character is (MapActionPointManager.Create*).
	/// </summary>
	public enum CharacterType
	{
		ActionEvent,
		HousingGimmick,
	}
}
