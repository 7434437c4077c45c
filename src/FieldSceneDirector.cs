namespace Briletro
{
	/// <summary>
	/// Enters the field's modes (FieldMain.sceneDirector). Each Transition*Mode starts the screen
	/// (IScene) that its mode hosts and hands it to FieldMain.ChangeMode, which refuses it (false)
	/// unless the field UI may be operated. A mode whose screen is not written yet is entered without
	/// one. To wire a screen: create it, call its Start(...) and pass it instead of null.
	/// </summary>
	public class FieldSceneDirector
	{
		private FieldMain _field;

		public FieldSceneDirector(FieldMain field)
		{
			_field = field;
		}

		private FieldContext Context
		{
			get { return _field.fieldContext; }
		}

		public bool TransitionSystemMenuMode()
		{
			return _field.ChangeMode(FieldState.SystemMenuMode, null);
		}

		public bool TransitionStatusMenuMode(bool fromMenu)
		{
			// The menu takes over the side panel as it starts, so it starts only where the mode may be entered.
			if (!_field.IsUIFieldControlEnabled())
			{
				return false;
			}
			StatusMenuMain menu = new StatusMenuMain();
			menu.Start(Context, Context.messageResource, new LegacyUICreator(), GlobalData.masterDatas, GlobalData.saveData, GlobalData.userData);
			return _field.ChangeMode(FieldState.StatusMenuMode, menu);
		}

		public bool TransitionSkillMenuMode()
		{
			return _field.ChangeMode(FieldState.SkillMenuMode, StartSkillMenu());
		}

		public bool TransitionItemMenuMode()
		{
			return _field.ChangeMode(FieldState.ItemMenuMode, null);
		}

		public bool TransitionWebShopMode(bool fromMenu, WebShopBootType bootType, int productId)
		{
			return _field.ChangeMode(FieldState.WebShopMode, StartWebShopMenu(bootType));
		}

		public bool TransitionCommunityMenuMode()
		{
			return _field.ChangeMode(FieldState.CommunityMenuMode, null);
		}

		public bool TransitionBondMenuMode(bool fromMenu, bool create)
		{
			return _field.ChangeMode(FieldState.BondMenuMode, null);
		}

		public bool TransitionLogoutMenuMode(bool fromMenu)
		{
			return _field.ChangeMode(FieldState.LogoutMenuMode, null);
		}

		public bool TransitionChangePlayModeMenuMode(bool fromMenu)
		{
			return _field.ChangeMode(FieldState.ChangePlayModeMenuMode, null);
		}

		public bool TransitionWorldMapMenuMode(bool fromMenu)
		{
			return _field.ChangeMode(FieldState.WorldMapMenuMode, null);
		}

		public bool TransitionScreenshotMode(ScreenshotType type)
		{
			ScreenshotMain screen = new ScreenshotMain();
			screen.Start(type, _field, Context, new LegacyUICreator());
			return _field.ChangeMode(FieldState.ScreenshotMode, screen);
		}

		public bool TransitionHelpMenuMode(HelpType helpType)
		{
			return _field.ChangeMode(FieldState.HelpMenuMode, null);
		}

		public bool TransitionConfigMenuMode()
		{
			return _field.ChangeMode(FieldState.ConfigMenuMode, null);
		}

		public bool TransitionPartnerPresentMenuMode()
		{
			return _field.ChangeMode(FieldState.PartnerPresent, null);
		}

		public bool TransitionPartnerBuildUpMode()
		{
			return _field.ChangeMode(FieldState.PartnerBuildup, null);
		}

		public bool TransitionItemSynthesisMenuMode()
		{
			return _field.ChangeMode(FieldState.ItemSynthesisMenuMode, null);
		}

		public bool TransitionQuestMenuMode(bool fromMenu)
		{
			return _field.ChangeMode(FieldState.QuestMenuMode, null);
		}

		/// <summary>
		/// FieldState has no state of its own for the achievements; they are a page of the quest menu.
		/// </summary>
		public bool TransitionAchieveMenuMode(bool fromMenu)
		{
			return _field.ChangeMode(FieldState.QuestMenuMode, null);
		}

		public bool TransitionPresentBoxMenuMode(bool fromMenu)
		{
			// The screen asks the server for the presents as it starts, so it starts only where the mode may be entered.
			if (!_field.IsUIFieldControlEnabled())
			{
				return false;
			}
			PresentBoxMenuMain menu = new PresentBoxMenuMain();
			menu.Start(Context);
			return _field.ChangeMode(FieldState.PresentBoxMenuMode, menu);
		}

		public bool TransitionFriendListMode(bool fromMenu)
		{
			return _field.ChangeMode(FieldState.FriendListMode, null);
		}

		public bool TransitionDictionarySelectMode(bool fromMenu)
		{
			return _field.ChangeMode(FieldState.DictionarySelect, null);
		}

		public bool TransitionVRSelectMode(bool fromMenu)
		{
			return _field.ChangeMode(FieldState.VRSelect, null);
		}

		public bool TransitionAlbumMode()
		{
			return _field.ChangeMode(FieldState.AlbumMode, null);
		}

		public bool TransitionRaidRewardMenuMode(bool fromMenu, long raidId)
		{
			return _field.ChangeMode(FieldState.RaidRewardMenuMode, null);
		}

		public bool TransitionTargetOPCMenuMode(int networkId, string name, int level)
		{
			return _field.ChangeMode(FieldState.TargetOPCMenuMode, StartTargetOPCMenu(networkId, name, level));
		}

		// shop: the shop screens started in their modes.

		//! The web shop's store (set up on its first purchase). The web API's sign-in is the one the title
		//! handed to the field (made on first use when the field was started without the title).
		public Purchaser purchaser = new Purchaser();

		private WebShopMenu StartWebShopMenu(WebShopBootType bootType)
		{
			if (Context.authenticate == null)
			{
				Context.authenticate = new Authenticate();
				Context.authenticate.Initialize(GlobalData.gameConfigData, GlobalData.saveData.language);
			}
			WebShopMenu menu = new WebShopMenu();
			menu.Start(Context, bootType, Context.authenticate, GlobalData.gameConfigData, GlobalData.userData, GlobalData.saveData, purchaser);
			return menu;
		}

		//! ボックスガチャ画面 (the boxes of one group, step by step).
		public bool TransitionBoxGachaMenuMode(bool fromMenu, int groupBoxGachaId)
		{
			BoxGachaMenuMain menu = new BoxGachaMenuMain();
			menu.Start(fromMenu, groupBoxGachaId, Context, GlobalData.masterDatas, GlobalData.saveData, GlobalData.userData, new LegacyUICreator());
			return _field.ChangeMode(FieldState.BoxGachaMenuMode, menu);
		}

		//! 届いたサプライズアイテム: queued, and their screen opens when the field may be operated.
		public SurpriseItemPresentList surpriseItemPresentList = new SurpriseItemPresentList();

		public void OnRecvSurpriseItemPresentInfoEvent(SurpriseItemPresentInfoEvent packet)
		{
			surpriseItemPresentList.Add(packet);
			if (_field.IsUIFieldControlEnabled())
			{
				TransitionSurpriseItemPresentMenuMode(surpriseItemPresentList);
			}
		}

		//! 届いたサプライズアイテムを受け取る画面 (the oldest of list first).
		public bool TransitionSurpriseItemPresentMenuMode(SurpriseItemPresentList list)
		{
			SurpriseItemPresentMenuMain menu = new SurpriseItemPresentMenuMain();
			menu.Start(list, Context, GlobalData.masterDatas);
			return _field.ChangeMode(FieldState.SurpriseItemPresentMenuMode, menu);
		}
	
		// ---- menus: the skill menu (SkillMenuMode) ----

		private IScene StartSkillMenu()
		{
			var menu = new SkillMenuMain();
			menu.Start(Context, _field.fieldResource, GlobalData.saveData, GlobalData.userData, Context.characterManager, new LegacyUICreator(), GlobalData.masterDatas);
			return menu;
		}

		//--- social: treasure hunt ---

		//! 宝探しの地図 (the map of the hunt; it becomes the hunt under way).
		public bool TransitionTreasureHuntMapMode(TreasureHuntMapData mapData)
		{
			Context.treasureHuntInfo.mapData = mapData;
			TreasureHuntMapMain menu = new TreasureHuntMapMain();
			menu.Start(mapData, Context.messageResource, new LegacyUICreator(), GlobalData.masterDatas);
			return _field.ChangeMode(FieldState.TreasureHuntMapMode, menu);
		}

		//! 宝探しの宝と交換 (the treasure point the player activated).
		public bool TransitionTreasureHuntRewardMode(MapActionPoint treasureObject)
		{
			TreasureHuntRewardMain menu = new TreasureHuntRewardMain();
			menu.Start(treasureObject, Context, Context.messageResource, GlobalData.masterDatas, GlobalData.userData);
			return _field.ChangeMode(FieldState.TreasureHuntRewardMode, menu);
		}
	

		//--- social: a script asks the player to choose ---

		//! 選択肢 (choices: the window the script made and shows; the mode ends once one is chosen).
		public bool TransitionSelectChoiceMode(UIScriptChoices choices)
		{
			ScriptChoicesMenuMain menu = new ScriptChoicesMenuMain();
			menu.Start(choices);
			return _field.ChangeMode(FieldState.SelectChoiceMode, menu);
		}

		//--- social: other players, the group finder ---

		//! 他のプレイヤーのメニュー; started only where the mode may be entered (it takes over the side panel).
		private IScene StartTargetOPCMenu(int networkId, string name, int level)
		{
			if (!_field.IsUIFieldControlEnabled())
			{
				return null;
			}
			TargetOPCMenuMain menu = new TargetOPCMenuMain();
			menu.Start(Context, networkId, name, level, GlobalData.masterDatas.masterJobData);
			return menu;
		}

		//! グループファインダーの今の募集 (its events come through the director, a receiver of netField).
		public GroupFinderInfoList groupFinderInfoList = new GroupFinderInfoList();

		//! 募集の知らせ: kept in the list; one that names the time to answer by (the group has
		//! gathered) opens the attend confirmation, where the field may be operated.
		public void OnRecvGroupFinderEvent(GroupFinderEvent packet)
		{
			groupFinderInfoList.OnRecvGroupFinderEvent(packet);
			if (packet.SelectionEndTime != null && _field.IsUIFieldControlEnabled())
			{
				TransitionGroupAttendConfirmMode();
			}
		}

		//! 参加確認 (attend or cancel the gathered group).
		public bool TransitionGroupAttendConfirmMode()
		{
			GroupAttendConfirmMain menu = new GroupAttendConfirmMain();
			menu.Start(groupFinderInfoList, Context, Context.messageResource, GlobalData.masterDatas, new LegacyUICreator());
			return _field.ChangeMode(FieldState.GroupAttendConfirmMode, menu);
		}

		//! 絆（きずな）紹介 (nothing in the files calls it yet).
		public bool TransitionBondAutoRecruitmentMenuMode()
		{
			if (!_field.IsUIFieldControlEnabled())
			{
				return false;
			}
			NoticeBoardMain menu = new NoticeBoardMain();
			menu.Start(Context, GlobalData.userData);
			return _field.ChangeMode(FieldState.BondAutoRecruitmentMenuMode, menu);
		}

		// ---- menus: ride start, ride harvest and the job weapon menu, each in the mode that FieldState
		// names for it. The first commit holds no call that leads to them (no side/system menu entry,
		// target menu action or event opens them); only the harvest icon's tap (the field's
		// UIRideHarvestIcon) calls one. ----

		//! 騎獣召喚 (mounts the active ride, or dismounts; the request goes as it starts).
		public bool TransitionRideStartMode()
		{
			if (!_field.IsUIFieldControlEnabled())
			{
				return false;
			}
			RideStartMain scene = new RideStartMain();
			scene.Start(Context, GlobalData.saveData, GlobalData.userData);
			return _field.ChangeMode(FieldState.RideStartMode, scene);
		}

		//! The field's ride harvest (filled by the server's CharacterRideHarvestEvent).
		public RideHarvestInfo rideHarvestInfo = new RideHarvestInfo();

		//! 騎獣収集 (takes the field's harvest).
		public bool TransitionRideHarvestMode()
		{
			if (!_field.IsUIFieldControlEnabled())
			{
				return false;
			}
			RideHarvestMain scene = new RideHarvestMain();
			scene.Start(rideHarvestInfo, Context, GlobalData.masterDatas, GlobalData.userData);
			return _field.ChangeMode(FieldState.RideHarvestMode, scene);
		}

		//! The ride has gathered: the harvest icon shows over the leader until the harvest's time runs out.
		public void OnRecvCharacterRideHarvestEvent(CharacterRideHarvestEvent packet)
		{
			rideHarvestInfo.getItems = packet.GetItems;
			rideHarvestInfo.lostItem = packet.LoseItem;
			rideHarvestInfo.timeLimit = Context.serverDateTime.AddSeconds(packet.RemainingTime);
			Context.uiField.uiRideHarvestIcon.SetCharacter(_field.GetLeaderCharacter());
			if (_rideHarvestTimer == null)
			{
				_rideHarvestTimer = new RideHarvestTimer(this);
				GameMain.Instance.AddPostUpdatable(_rideHarvestTimer);
			}
			_rideHarvestTimer.command = new RideHarvestTimerCommand(rideHarvestInfo, Context, _field.fieldResource);
			_rideHarvestTimer.command.Start();
		}

		private RideHarvestTimer _rideHarvestTimer;

		/// <summary>
		/// Runs the harvest's timer each frame and takes a tap on the icon into RideHarvestMode. The
		/// field's server time runs on with the frames meanwhile (nothing else keeps it).
		/// </summary>
		private class RideHarvestTimer : IPostUpdateable
		{
			private FieldSceneDirector _director;
			public RideHarvestTimerCommand command;

			public RideHarvestTimer(FieldSceneDirector director)
			{
				_director = director;
			}

			public void PostUpdate()
			{
				FieldContext context = _director.Context;
				context.serverDateTime = context.serverDateTime.AddSeconds(UnityEngine.Time.deltaTime);
				if (context.uiField == null || !command.IsRun())
				{
					GameMain.Instance.RemovePostUpdatable(this);
					_director._rideHarvestTimer = null;
					return;
				}
				if (context.uiField.uiRideHarvestIcon.GetPushedFlag())
				{
					_director.TransitionRideHarvestMode();
				}
				command.Update();
			}
		}

		//! クラスウェポン: build, receive and discard.
		public bool TransitionJobWeaponMenuMode()
		{
			if (!_field.IsUIFieldControlEnabled())
			{
				return false;
			}
			JobWeaponMenuMain menu = new JobWeaponMenuMain();
			menu.Start(Context, Context.messageResource, GlobalData.masterDatas, GlobalData.saveData, GlobalData.userData, GlobalData.gameConfigData, new QuestManager(Context.sendBuffer), new LegacyUICreator());
			return _field.ChangeMode(FieldState.JobWeaponMenuMode, menu);
		}

		//! クラスウェポン: the evolution (and awakening) quests.
		public bool TransitionJobWeaponQuestMode()
		{
			if (!_field.IsUIFieldControlEnabled())
			{
				return false;
			}
			JobWeaponMenuMain menu = new JobWeaponMenuMain();
			menu.StartInQuestMode(Context, Context.messageResource, GlobalData.masterDatas, GlobalData.saveData, GlobalData.userData, GlobalData.gameConfigData, new QuestManager(Context.sendBuffer), new LegacyUICreator());
			return _field.ChangeMode(FieldState.JobWeaponMenuMode, menu);
		}

		//! クラスウェポン: choosing an ability again.
		public bool TransitionJobWeaponAbilitySelectionMode()
		{
			if (!_field.IsUIFieldControlEnabled())
			{
				return false;
			}
			JobWeaponMenuMain menu = new JobWeaponMenuMain();
			menu.StartInAbilitySelectionMode(Context, Context.messageResource, GlobalData.masterDatas, GlobalData.saveData, GlobalData.userData, GlobalData.gameConfigData, new LegacyUICreator());
			return _field.ChangeMode(FieldState.JobWeaponMenuMode, menu);
		}

		//--- shop: the quest reward shop ---

		//! クエスト報酬ショップ (the exchanges of masterShop's shopId). Nothing in the files opens it yet.
		public bool TransitionQuestRewardMode(int shopId)
		{
			ShopMain shop = new ShopMain();
			shop.Start(Context, _field.fieldResource, GlobalData.saveData, _field, shopId);
			return _field.ChangeMode(FieldState.QuestRewardMode, shop);
		}

		//--- screens: blackjack (nothing in the files seats the player yet) ---

		//! ブラックジャック (its table on the field menu canvas; the mode ends when the player leaves the table).
		public bool TransitionBlackjackMode()
		{
			BlackJackGame game = new BlackJackGame(Context.messageResource, UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.UIFIELDMENU), new LegacyUICreator(), GlobalData.userData);
			game.Start();
			return _field.ChangeMode(FieldState.BlackjackMode, game);
		}

		//--- housing: the house's events (HousingManager) and the stay in a room (HousingEditMode) ---

		public void OnRecvTryEnterHouseRoomEvent(TryEnterHouseRoomEvent packet)
		{
			Context.housingManager.OnRecvTryEnterHouseRoomEvent(packet);
		}

		//! A room arriving while no house is entered: the player logged in inside the house (StartHousingLogin);
		//! the housing mode is entered as soon as the field may (HousingLoginEntrance).
		public void OnRecvEnterRoomEvent(EnterRoomEvent packet)
		{
			HousingManager housingManager = Context.housingManager;
			housingManager.OnRecvEnterRoomEvent(packet);
			if (!housingManager.IsActive())
			{
				CharacterData player = GlobalData.saveData.GetPlayer();
				housingManager.StartHousingLogin(player != null ? player.id : 0);
			}
			if (_field.GetState() != FieldState.HousingEditMode && (_housingLoginEntrance == null || _housingLoginEntrance.IsDone))
			{
				_housingLoginEntrance = new HousingLoginEntrance(this);
			}
		}

		private HousingLoginEntrance _housingLoginEntrance;

		public void OnRecvHousingRoomDividedTransEvent(HousingRoomDividedTransEvent packet)
		{
			Context.housingManager.OnRecvHousingRoomDividedTransEvent(packet);
		}

		public void OnRecvHousingFlagListEvent(HousingFlagListEvent packet)
		{
			Context.housingManager.OnRecvHousingFlagListEvent(packet);
		}

		//! 洋館編集モード: the rooms of the house, walked through or edited, until the player leaves.
		public bool TransitionHousingEditMode()
		{
			HousingEditMain main = new HousingEditMain();
			main.Start(_field, Context, GlobalData.masterDatas, new LegacyUICreator());
			return _field.ChangeMode(FieldState.HousingEditMode, main);
		}

		//! 洋館メニュー: the room book of the house (nothing on the field opens it yet).
		public bool TransitionHousingMenuMode()
		{
			HousingMenuMain menu = new HousingMenuMain();
			menu.Start(Context, new LegacyUICreator(), GlobalData.masterDatas);
			return _field.ChangeMode(FieldState.HousingMenuMode, menu);
		}

		//--- chest: the trade menu ---

		//! The server's trade for a chest, harvest or treasure the player opened (a chest asks with DropChestTrade).
		public void OnRecvTradeEvent(TradeEvent packet)
		{
			if (packet.tradeType == TradeType.DropChest || packet.tradeType == TradeType.Harvest || packet.tradeType == TradeType.Treasure)
			{
				TransitionTradeMenuMode(packet);
			}
		}

		//! 交換 (what the chest, harvest or treasure gives; はい takes it into the bag).
		public bool TransitionTradeMenuMode(TradeEvent tradeData)
		{
			TradeMenuMain menu = new TradeMenuMain();
			menu.Start(tradeData, Context.actionPointManager, Context, _field.partnerAction, GlobalData.masterDatas);
			return _field.ChangeMode(FieldState.TradeMenuMode, menu);
		}
	}
}
