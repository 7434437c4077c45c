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
		// status (60-79): the status menu's profile, dresser, dyeing item and customize requests.
		MoodChange = 60,
		DresserDividedTrans = 61,
		ItemUseInventory = 62,
		Customize = 63,
		EquipTemplateList = 64,
		// menus (80-109): the skill, job weapon and ride screens. Each operation has its own code,
		// so the server stand-in can answer each with its own events.
		CharacterRideGetList = 80,
		CharacterRideSetActive = 81,
		CharacterRideStart = 82,
		CharacterRideOpen = 83,
		CharacterRideLimitBreak = 84,
		CharacterRideLookOpen = 85,
		CharacterRideLookChange = 86,
		CharacterRideGetHarvest = 87,
		AvailableJob = 88,
		DeckChoice = 89,
		SkillLevelUpTrade = 90,
		SkillLevelUpInventory = 91,
		JobWeaponBuild = 92,
		JobWeaponReceive = 93,
		JobWeaponDiscard = 94,
		JobWeaponReSelectionStart = 95,
		JobWeaponReSelectionConfirm = 96,


		// title: walking and presence (20-39).
		Move = 20,
		DealingProgress = 21,
		DealingItemChoice = 22,
		BondConfirm = 23,

		// world (180-230)
		QuestTriggerIn = 180,

		// field (40-59)
		Matching = 40,

		// social (140-169)
		ItemStorageExtend = 140,
		ItemStorageListPage = 141,
		ItemStorageMove = 142,
		ItemStorageNum = 143,
		// shop (110-139): box gacha, quest reward shop, trade menu pick-ups, surprise presents.
		BoxGachaItemGet = 110,
		BoxGachaReset = 111,
		BoxGachaItemList = 112,
		QuestRewardTrade = 113,
		QuestRewardInventory = 114,
		DropChestInventory = 115,
		HarvestInventory = 116,
		TreasureInventory = 117,
		GetSurpriseItemPresent = 118,
		Friend = 144,
		FriendMakeAlreadyRead = 145,
		NoticeBoardGetLog = 146,
		NoticeBoardPost = 147,
		// social (148-155): the group finder's answers, the bond invite, the bond recruitment.
		GroupFinderFixEntry = 148,
		GroupFinderFixCancel = 149,
		BondInvite = 150,
		RecruitBondAffiliatedBond = 151,
		// shop (119-125): gacha draws.
		GachaExec = 119,
		BuyGacha = 120,
		GachaList = 121,
		// shop: the present box.
		ReferenceDeliveryBox = 122,
		TakeDeliveryBox = 123,
		TakeAllDeliveryBox = 124,

		// housing (30-35): the room book's rooms, saving an edited room.
		HousingRoomsData = 30,
		HousingFixEditRoom = 31,
		// models (170-175)
		Chat = 170,
		// chest: asks what a map chest holds (answered by TradeEvent; DropChestInventory takes it).
		DropChestTrade = 126,
	}
}
