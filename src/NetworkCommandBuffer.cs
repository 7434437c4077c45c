namespace Briletro
{
	/// <summary>
	/// The field's outgoing requests: each Send* builds its request and sends it at once over the
	/// NetworkClient's current connection. Nothing is sent while there is no connection.
	/// </summary>
	public class NetworkCommandBuffer
	{
		private NetworkClient _networkClient;

		public NetworkCommandBuffer(NetworkClient networkClient)
		{
			_networkClient = networkClient;
		}

		/// <summary>
		/// Returns whether the request was handed to the connection.
		/// </summary>
		public bool Send(RequestPacketBase packet)
		{
			if (_networkClient == null || _networkClient.peer == null)
			{
				return false;
			}
			return _networkClient.peer.Send(packet);
		}

		/// <summary>
		/// Asks who the treasure map item trades with; answered by OnRecvTreasureHuntGetTradeParam.
		/// </summary>
		public void SendTreasureHuntGetTradeParam(long itemUniqueId)
		{
			TreasureHuntReq req = new TreasureHuntReq(TreasureHuntOperationCode.GetTreasureTradeParam);
			req.CheckItemUniqueId = itemUniqueId;
			Send(req);
		}

		/// <summary>
		/// Trades the treasure map item for its treasure; the map item is used up.
		/// </summary>
		public void SendTreasureHuntGetTreasure(long itemUniqueId)
		{
			TreasureHuntReq req = new TreasureHuntReq(TreasureHuntOperationCode.GetTreasure);
			req.RemoveItemUniqueId = itemUniqueId;
			Send(req);
		}

		//! @name status: the status menu's requests
		//@{
		//! 通常装備の変更 (EventCode.Equip で答える).
		public bool SendChangeEquip(int characterId, EquipData equipData, string authToken, GameConfigData gameConfigData)
		{
			return Send(new EquipReq(EquipReq.Classification.Main, characterId, equipData.itemUniqueIds));
		}

		public bool SendChangeSubEquip(int characterId, EquipData equipData, string authToken, GameConfigData gameConfigData)
		{
			return Send(new EquipReq(EquipReq.Classification.Sub, characterId, equipData.itemUniqueIds));
		}

		public bool SendChangeAvatarEquip(int characterId, EquipData equipData, string authToken, GameConfigData gameConfigData)
		{
			return Send(new EquipReq(EquipReq.Classification.Avatar, characterId, equipData.itemUniqueIds));
		}

		public void SendMoodChange(string message)
		{
			Send(new MoodChangeReq(message));
		}

		public void SendDresserDividedTransReq(int characterId, int partsIndex)
		{
			Send(new DresserDividedTransReq(characterId, partsIndex));
		}

		public void SendItemUseInventoryForStatus(int characterId, long itemUniqueId)
		{
			Send(new ItemUseInventoryReq(characterId, itemUniqueId));
		}

		public void SendCustomize(UniqueItemData uniqueItemData)
		{
			Send(new CustomizeReq(uniqueItemData.ToPacket()));
		}

		public void SendEquipTemplateListReq(int characterId)
		{
			Send(new EquipTemplateReq(characterId));
		}
		//@}
		//-----------------------------------------------------------
		// title: walking and presence
		//-----------------------------------------------------------
		/// <summary>
		/// The player's new place; others see it as a MoveEvent.
		/// </summary>
		public void SendMove(UnityEngine.Vector3 position, float rotationY, MoveInterpolation moveMode)
		{
			Send(new MoveReq(new Vector3Parameter(position.x, position.y, position.z), rotationY, moveMode));
		}

		/// <summary>
		/// Moves the trade on to the state (Cancel with id 0 cancels the current one).
		/// </summary>
		public void SendDealingProgress(int dealingId, DealingState state)
		{
			Send(new DealingProgressReq(dealingId, state));
		}

		/// <summary>
		/// Offers the items and money in the trade.
		/// </summary>
		public void SendDealingItemChoice(int dealingId, TradePacketParameter tradeDataPacket)
		{
			Send(new DealingItemChoiceReq(dealingId, tradeDataPacket));
		}

		/// <summary>
		/// Joins (accept) or declines the bond that invited this player.
		/// </summary>
		public void SendBondConfirm(int bondId, bool accept)
		{
			Send(new BondConfirmReq(bondId, accept));
		}

		// shop: box gacha, quest reward shop, trade menu pick-ups, surprise presents.

		/// <summary>
		/// Draws orderCount times from the box; answered by BoxGachaItemGetEvent (then an
		/// InventoryUpdateEvent on success).
		/// </summary>
		public void SendBoxGachaItemGet(int boxGachaId, int orderCount)
		{
			BoxGachaReq req = new BoxGachaReq(RequestCode.BoxGachaItemGet, boxGachaId);
			req.OrderCount = orderCount;
			Send(req);
		}

		//! 箱を元に戻す; answered by BoxGachaResetEvent.
		public void SendBoxGachaReset(int boxGachaId)
		{
			Send(new BoxGachaReq(RequestCode.BoxGachaReset, boxGachaId));
		}

		//! 箱の中身を聞く; answered by BoxGachaItemListEvent.
		public void SendBoxGachaItemList(int boxGachaId)
		{
			Send(new BoxGachaReq(RequestCode.BoxGachaItemList, boxGachaId));
		}

		//! クエスト報酬の交換内容を聞く; answered by TradeEvent.
		public void SendQuestRewardTrade(int questRewardId)
		{
			Send(new TradeIdReq(RequestCode.QuestRewardTrade, questRewardId));
		}

		//! クエスト報酬を受け取る; answered by InventoryUpdateEvent.
		public void SendQuestRewardInventory(int questRewardId)
		{
			Send(new TradeIdReq(RequestCode.QuestRewardInventory, questRewardId));
		}

		//! 宝箱を開けて中身を受け取る; answered by InventoryUpdateEvent.
		public void SendDropChestInventory(int tradeId)
		{
			Send(new TradeIdReq(RequestCode.DropChestInventory, tradeId));
		}

		//! 採取物を受け取る; answered by InventoryUpdateEvent.
		public void SendHarvestInventory(int tradeId)
		{
			Send(new TradeIdReq(RequestCode.HarvestInventory, tradeId));
		}

		//! 宝物を受け取る; answered by InventoryUpdateEvent.
		public void SendTreasureInventory(int tradeId)
		{
			Send(new TradeIdReq(RequestCode.TreasureInventory, tradeId));
		}

		//! 届いたサプライズアイテムを受け取る (the oldest one); answered by InventoryUpdateEvent.
		public void SendGetSurpriseItemPresent()
		{
			Send(new TradeIdReq(RequestCode.GetSurpriseItemPresent, 0));
		}

		// ---- menus: skill menu, job weapon menu, ride screens ----

		/// <summary>
		/// Asks for the jobs the player may take; answered by JobListEvent.
		/// </summary>
		public void SendAvailableJob()
		{
			Send(new AvailableJobReq());
		}

		/// <summary>
		/// Saves the character's deck at the index left and selects the one chosen.
		/// </summary>
		public void SendDeckChoice(int characterId, int beforeDeckIndex, int afterDeckIndex, SkillDeck skillDeck)
		{
			DeckChoiceReq req = new DeckChoiceReq();
			req.CharacterId = characterId;
			req.BeforeDeckIndex = beforeDeckIndex;
			req.AfterDeckIndex = afterDeckIndex;
			req.Deck = new SkillDeckPacket { name = skillDeck.deckName, autoSkillId = skillDeck.autoSkillId, skillIds = skillDeck.skillIds };
			Send(req);
		}

		/// <summary>
		/// Asks what levelling the skill up costs; answered by TradeEvent.
		/// </summary>
		public void SendSkillLevelUpTrade(int characterId, int uniqueSkillId)
		{
			Send(new SkillLevelUpReq { CharacterId = characterId, UniqueSkillId = uniqueSkillId });
		}

		/// <summary>
		/// Levels the skill up, spending its cost; answered by InventoryUpdateEvent.
		/// </summary>
		public void SendSkillLevelUpInventory(int characterId, int uniqueSkillId)
		{
			Send(new SkillLevelUpReq { CharacterId = characterId, UniqueSkillId = uniqueSkillId, Confirm = true });
		}

		public void SendJobWeaponBuild(long weaponUniqueId, int passiveGroupId)
		{
			Send(new JobWeaponReq(JobWeaponOperationCode.Build) { WeaponUniqueId = weaponUniqueId, PassiveGroupId = passiveGroupId });
		}

		public void SendJobWeaponReceive(int itemMasterId)
		{
			Send(new JobWeaponReq(JobWeaponOperationCode.Receive) { ItemMasterId = itemMasterId });
		}

		public void SendJobWeaponDiscard(long weaponUniqueId)
		{
			Send(new JobWeaponReq(JobWeaponOperationCode.Discard) { WeaponUniqueId = weaponUniqueId });
		}

		public void SendJobWeaponReSelectionStart(long weaponUniqueId, int abilityIndex, int selectionGroup)
		{
			Send(new JobWeaponReq(JobWeaponOperationCode.ReSelectionStart) { WeaponUniqueId = weaponUniqueId, AbilityIndex = abilityIndex, SelectionGroup = selectionGroup });
		}

		public void SendJobWeaponReSelectionConfirm(int abilityEffectId, int abilityIndex)
		{
			Send(new JobWeaponReq(JobWeaponOperationCode.ReSelectionAbilityConfirm) { AbilityEffectId = abilityEffectId, AbilityIndex = abilityIndex });
		}

		public void SendCharacterRideListReq()
		{
			Send(new CharacterRideReq(CharacterRideOperationCode.GetCharacterList));
		}

		public void SendCharacterRideActive(int rideMasterId)
		{
			Send(new CharacterRideReq(CharacterRideOperationCode.SetActive) { RideMasterId = rideMasterId });
		}

		/// <summary>
		/// Mounts the ride, or dismounts when it is the one ridden now.
		/// </summary>
		public void SendCharacterRideStart(int rideMasterId)
		{
			Send(new CharacterRideReq(CharacterRideOperationCode.StartRiding) { RideMasterId = rideMasterId });
		}

		public void SendCharacterRideOpen(int rideMasterId, long itemUniqueId)
		{
			Send(new CharacterRideReq(CharacterRideOperationCode.OpenRideCharacter) { RideMasterId = rideMasterId, ItemUniqueIds = new[] { itemUniqueId } });
		}

		public void SendCharacterRideLimitBreak(int rideMasterId, long[] itemUniqueIds)
		{
			Send(new CharacterRideReq(CharacterRideOperationCode.LimitBreak) { RideMasterId = rideMasterId, ItemUniqueIds = itemUniqueIds });
		}

		public void SendCharacterRideLookOpen(int rideMasterId, int rideLookId, long itemUniqueId)
		{
			Send(new CharacterRideReq(CharacterRideOperationCode.OpenLookRideCharacter) { RideMasterId = rideMasterId, RideLookId = rideLookId, ItemUniqueIds = new[] { itemUniqueId } });
		}

		public void SendCharacterRideLookChange(int rideMasterId, int rideLookId)
		{
			Send(new CharacterRideReq(CharacterRideOperationCode.SetLookRideCharacter) { RideMasterId = rideMasterId, RideLookId = rideLookId });
		}

		/// <summary>
		/// Takes the ride harvest; the item given up for it, when there is one, goes with it.
		/// </summary>
		public void SendCharacterRideGetHarvestReq()
		{
			Send(new CharacterRideReq(CharacterRideOperationCode.GetHarvestItem));
		}

		public void SendCharacterRideGetHarvestReq(long lostItemUniqueId)
		{
			Send(new CharacterRideReq(CharacterRideOperationCode.GetHarvestItem) { ItemUniqueIds = new[] { lostItemUniqueId } });
		}
	

		//--- social: storage (warehouse) ---

		public void SendItemStorageExtendReq(string authToken)
		{
			Send(new ItemStorageExtendReq(authToken));
		}

		public void SendItemStorageListPageReq(int startIndex, int endIndex, SortItemStorageParameter sortType, int filterAlchemyMaterial, int filterWeapon, int filterProtectors, int filterOthers)
		{
			ItemStorageListPageReq req = new ItemStorageListPageReq();
			req.StartIndex = startIndex;
			req.EndIndex = endIndex;
			req.SortType = sortType;
			req.FilterAlchemyMaterial = filterAlchemyMaterial;
			req.FilterWeapon = filterWeapon;
			req.FilterProtectors = filterProtectors;
			req.FilterOthers = filterOthers;
			Send(req);
		}

		public void SendItemStorageMoveReq(ItemUniqueIdWithStackParameter[] sendItem, ItemUniqueIdWithStackParameter[] receiveItem)
		{
			Send(new ItemStorageMoveReq(sendItem, receiveItem));
		}

		public void SendItemStorageNumReq()
		{
			Send(new ItemStorageNumReq());
		}


		// shop: box gacha, quest reward shop, trade menu pick-ups, surprise presents.

		// ---- field ----

		/// <summary>
		/// Asks to be matched with others for the kind of room; answered by MatchingStartEvent,
		/// MatchingChangedEvent and MatchingResultEvent.
		/// </summary>
		public void SendMatchingStart(MatchingType type)
		{
			Send(new MatchingReq(MatchingOperation.Start, type));
		}

		/// <summary>
		/// Gives up the matching being searched for.
		/// </summary>
		public void SendMatchingAbort(MatchingType type)
		{
			Send(new MatchingReq(MatchingOperation.Abort, type));
		}
	

		//--- social: friend talk ---

		public void SendFriendUnreadLog(int friendId, int count)
		{
			FriendReq req = new FriendReq(FriendRequest.UnreadLog, friendId);
			req.Count = count;
			Send(req);
		}

		//! talkTime: UTC ticks; messages older than it.
		public void SendFriendPastLog(int friendId, long talkTime, int count)
		{
			FriendReq req = new FriendReq(FriendRequest.PastLog, friendId);
			req.TalkTime = talkTime;
			req.Count = count;
			Send(req);
		}

		public void SendFriendTalk(int friendId, int partnerId, string message)
		{
			FriendReq req = new FriendReq(FriendRequest.Talk, friendId);
			req.PartnerId = partnerId;
			req.Message = message;
			Send(req);
		}

		public void SendFriendMakeAlreadyRead(int friendId)
		{
			Send(new FriendMakeAlreadyReadReq(friendId));
		}
	

		//--- social: notice board ---

		public void SendNoticeBoardGetLog(int noticeBoardId)
		{
			Send(new NoticeBoardGetLogReq(noticeBoardId));
		}

		public void SendNoticeBoardPost(int noticeBoardId, string text, bool isDispName)
		{
			Send(new NoticeBoardPostReq(noticeBoardId, text, isDispName));
		}
	

		//--- social: group finder ---

		//! 集まったグループに参加する.
		public void SendGroupFinderFixEntry(int mstGroupFinderId)
		{
			Send(new GroupFinderReq(RequestCode.GroupFinderFixEntry, mstGroupFinderId));
		}

		//! 集まったグループへの参加を取り消す.
		public void SendGroupFinderFixCancel(int mstGroupFinderId)
		{
			Send(new GroupFinderReq(RequestCode.GroupFinderFixCancel, mstGroupFinderId));
		}

		//! 他のプレイヤーをボンドに招待する.
		public void SendBondInvite(int targetId)
		{
			Send(new BondInviteReq(targetId));
		}

		//! 所属している絆（きずな）を聞く (the bond recruitment menu).
		public void SendRecruitBondAffiliatedBond()
		{
			Send(new RecruitBondAffiliatedBondReq());
		}

		//--- shop: gacha ---

		//! ゲーム内の通貨やチケットでガチャを引く (ticketUniqueId 0: チケット無し); answered by GachaExecEvent.
		public void SendGachaExec(long ticketUniqueId, int gachaId, int gachaSetId, GameConfigData gameConfigData)
		{
			GachaReq req = new GachaReq(RequestCode.GachaExec, gachaId, gachaSetId);
			req.TicketUniqueId = ticketUniqueId;
			Send(req);
		}

		//! ガチャ一覧を聞く; answered by GachaListEvent.
		public void SendGachaList()
		{
			Send(new GachaReq(RequestCode.GachaList, 0, 0));
		}

		//! ジェムでガチャを買う; answered by GachaExecEvent.
		public void SendBuyGacha(int gachaId, int gachaSetId, string authToken)
		{
			GachaReq req = new GachaReq(RequestCode.BuyGacha, gachaId, gachaSetId);
			req.AuthToken = authToken;
			Send(req);
		}

		//--- shop: the present box ---

		//! プレゼントボックスの中身を聞く; answered by the delivery box event.
		public void SendReferenceDeliveryBox()
		{
			Send(new DeliveryBoxReq(RequestCode.ReferenceDeliveryBox, 0));
		}

		//! プレゼントを一つ受け取る; answered by InventoryUpdateEvent.
		public void SendTakeDeliveryBox(long boxId)
		{
			Send(new DeliveryBoxReq(RequestCode.TakeDeliveryBox, boxId));
		}

		//! プレゼントを全部受け取る; answered by InventoryUpdateEvent.
		public void SendTakeAllDeliveryBox()
		{
			Send(new DeliveryBoxReq(RequestCode.TakeAllDeliveryBox, 0));
		}

		//--- models: chat (the duel winner's line) ---

		//! targetId: the one spoken to (0: everyone near).
		public void SendChat(ChatType chatType, string message, int targetId)
		{
			Send(new ChatReq(chatType, message, targetId));
		}

		//--- chest: the map's chests ---

		//! 宝箱の中身を聞く; answered by TradeEvent (then SendDropChestInventory takes it).
		public void SendDropChestTrade(int tradeId)
		{
			Send(new TradeIdReq(RequestCode.DropChestTrade, tradeId));
		}
	}
}
