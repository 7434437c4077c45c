/*
 * Result codes for inventory updates, with Success at 0. The failure codes fall into numeric bands
 * by the operation in their names: 10s for items, bag and currency, 30 for harvest, 40s for drops
 * and bait, 50s for quest rewards, 60s for composing, 70s for skill level-up, 80 and 85 for
 * treasure and shop, and 90s for buildup. Some numbers in a band are skipped.
 */
namespace Briletro
{
	public enum InventoryUpdateResponseCode
	{
		Success = 0,
		NotFoundItem = 10,
		ForbiddenUseItem = 11,
		ForbiddenRemoveItem = 12,
		BagIsFull = 13,
		NotEnoughMoney = 14,
		NotEnoughMaterial = 15,
		NotEnoughGem = 16,
		NotEnoughKariGold = 17,
		NotEnoughLikePoint = 18,
		StorageIsFull = 19,
		NoChangeByStorageMove = 20,
		ItemLocked = 21,
		ItemEquipped = 22,
		NotFoundHarvestId = 30,
		NotFoundDropId = 40,
		NotFoundFishingBait = 41,
		NotFoundQuestRewardId = 50,
		FailQuestReward = 51,
		AlreadyRewarded = 53,
		RewardTimeLimit = 54,
		NotFoundItemComposeId = 60,
		FailItemCompose = 61,
		FailComposeQuotaMax = 63,
		FailGemShortage = 64,
		NotFoundSkillLevelUpId = 70,
		FailSkillLevelUp = 71,
		NotFoundTreasureId = 80,
		NotFoundShopId = 85,
		NotFoundBuildupPart = 90,
		NotFoundBuildupEquip = 91,
		IsNotEnoughBuildupItem = 92,
		IsNotEnoughBuildupMoney = 93,
		IsNotEnoughBuildupGem = 94,
		BadDesignationOfGem = 95,
		FailByProbability = 96,
		NotFoundDeliveryBox = 97,
		InvalidQuantity = 98,
		NotBuildUpValueEnough = 99,
		/// <summary>
		/// From 128 the codes run without gaps to 143; Failure stands apart at 255.
		/// </summary>
		Busy = 128,
		NoResponse = 129,
		InvalidId = 130,
		FieldLeaving = 131,
		ImpossibleToAcquire = 132,
		AcquisitionUpperLimit = 133,
		TicketRestriction = 134,
		NotEnoughTicket = 135,
		FreeRestriction = 136,
		NotEnoughFree = 137,
		InvalidDiscountId = 138,
		ExceededRevolving = 139,
		NotRunning = 140,
		AlreadyCompleted = 141,
		NotEnoughCasinoMedal = 142,
		AlreadyHaveTreasureMap = 143,
		Failure = 255
	}
}
