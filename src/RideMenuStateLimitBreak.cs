/*
 * Runs the limit-break screen of the ride menu as a small state machine that Update advances once
 * per frame. Begin fills the ride list in limit-break mode and enters Update. Selecting a ride
 * through OnPointerUpRideListItem fills the info panel and, for an owned ride below its cap,
 * stores the next level's cost row in currentRideLimitBreakLevelData. The confirm button then
 * leads through a No/Yes popup and a trade screen built from that row, after which a limit-break
 * request is sent and input is locked. Replies arrive through OnRecvCharacterRideEvent and
 * OnRecvInventoryUpdateEvent, which unlock input, refresh the list and show a result popup before
 * Update resumes.
 */
using System;
using ExitGames.Client.Photon;
using PhotonHashtable = ExitGames.Client.Photon.Hashtable;

namespace Briletro
{
    /// <summary>
    /// 限界突破
    /// </summary>
    public class RideMenuStateLimitBreak : IRideMenuState
    {
        /// <summary>
        /// Sub-states that Update dispatches on. ConnectionToAlert has no per-frame step, so the
        /// screen leaves it only when a reply handler sets another state.
        /// </summary>
        enum StateId
        {
            None = 0,
            Update, // メニュー表示中。
            Confirm, // 確認ポップアップ表示中。
            Trade, // トレード画面表示中。
            ConnectionToAlert, // 通信中からメッセージ表示へ（遷移中）
            AlertToUpdate, // メッセージ表示からメニュー表示中へ（遷移中）
        }

		StateId stateId;

        RideMenuContext context;
		UIRideMenu uiMenu;
		UIControllableObserver uiObserver;

		/// <summary>
		/// Ride whose info panel is shown. SetRideInfo sets it, and it is read when building the
		/// popup, sending the request and reselecting the ride after a refresh.
		/// </summary>
		RideCharacterData selectedRideCharaData;

        /// <summary>
        /// Cost row for the next limit break of the selected ride. InitLimitBreakMaterialList sets
        /// it, and the confirm popup, the trade screen and the request read it. It is null when
        /// master data has no row for that level.
        /// </summary>
        RideLimitBreakLevelData currentRideLimitBreakLevelData;


        public RideMenuStateLimitBreak(
            RideMenuContext inContext,
            UIRideMenu inUIMenu,
            UIControllableObserver inUIObserver)
        {
            context = inContext;
			uiMenu = inUIMenu;
			uiObserver = inUIObserver;
        }


		void TransitionState(StateId newStateId)
		{
			stateId = newStateId;
		}


        /// <summary>
        /// リスト情報更新
        /// </summary>
        public void Begin()
        {
            uiMenu.rideDataList.SetListType(UIRideDataList.ListType.LimitBreak);
			uiMenu.rideDataList.InitDataList(context.masterDatas, context.saveData, context.userData);

			uiMenu.uiRideList.InitList(uiMenu.rideDataList.dataList);
			// The open animation starts only when the list is hidden, so a list that is already on
			// screen is reused as is.
			uiMenu.uiRideList.SelectItemFirst();

            if (uiMenu.uiRideList.IsActive() == false)
            {
                uiMenu.uiRideList.StartOpenAnimation();
            }


			TransitionState(StateId.Update);
        }


		public void End()
		{

		}


		public void Update()
		{
			// Only the current sub-state's step runs. None and ConnectionToAlert do nothing here;
			// the latter waits for a reply handler.
			switch (stateId)
			{
				case StateId.Update:
					StateUpdate();
					break;
				case StateId.Confirm:
					StateConfirm();
					break;
				case StateId.Trade:
					StateTrade();
					break;
				case StateId.AlertToUpdate:
					StateAlertToUpdate();
					break;
			}

			// Active widgets are updated every frame after the state step, whatever the sub-state.
			if (uiMenu.uiRideList.IsActive())
			{
				uiMenu.uiRideList.Update();
			}
			if (uiMenu.uiRideInfo.IsActive())
			{
				if (uiMenu.uiRideInfo.uiStatusList.IsActive())
				{
					uiMenu.uiRideInfo.uiStatusList.Update();
				}
                if (uiMenu.uiRideInfo.uiMaterialList.IsActive())
                {
                    uiMenu.uiRideInfo.uiMaterialList.Update();
                }
            }
        }


        /// <summary>
        /// 更新中
        /// </summary>
        void StateUpdate()
        {
            // The material list's confirm button is the only way out of Update on this screen.
            // Sound 1004 plays before the popup opens.
            if (uiMenu.uiRideInfo.uiMaterialList.GetPushedFlagConfirmButton())
            {
                SoundManager.PlaySE(1004);
                
                ShowLimitBreakConfirmPopup();
				TransitionState(StateId.Confirm);
			}
		}


        /// <summary>
        /// 確認ポップアップ表示中
        /// </summary>
		void StateConfirm()
		{
			// getResult returns -1 until the player answers, so the state polls again next frame.
			// A result of 0 is No, and any other value is taken as Yes.
			int result = uiMenu.uiPopupNoYes.getResult();
			if (result == -1)
			{
				return;
			}
			// The popup is suspended as soon as an answer is read, before either branch runs.
			uiMenu.uiPopupNoYes.setSuspendImmediately();

			if (result == 0)
			{
				TransitionState(StateId.Update);
			}
			else
			{
                ShowLimitBreakTrade();
                TransitionState(StateId.Trade);
			}
		}


        /// <summary>
        /// トレード画面表示中
        /// </summary>
        void StateTrade()
		{
			// NONE means the trade screen is still open. NO returns to Update without sending
			// anything.
			UIFieldTrade.BUTTON_RESULT result = uiMenu.uiTrade.getResult();
			if (result == UIFieldTrade.BUTTON_RESULT.NONE)
			{
				return;
			}
			uiMenu.uiTrade.setSuspendImmediately();

			if (result == UIFieldTrade.BUTTON_RESULT.NO)
			{
				TransitionState(StateId.Update);
			}
			else
			{
				// アイテム情報
				var itemUniqueIds = new long[currentRideLimitBreakLevelData.itemCosts.Length];
				// itemUniqueIds runs parallel to itemCosts: slot i holds the unique id of the bag
				// entry for cost i. Slots whose itemId is 0 keep the default 0, so the array keeps
				// its length. For example, costs with ids 7, 0 and 9 produce {uid of 7, 0, uid of
				// 9}.
				for (var i = 0; i < itemUniqueIds.Length; i++)
				{
					var cost = currentRideLimitBreakLevelData.itemCosts[i];
					if (cost.itemId == 0)
					{
						continue;
					}
					var item = context.userData.inventory.bag.GetItemDataByMstId(cost.itemId);
					itemUniqueIds[i] = item.uniqueId;
				}

				// パケット送信
				context.fieldContext.sendBuffer.SendCharacterRideLimitBreak(
					selectedRideCharaData.id,
					itemUniqueIds);

				// Showing the connecting icon and disabling control lock the menu until a reply
				// handler undoes both. Meanwhile the state waits in ConnectionToAlert.
				context.fieldContext.connectingIcon.Show();
				uiObserver.setEnableControl(false);

                TransitionState(StateId.ConnectionToAlert);
            }
		}


        /// <summary>
        /// 更新完了直後
        /// </summary>
        void StateAlertToUpdate()
		{
			// Waits for the OK popup that a result handler created; -1 means it has not been
			// closed yet.
			int result = uiMenu.uiPopupOk.getResult();
			if (result == -1)
			{
				return;
			}
			uiMenu.uiPopupOk.setSuspendImmediately();

			TransitionState(StateId.Update);
		}


		/// <summary>
		/// リストのアイテムが押された
		/// </summary>
		public void OnPointerUpRideListItem(UIRideListItemData itemData)
		{
			// A null item means nothing is selected. The info panel closes if it is open, and
			// selectedRideCharaData is left as it was.
			if (itemData == null)
			{
				if (uiMenu.uiRideInfo.IsActive())
				{
					uiMenu.uiRideInfo.StartCloseAnimation();
				}
				return;
			}

			SetRideInfo(itemData);
		}


		void SetRideInfo(UIRideListItemData itemData)
		{
			// Stored first, because InitLimitBreakMaterialList reads selectedRideCharaData.
			selectedRideCharaData = itemData.rideCharaData;

			uiMenu.uiRideInfo.SetTitle(itemData.rideCharaData.name);
            uiMenu.uiRideInfo.uiStatusList.InitList(itemData.rideGrowth, itemData.hasRide);
			uiMenu.uiRideInfo.uiStatusList.SetActive(true);

			// The exp bar and the skill list are always hidden on this screen. Only the status
			// list is shown, together with either the materials or the open info.
			uiMenu.uiRideInfo.uiExpBar.SetActive(false);
            uiMenu.uiRideInfo.uiSkillList.SetActive(false);

            if (itemData.hasRide)
			{
				uiMenu.uiRideInfo.uiOpenInfo.SetActive(false);

                // Owned rides show the next-level cost list when one exists.
                InitLimitBreakMaterialList(itemData.rideGrowth);
            }
			else
			{
                uiMenu.uiRideInfo.uiMaterialList.SetActive(false);

                // For a ride that is not owned, the material list stays hidden and message 313
                // fills the open-info panel.
                uiMenu.uiRideInfo.uiOpenInfo.SetOpenInfo(context.messageResource.rideMessage.GetMessage(313));
                uiMenu.uiRideInfo.uiOpenInfo.SetActive(true);
            }

            if (uiMenu.uiRideInfo.IsActive() == false)
            {
                uiMenu.uiRideInfo.StartOpenAnimation();
            }
        }


		/// <summary>
		/// Row buttons are ignored on this screen.
		/// </summary>
		public void OnPointerUpRideListItemButton(
			UIRideListItemData itemData,
			UIRideListItemData.ButtonType buttonType)
		{
		}


        /// <summary>
        /// Shows the cost of the next limit break, or hides the material list when there is none.
        /// The next level is limitBreakCount + 1. With maxLimitBreak 3 and a count of 2, it looks
        /// up level 3; a count of 3, or a max of 0, hides the list.
        /// </summary>
        void InitLimitBreakMaterialList(CharacterRideGrowth rideGrowth)
        {
            // 限界突破がない、あるいは限界値に達している。
            if ((selectedRideCharaData.maxLimitBreak <= 0) ||
                (selectedRideCharaData.maxLimitBreak <= rideGrowth.limitBreakCount))
            {
                uiMenu.uiRideInfo.uiMaterialList.SetActive(false);
            }
            else
            {
                var characterId = selectedRideCharaData.id;
                var limitBreakCount = rideGrowth.limitBreakCount + 1;

                // If the ride has no limit-break master entry, or no row for that level,
                // currentRideLimitBreakLevelData ends up null and the list is hidden.
                var rideLimitBreakData = context.masterDatas.masterRideLimitBreakData.GetById(characterId);
                if (rideLimitBreakData != null)
                {
                    currentRideLimitBreakLevelData = rideLimitBreakData.GetByLimitBreakCount(limitBreakCount);
                }
                else
                {
                    currentRideLimitBreakLevelData = null;
                }

                if (currentRideLimitBreakLevelData != null)
                {
                    // 現在の成長値を取得して、限界突破分を足して差分を取る。
                    var diffGrowth = rideGrowth.Clone();
                    // The copy is advanced one level and recalculated from master data, then the
                    // current growth is subtracted. What remains is the per-stat gain of the next
                    // break, which SetDiffStatus displays. For example, a count of 1 yields stats
                    // at 2 minus stats at 1.
                    diffGrowth.limitBreakCount++;
                    diffGrowth.CalcGrowth(selectedRideCharaData.id, context.masterDatas);
                    diffGrowth.Subtract(rideGrowth);

                    uiMenu.uiRideInfo.uiStatusList.SetDiffStatus(diffGrowth);
                    uiMenu.uiRideInfo.uiMaterialList.InitList(currentRideLimitBreakLevelData);
                    uiMenu.uiRideInfo.uiMaterialList.SetActive(true);
                }
                else
                {
                    uiMenu.uiRideInfo.uiMaterialList.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 限界突破ポップアップ表示
        /// </summary>
        void ShowLimitBreakConfirmPopup()
		{
            // Builds one line per cost: first a money line from message 303 when money is above 0,
            // then the master name of each nonzero item. For example, money 500 with item ids 4
            // and 0 gives two lines. If no lines result, the body uses message 512, which takes
            // only the ride name; otherwise message 513 takes the cost lines and the name. Message
            // 511 is the title.
            string costAttention = string.Empty;

            if (currentRideLimitBreakLevelData.money > 0)
            {
                costAttention += TextUtil.Replace(context.messageResource.rideMessage.GetMessage(303),
                        currentRideLimitBreakLevelData.money.ToString() ) + "\n";
            }

            for (var i = 0; i < currentRideLimitBreakLevelData.itemCosts.Length; i++)
			{
				var cost = currentRideLimitBreakLevelData.itemCosts[i];
				if (cost.itemId == 0)
				{
					continue;
				}

				var itemData = context.masterDatas.masterItemData.GetById(cost.itemId);
				costAttention += itemData.name + "\n";
			}

			string text;
            if (string.IsNullOrEmpty(costAttention))
            {
                text = TextUtil.Replace(
                    context.messageResource.rideMessage.GetMessage(512),
					selectedRideCharaData.name);
            }
            else
            {
                text = TextUtil.Replace(
                    context.messageResource.rideMessage.GetMessage(513),
                    costAttention,
					selectedRideCharaData.name);
            }

            uiMenu.CreatePopupNoYes(
						context.messageResource.rideMessage.GetMessage(511),
						text);
		}


        /// <summary>
        /// トレード情報セット
        /// </summary>
        void ShowLimitBreakTrade()
        {
            // 素材情報
            var tradeItems = new UniqueItemData[currentRideLimitBreakLevelData.itemCosts.Length];
            // tradeItems mirrors itemCosts slot for slot, including slots whose itemId is 0, and
            // each itemCount becomes the stack.
            for (var i = 0; i < tradeItems.Length; i++)
            {
                var item = new UniqueItemData();

                var cost = currentRideLimitBreakLevelData.itemCosts[i];
                item.itemId = cost.itemId;
                item.stack = cost.itemCount;

                tradeItems[i] = item;
            }

            // トレードデータ
            var tradeData = new TradeData();
            // The money cost becomes the trade's gold. The trade screen is created before
            // setTradeData fills it, and StateTrade then polls uiTrade for the answer.
            tradeData.gold = currentRideLimitBreakLevelData.money;
            tradeData.items = tradeItems;

            uiMenu.CreateTrade();
            uiMenu.uiTrade.setTradeData(
                TradeType.CharacterRide,
                null,
                tradeData);
        }


        /// <summary>
        /// 持ち物の変更を受け取った時
        /// </summary>
        public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet)
		{
			// The name is captured before the refresh, because SetRideInfo replaces
			// selectedRideCharaData with the refreshed entry. The result message uses this
			// captured name.
			var rideName = selectedRideCharaData.name;

			// 所持情報更新
			uiMenu.rideDataList.InitDataList(context.masterDatas, context.saveData, context.userData);

			uiMenu.uiRideList.InitList(uiMenu.rideDataList.dataList);
			// After InitList rebuilds the rows, this reselects the processed ride and restores the
			// previous scroll position.
			uiMenu.uiRideList.SetSelectedItem(selectedRideCharaData.id);
			uiMenu.uiRideList.SetPrevScrollPosition();

			// 詳細情報更新
			UIRideListItemData selectedItemData;
			// If the ride is missing from the rebuilt list, the first item is selected instead of
			// refreshing the panel.
			if (uiMenu.rideDataList.TryGetItemData(selectedRideCharaData.id, out selectedItemData))
			{
				SetRideInfo(selectedItemData);
			}
			else
			{
				uiMenu.uiRideList.SelectItemFirst();
			}

			// A successful limit break releases the lock from StateTrade here, because the success
			// branch of OnRecvCharacterRideLimitBreak leaves the lock in place.
			context.fieldContext.connectingIcon.Hide();
			uiObserver.setEnableControl(true);

			// Message 514 names the ride under title 511, and AlertToUpdate then waits for OK.
			var text = TextUtil.Replace(
				context.messageResource.rideMessage.GetMessage(514),
				rideName);

			uiMenu.CreatePopupOk(
				context.messageResource.rideMessage.GetMessage(511),
				text);
			TransitionState(StateId.AlertToUpdate);
		}

		
		/// <summary>
		/// 回答パケットを受け取った時
		/// </summary>
		public void OnRecvCharacterRideEvent(CharacterRideEvent packet)
		{
			// Only LimitBreak replies are handled; other operation codes are ignored.
			var op = packet.Operation;
			switch (op)
			{
				case CharacterRideOperationCode.LimitBreak:
					OnRecvCharacterRideLimitBreak(packet);
					break;
			}
		}

		void OnRecvCharacterRideLimitBreak(CharacterRideEvent packet)
		{
			// On success, the packet is applied to the ride list and the method returns with the
			// menu still locked; OnRecvInventoryUpdateEvent finishes the flow. Each known failure
			// maps to a message id. An unlisted result leaves messageId at -1, which unlocks the
			// menu and returns to Update without a popup.
			var messageId = -1;
			var result = packet.Result;
			switch (result)
			{
				case CharacterRideOperationResult.Success:
					context.userData.rideList.FromPacket(packet);
					return;
				case CharacterRideOperationResult.Failure:
					messageId = 515;
					break;
				case CharacterRideOperationResult.NotFoundItem:
					messageId = 516;
					break;
				case CharacterRideOperationResult.LimitBreakCountOver:
					messageId = 517;
					break;
			}

			// Failure paths unlock the menu here, before the popup is created.
			context.fieldContext.connectingIcon.Hide();
			uiObserver.setEnableControl(true);

			if (messageId != -1)
			{
				uiMenu.CreatePopupOk(
					context.messageResource.rideMessage.GetMessage(511),
					context.messageResource.rideMessage.GetMessage(messageId));
				TransitionState(StateId.AlertToUpdate);
			}
			else
			{
				TransitionState(StateId.Update);
			}
		}
    }
}
