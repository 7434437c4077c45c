/*
 * Runs the ride-selection screen of the ride menu as a per-frame state machine. Selecting an item
 * fills the info panel: owned rides get the exp bar and skill list, and unowned ones get the
 * material list. The material list's confirm button, or a row's Open button, starts the unlock
 * flow: a No/Yes popup, a one-item trade, then a SendCharacterRideOpen request. The Now and Change
 * row buttons instead send activation or start requests directly. Each request locks input; reply
 * handlers unlock it, refresh the list and show any error popup, and OnRecvInventoryUpdateEvent
 * completes a successful unlock.
 */
using System;
using ExitGames.Client.Photon;
using PhotonHashtable = ExitGames.Client.Photon.Hashtable;

namespace Briletro
{
    /// <summary>
    /// 騎乗状態
    /// </summary>
    public class RideMenuStateRide : IRideMenuState
    {
        /// <summary>
        /// Sub-states. ConnectionToAlert has no per-frame step and is left only when a reply
        /// handler sets another state. The Now and Change row buttons do not change the state at
        /// all.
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
		/// Ride last chosen in the list or through a row button. It is read when building the
		/// unlock popup and trade, sending requests, and reselecting the ride after refreshes.
		/// </summary>
		RideCharacterData selectedRideCharaData;


		public RideMenuStateRide(RideMenuContext inContext, UIRideMenu inUIMenu, UIControllableObserver inUIObserver)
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
            // Same list setup as the limit-break screen but with the Ride list type. The open
            // animation runs only when the list is hidden.
            uiMenu.rideDataList.SetListType(UIRideDataList.ListType.Ride);
            uiMenu.rideDataList.InitDataList(context.masterDatas, context.saveData, context.userData);

            uiMenu.uiRideList.InitList(uiMenu.rideDataList.dataList);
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
			// None and ConnectionToAlert have no step. The widget updates below run every frame in
			// any state, and this screen also updates the skill list.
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
				if (uiMenu.uiRideInfo.uiSkillList.IsActive())
				{
					uiMenu.uiRideInfo.uiSkillList.Update();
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
            // The confirm button belongs to the material list, which SetRideInfo shows only for
            // unowned rides. Pressing it plays sound 1004 and starts the unlock flow.
            if (uiMenu.uiRideInfo.uiMaterialList.GetPushedFlagConfirmButton()) {
                SoundManager.PlaySE(1004);
                
                ShowRideOpenConfirmPopup();
				TransitionState(StateId.Confirm);
			}
		}


        /// <summary>
        /// 確認ポップアップ表示中
        /// </summary>
		void StateConfirm()
		{
			// -1 means no answer yet. 0 is No and returns to Update; any other value builds the
			// trade.
			int result = uiMenu.uiPopupNoYes.getResult();
			if (result == -1)
			{
				return;
			}
			uiMenu.uiPopupNoYes.setSuspendImmediately();

			if (result == 0)
			{
				TransitionState(StateId.Update);
			}
			else
			{
				// アイテム情報
				var item = new UniqueItemData();
				// The unlock costs exactly one trade entry: the ride's itemId, with itemCount as
				// its stack. Gold is left unassigned.
				item.itemId = selectedRideCharaData.itemId;
				item.stack = selectedRideCharaData.itemCount;

				// トレードデータ
				var tradeData = new TradeData();
				tradeData.items = new[] { item };

				// The trade screen is created before it is filled, and StateTrade polls it from
				// the next frame.
				uiMenu.CreateTrade();
				uiMenu.uiTrade.setTradeData(
					TradeType.CharacterRide,
					null,
					tradeData);
				TransitionState(StateId.Trade);
			}
		}


        /// <summary>
        /// トレード画面表示中
        /// </summary>
		void StateTrade()
		{
			// NONE means the trade screen is still open. NO returns to Update without sending.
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
				// The unique id comes from the bag entry found by the ride's itemId as master id.
				long itemUniqueId = context.userData.inventory.bag.GetItemDataByMstId(selectedRideCharaData.itemId).uniqueId;

				// パケット送信
				context.fieldContext.sendBuffer.SendCharacterRideOpen(
					selectedRideCharaData.id,
					itemUniqueId);

				// Locks the menu until a reply handler or the inventory update releases it.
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
			// Waits for the OK popup that a reply handler created; -1 means it is still open.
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
			// A null item closes the info panel if it is open, and selectedRideCharaData stays
			// unchanged.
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
			// Set first, because the unlock popup, the trade and the reply handlers all read
			// selectedRideCharaData.
			selectedRideCharaData = itemData.rideCharaData;

			uiMenu.uiRideInfo.SetTitle(itemData.rideCharaData.name);
            uiMenu.uiRideInfo.uiStatusList.InitList(itemData.rideGrowth, itemData.hasRide);
			uiMenu.uiRideInfo.uiStatusList.SetActive(true);

			// Owned rides show exp and skills and hide materials. Unowned rides hide exp and
			// skills and show the material list with the unlock cost.
			if (itemData.hasRide)
			{
				InitExpBar(itemData.rideGrowth);

                uiMenu.uiRideInfo.uiSkillList.InitList(selectedRideCharaData, itemData.rideGrowth);
                uiMenu.uiRideInfo.uiSkillList.SetActive(true);

                uiMenu.uiRideInfo.uiMaterialList.SetActive(false);
            }
			else
			{
				uiMenu.uiRideInfo.uiExpBar.SetActive(false);

                uiMenu.uiRideInfo.uiSkillList.SetActive(false);

                uiMenu.uiRideInfo.uiMaterialList.InitList(itemData.rideCharaData);
                uiMenu.uiRideInfo.uiMaterialList.SetActive(true);
			}

			// The open-info panel is always hidden on this screen.
			uiMenu.uiRideInfo.uiOpenInfo.SetActive(false);

            if (uiMenu.uiRideInfo.IsActive() == false)
            {
                uiMenu.uiRideInfo.StartOpenAnimation();
            }
        }


		public void OnPointerUpRideListItemButton(
			UIRideListItemData itemData,
			UIRideListItemData.ButtonType buttonType)
		{
			// Stored before the switch so the reply handlers reselect this ride after they refresh
			// the list.
			selectedRideCharaData = itemData.rideCharaData;

			switch (buttonType)
			{
				case UIRideListItemData.ButtonType.Now:
					// Now calls ReserveRide(0) and then sends SetActive for this ride. Change
					// reserves the target, then sends StartRiding if already riding, or SetActive
					// otherwise.
					int nowCharacterId = itemData.rideCharaData.id;

					context.userData.rideList.ReserveRide(0);

					// パケット送信
					context.fieldContext.sendBuffer.SendCharacterRideActive(nowCharacterId);
					break;
				case UIRideListItemData.ButtonType.Change:
					int toCharacterId = itemData.rideCharaData.id;

					context.userData.rideList.ReserveRide(toCharacterId);

					// パケット送信
					if (context.userData.rideList.IsRiding())
					{
						context.fieldContext.sendBuffer.SendCharacterRideStart(toCharacterId);
					}
					else
					{
						context.fieldContext.sendBuffer.SendCharacterRideActive(toCharacterId);
					}
					break;
				case UIRideListItemData.ButtonType.Open:
					// Open reuses the confirm popup flow and returns before the lock, since no
					// request has been sent yet.
					ShowRideOpenConfirmPopup();

					TransitionState(StateId.Confirm);
					return;
				case UIRideListItemData.ButtonType.None:
				// None and any unlisted button do nothing.
				default:
					return;
			}

			// Only Now and Change reach this lock; OnRecvCharacterRideActive or
			// OnRecvCharacterRideStart releases it.
			context.fieldContext.connectingIcon.Show();
			uiObserver.setEnableControl(false);
		}


        /// <summary>
        /// Shows progress to the next level as a percentage. When nextExp is 0 or less,
        /// MathHelper.Percent is skipped and the bar shows 0. The target is set to 0, the current
        /// value to the percent, and the animation is skipped.
        /// </summary>
        void InitExpBar(CharacterRideGrowth rideGrowth)
        {
			int percent;

            if (rideGrowth.nextExp > 0)
            {
                percent = MathHelper.Percent(rideGrowth.exp, rideGrowth.nextExp);
            }
            else
            {
                percent = 0;
            }

            uiMenu.uiRideInfo.uiExpBar.SetTargetValue(0);
            uiMenu.uiRideInfo.uiExpBar.SetNowValue(percent);
            uiMenu.uiRideInfo.uiExpBar.SetSkipAnimation();
            uiMenu.uiRideInfo.uiExpBar.SetActive(true);
        }


		void ShowRideOpenConfirmPopup()
		{
			// The unlock item is looked up in master data by the ride's itemId. The body is
			// message 502 with the item's name and then the ride's name, under title 501.
			ItemData itemData = context.masterDatas.masterItemData.GetById(selectedRideCharaData.itemId);

			var text = TextUtil.Replace(
				context.messageResource.rideMessage.GetMessage(502),
				itemData.name,
				selectedRideCharaData.name);

			uiMenu.CreatePopupNoYes(
				context.messageResource.rideMessage.GetMessage(501),
				text);
		}


		/// <summary>
		/// 持ち物の変更を受け取った時
		/// </summary>
		public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet)
		{
			// 所持情報更新
			uiMenu.rideDataList.InitDataList(context.masterDatas, context.saveData, context.userData);

			// Rebuilds the rows, then reselects the ride and restores the previous scroll
			// position.
			uiMenu.uiRideList.InitList(uiMenu.rideDataList.dataList);
			uiMenu.uiRideList.SetSelectedItem(selectedRideCharaData.id);
			uiMenu.uiRideList.SetPrevScrollPosition();

			// 詳細情報更新
			UIRideListItemData selectedItemData;
			// If the ride is no longer in the list, the info panel is left as it was.
			if (uiMenu.rideDataList.TryGetItemData(selectedRideCharaData.id, out selectedItemData))
			{
				SetRideInfo(selectedItemData);
			}

			// Releases the lock from StateTrade; a successful OnRecvCharacterRideOpen keeps the
			// lock until this event arrives.
			context.fieldContext.connectingIcon.Hide();
			uiObserver.setEnableControl(true);

			// Message 503 names the ride under title 501, and AlertToUpdate then waits for OK.
			var text = TextUtil.Replace(
				context.messageResource.rideMessage.GetMessage(503),
				selectedRideCharaData.name);

			uiMenu.CreatePopupOk(
				context.messageResource.rideMessage.GetMessage(501),
				text);
			TransitionState(StateId.AlertToUpdate);
        }

		
		/// <summary>
		/// 回答パケットを受け取った時
		/// </summary>
		public void OnRecvCharacterRideEvent(CharacterRideEvent packet)
		{
			// Three operation codes are routed. Any other code is ignored, and the state stays as
			// it is.
			var op = packet.Operation;
			switch (op)
			{
				case CharacterRideOperationCode.SetActive:
					OnRecvCharacterRideActive(packet);
					break;
				case CharacterRideOperationCode.StartRiding:
					OnRecvCharacterRideStart(packet);
					break;
				case CharacterRideOperationCode.OpenRideCharacter:
					OnRecvCharacterRideOpen(packet);
					break;
			}
		}

		/// <summary>
		/// Unlocks immediately, unlike the unlock reply. On success it refreshes the list,
		/// reselects selectedRideCharaData and returns without a popup or a state change. Failure
		/// shows message 505, and a missing character shows 507, both with an empty title; any
		/// other result returns to Update.
		/// </summary>
		void OnRecvCharacterRideActive(CharacterRideEvent packet)
		{
            context.fieldContext.connectingIcon.Hide();
            uiObserver.setEnableControl(true);

            int messageId = -1;
			var result = packet.Result;
			switch (result)
			{
				case CharacterRideOperationResult.Success:
                    // 所持情報更新
                    uiMenu.rideDataList.InitDataList(context.masterDatas, context.saveData, context.userData);

                    uiMenu.uiRideList.InitList(uiMenu.rideDataList.dataList);
                    uiMenu.uiRideList.SetSelectedItem(selectedRideCharaData.id);
                    uiMenu.uiRideList.SetPrevScrollPosition();
					return;
				case CharacterRideOperationResult.Failure:
					messageId = 505;
					break;
				case CharacterRideOperationResult.NotFoundCharacter:
					messageId = 507;
					break;
			}

            if (messageId != -1)
            {
                uiMenu.CreatePopupOk(
					string.Empty,
					context.messageResource.rideMessage.GetMessage(messageId));
				TransitionState(StateId.AlertToUpdate);
			}
			else
			{
				TransitionState(StateId.Update);
			}
        }


		/// <summary>
		/// Handled the same way as OnRecvCharacterRideActive, except that a failure shows message
		/// 506.
		/// </summary>
		void OnRecvCharacterRideStart(CharacterRideEvent packet)
		{
            context.fieldContext.connectingIcon.Hide();
            uiObserver.setEnableControl(true);

            int messageId = -1;
            var result = packet.Result;
			switch (result)
			{
				case CharacterRideOperationResult.Success:
                    // 所持情報更新
                    uiMenu.rideDataList.InitDataList(context.masterDatas, context.saveData, context.userData);

                    uiMenu.uiRideList.InitList(uiMenu.rideDataList.dataList);
                    uiMenu.uiRideList.SetSelectedItem(selectedRideCharaData.id);
                    uiMenu.uiRideList.SetPrevScrollPosition();
					return;
				case CharacterRideOperationResult.Failure:
					messageId = 506;
					break;
				case CharacterRideOperationResult.NotFoundCharacter:
					messageId = 507;
					break;
			}

			if (messageId != -1)
			{
				uiMenu.CreatePopupOk(
					string.Empty,
					context.messageResource.rideMessage.GetMessage(messageId));
				TransitionState(StateId.AlertToUpdate);
			}
			else
			{
				TransitionState(StateId.Update);
			}
		}


		/// <summary>
		/// On success, the packet is stored in the ride list and the menu stays locked;
		/// OnRecvInventoryUpdateEvent does the rest. Each listed failure maps to message 504, 508,
		/// 509 or 510 under title 501. An unlisted result unlocks the menu and returns to Update
		/// without a popup.
		/// </summary>
		void OnRecvCharacterRideOpen(CharacterRideEvent packet)
		{
			var messageId = -1;
			var result = packet.Result;
			switch (result)
			{
				case CharacterRideOperationResult.Success:
					context.userData.rideList.FromPacket(packet);
					return;
				case CharacterRideOperationResult.Failure:
					messageId = 504;
					break;
				case CharacterRideOperationResult.NotFoundItem:
					messageId = 508;
					break;
				case CharacterRideOperationResult.AlreadyOpenCharacter:
					messageId = 509;
					break;
				case CharacterRideOperationResult.NotFoundCharacter:
					messageId = 510;
					break;
			}

			context.fieldContext.connectingIcon.Hide();
			uiObserver.setEnableControl(true);

			if (messageId != -1)
			{
				uiMenu.CreatePopupOk(
					context.messageResource.rideMessage.GetMessage(501),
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
