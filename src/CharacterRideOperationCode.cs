namespace Briletro
{
	/// <summary>
	/// 騎乗キャラクター操作の種類 (CharacterRideEvent.Operation): the operations the ride screens
	/// request and receive back.
	/// </summary>
	public enum CharacterRideOperationCode : byte
	{
		GetCharacterList = 0,
		SetActive = 1,
		StartRiding = 2,
		OpenRideCharacter = 3,
		LimitBreak = 4,
		OpenLookRideCharacter = 5,
		SetLookRideCharacter = 6,
		GetHarvestItem = 7,
	}
}
