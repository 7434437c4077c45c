namespace Briletro
{
	/// <summary>
	/// Code byte at the head of each request (NetworkWriter.WriteRequestCode). PeerConnection.Send
	/// passes this first byte on as the operation code. Parameter heads a nested parameter record.
	/// </summary>
	public enum RequestCode : byte
	{
		Parameter = 0,
		Login = 1,
		CharacterList = 2,
		CreateCharacter = 3,
		DeleteCharacter = 4,
		AvatarEquip = 5,
		Equip = 6,
		GmCommand = 7,
		ReferenceStoreBox = 8,
		SubEquip = 9,
		TraveledWorldMapList = 10,
		TreasureHunt = 11,
		TryEnterHouseRoom = 12,
		TryFishing = 13,
		TryMining = 14,
		TryNextBattle = 15,
		TryPvPBattle = 16,
		TryQuestBattle = 17,
		TrySymbolBattle = 18,
		QuestOperation = 19,
		// title: walking and presence (20-39).
		Move = 20,
		DealingProgress = 21,
		DealingItemChoice = 22,
		BondConfirm = 23,

		// world (180-230)
		QuestTriggerIn = 180,

		// social (140-169)
		ItemStorageExtend = 140,
		ItemStorageListPage = 141,
		ItemStorageMove = 142,
		ItemStorageNum = 143,
	}
}
