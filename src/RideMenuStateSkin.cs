/*
 * Drives the ride skin screen as a small state machine: Begin fills the ride list in skin mode and
 * enters Update, and the owner's per-frame Update call runs the handler for the current state and
 * then ticks each visible list and panel. Pointer callbacks swap between the ride list and a
 * chosen ride's skin list and fill the info panel. They store the tapped ride and look in fields
 * that later steps read. Opening a skin goes through a yes/no popup, then a trade dialog, then a
 * server request, while changing a skin sends its request at once. Server replies arrive through
 * the OnRecv methods, which rebuild lists, restore control and show result popups.
 */
using System;
using UnityEngine;

namespace Briletro
{
    public class RideMenuStateSkin : IRideMenuState
    {
        /// <summary>
        /// Starts at None, which Update has no case for, so nothing is polled until Begin moves to
        /// Update.
        /// </summary>
        private StateId stateId = StateId.None;

        private RideMenuContext context;
        private UIRideMenu uiMenu;
        private UIControllableObserver uiObserver;

        /// <summary>
        /// Ride chosen in the ride list; read to reselect its row when leaving the skin list and
        /// after a look change reply.
        /// </summary>
        private RideCharacterData selectedRideCharaData;
        /// <summary>
        /// Look chosen in the skin list; it supplies the item, names and ids for the confirm popup,
        /// the trade and the open or change requests.
        /// </summary>
        private RideOpenLookData selectedRideLookData;

        public RideMenuStateSkin(RideMenuContext inContext, UIRideMenu inUIMenu, UIControllableObserver inUIObserver)
        {
            this.context = inContext;
            this.uiMenu = inUIMenu;
            this.uiObserver = inUIObserver;
        }

        private void TransitionState(StateId newStateId)
        {
            stateId = newStateId;
        }

        public void Begin()
        {
            // The list type must be set before InitDataList, since it decides which rides are
            // included and which button each row gets.
            this.uiMenu.rideDataList.SetListType(UIRideDataList.ListType.Skin);
            this.uiMenu.rideDataList.InitDataList(this.context.masterDatas, this.context.saveData, this.context.userData);
            this.uiMenu.uiRideList.InitList(this.uiMenu.rideDataList.dataList);
            this.uiMenu.uiRideList.SelectItemFirst();
            // Only an inactive list is animated open, so re-entering the state while the list is
            // showing does not replay the slide.
            if (!this.uiMenu.uiRideList.IsActive())
            {
                this.uiMenu.uiRideList.StartOpenAnimation();
            }
            TransitionState(StateId.Update);
        }

        public void End()
        {
        }

        public void Update()
        {
            // ConnectionToAlert and None have no case, so while a request is in flight nothing is
            // polled and the server reply handlers move the state on.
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

            // Visible widgets are ticked every frame whatever the state, so lists keep animating
            // while a popup or trade dialog is waiting.
            if (uiMenu.uiRideList.IsActive())
            {
                uiMenu.uiRideList.Update();
            }

            if (uiMenu.uiRideSkinList.IsActive())
            {
                uiMenu.uiRideSkinList.Update();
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

        private void StateUpdate()
        {
            // The material list's confirm button is the info panel route into the open flow; the
            // Open row button reaches the same popup without this sound.
            if (this.uiMenu.uiRideInfo.uiMaterialList.GetPushedFlagConfirmButton())
            {
                SoundManager.PlaySE(1004);
                ShowRideSkinOpenConfirmPopup();
                TransitionState(StateId.Confirm);
            }
        }

        private void StateConfirm()
        {
            int result = this.uiMenu.uiPopupNoYes.getResult();
            // -1 means no answer yet, so the popup is polled again next frame.
            if (result == -1)
            {
                return;
            }
            this.uiMenu.uiPopupNoYes.setSuspendImmediately();

            // A result of 0 returns to browsing; any other result goes on to the trade.
            if (result == 0)
            {
                TransitionState(StateId.Update);
            }
            else
            {
                // The trade holds one entry, the look's material item and the count it needs, so
                // an itemCount of 3 gives a single stack of 3.
                var item = new UniqueItemData
                {
                    itemId = selectedRideLookData.itemId,
                    stack = selectedRideLookData.itemCount
                };

                var tradeData = new TradeData
                {
                    items = new[]{item}
                };

                this.uiMenu.CreateTrade();
                this.uiMenu.uiTrade.setTradeData(TradeType.CharacterRide, null, tradeData);

                TransitionState(StateId.Trade);
            }
        }

        private void StateTrade()
        {
            UIFieldTrade.BUTTON_RESULT rt = this.uiMenu.uiTrade.getResult();
            // NONE means no button has been pressed yet, so polling continues.
            if (rt == UIFieldTrade.BUTTON_RESULT.NONE)
            {
                return;
            }
            this.uiMenu.uiTrade.setSuspendImmediately();

            if (rt == UIFieldTrade.BUTTON_RESULT.NO)
            {
                TransitionState(StateId.Update);
            }
            else
            {
                // The request names the bag entry by unique id, so the owned item is found from
                // the look's item master id.
                var uniqueItemData = context.userData.inventory.bag.GetItemDataByMstId(selectedRideLookData.itemId);

                context.fieldContext.sendBuffer.SendCharacterRideLookOpen(selectedRideLookData.rideMasterId, selectedRideLookData.id, uniqueItemData.uniqueId);
                context.fieldContext.connectingIcon.Show();
                // Input stays off and the state waits in ConnectionToAlert until an OnRecv handler
                // hides the icon and restores control.
                this.uiObserver.setEnableControl(false);

                TransitionState(StateId.ConnectionToAlert);
            }
        }

        private void StateAlertToUpdate()
        {
            // Any answer other than -1 simply closes the popup and returns to browsing.
            int result = this.uiMenu.uiPopupOk.getResult();
            if (result == -1)
            {
                return;
            }
            this.uiMenu.uiPopupOk.setSuspendImmediately();

            TransitionState(StateId.Update);
        }

        public void OnPointerUpRideListItem(UIRideListItemData itemData)
        {
            // A null item means nothing is selected, so the info panel is closed if it is showing.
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

        private void SetRideInfo(UIRideListItemData itemData)
        {
            this.selectedRideCharaData = itemData.rideCharaData;

            uiMenu.uiRideInfo.SetTitle(itemData.rideCharaData.name);
            // The ride view shows the status list and hides the experience bar, skill list and
            // material list; the open info area depends on ownership below.
            uiMenu.uiRideInfo.uiStatusList.InitList(itemData.rideGrowth, itemData.hasRide);
            uiMenu.uiRideInfo.uiStatusList.SetActive(true);
            uiMenu.uiRideInfo.uiExpBar.SetActive(false);
            uiMenu.uiRideInfo.uiSkillList.SetActive(false);
            uiMenu.uiRideInfo.uiMaterialList.SetActive(false);
            // An owned ride shows its current look when one was resolved, otherwise the open info
            // is hidden; a ride not owned shows message 313 in its place.
            if (itemData.hasRide)
            {
                if (itemData.rideLookData != null)
                {
                    uiMenu.uiRideInfo.uiOpenInfo.SetSkinInfo(itemData.rideLookData);
                    uiMenu.uiRideInfo.uiOpenInfo.SetActive(true);
                }
                else
                {
                    uiMenu.uiRideInfo.uiOpenInfo.SetActive(false);
                }
            }
            else
            {
                uiMenu.uiRideInfo.uiOpenInfo.SetOpenInfo(this.context.messageResource.rideMessage.GetMessage(313));
                uiMenu.uiRideInfo.uiOpenInfo.SetActive(true);
            }

            if (!uiMenu.uiRideInfo.IsActive())
            {
                uiMenu.uiRideInfo.StartOpenAnimation();
            }
        }

        /// <summary>
        /// The button type is not read; the tapped ride's skin list is built and shown while the
        /// ride list slides out.
        /// </summary>
        public void OnPointerUpRideListItemButton(UIRideListItemData itemData, UIRideListItemData.ButtonType buttonType)
        {
            // SetRide must come before InitDataList so the skin list is built for this ride.
            this.uiMenu.rideSkinDataList.SetRide(itemData.rideCharaData.id);
            this.uiMenu.rideSkinDataList.InitDataList(this.context.masterDatas, this.context.saveData, this.context.userData);

            // The side panel stays disabled until OnPointerUpRideSkinListWindowButton turns it
            // back on.
            this.uiMenu.SetEnableControlSidePanelWithColor(false);

            this.uiMenu.uiRideList.StartCloseAnimation();

            uiMenu.uiRideSkinList.InitList(this.uiMenu.rideSkinDataList.dataList);
            uiMenu.uiRideSkinList.SelectItemDefault();
            uiMenu.uiRideSkinList.StartOpenAnimation();
        }

        public void OnPointerUpRideSkinLideListItem(UIRideSkinListItemData itemData)
        {
            // Same deselect handling as the ride list: a null item closes the info panel.
            if (itemData == null)
            {
                if (uiMenu.uiRideInfo.IsActive())
                {
                    uiMenu.uiRideInfo.StartCloseAnimation();
                }

                return;
            }

            SetRideSkinInfo(itemData);
        }

        private void SetRideSkinInfo(UIRideSkinListItemData itemData)
        {
            // Stored here too, so a later material confirm opens this look.
            selectedRideLookData = itemData.rideLookData;

            uiMenu.uiRideInfo.SetTitle(itemData.rideLookData.name);
            uiMenu.uiRideInfo.uiStatusList.SetActive(false);
            // An owned skin shows message 310 instead of materials; an unowned one lists its
            // materials, whose confirm button StateUpdate polls.
            if (itemData.hasRideSkin)
            {
                uiMenu.uiRideInfo.uiMaterialList.SetActive(false);
                uiMenu.uiRideInfo.uiOpenInfo.SetOpenInfo(context.messageResource.rideMessage.GetMessage(310));
                uiMenu.uiRideInfo.uiOpenInfo.SetActive(true);
            }
            else
            {
                uiMenu.uiRideInfo.uiMaterialList.InitList(itemData.rideLookData);
                uiMenu.uiRideInfo.uiMaterialList.SetActive(true);
                uiMenu.uiRideInfo.uiOpenInfo.SetActive(false);
            }

            if (!uiMenu.uiRideInfo.IsActive())
            {
                uiMenu.uiRideInfo.StartOpenAnimation();
            }
        }

        public void OnPointerUpRideSkinListItemButton(UIRideSkinListItemData itemData, UIRideSkinListItemData.ButtonType buttonType)
        {
            // Stored before the switch so the confirm popup and later replies refer to this row's
            // look.
            selectedRideLookData = itemData.rideLookData;

            switch (buttonType)
            {
                // Now and None rows send nothing and leave input enabled.
                case UIRideSkinListItemData.ButtonType.Now:
                    return;

                // Change sends the request and falls through to the connecting icon below while
                // staying in Update; OnRecvCharacterRideLookChange restores control.
                case UIRideSkinListItemData.ButtonType.Change:
                    {
                        var rideMasterId = itemData.rideLookData.rideMasterId;
                        context.fieldContext.sendBuffer.SendCharacterRideLookChange(rideMasterId, itemData.rideLookData.id);
                    }
                    break;

                // Open returns before the connecting icon, since its request is only sent after
                // the popup and trade succeed.
                case UIRideSkinListItemData.ButtonType.Open:
                    ShowRideSkinOpenConfirmPopup();
                    TransitionState(StateId.Confirm);
                    return;

                case UIRideSkinListItemData.ButtonType.None:
                default:
                    return;
            }

            context.fieldContext.connectingIcon.Show();
            uiObserver.setEnableControl(false);
        }

        /// <summary>
        /// The window button index is not read; any of them closes the skin list and restores the
        /// ride list with the stored ride reselected, undoing OnPointerUpRideListItemButton.
        /// </summary>
        public void OnPointerUpRideSkinListWindowButton(UIRideSkinListMenu.WindowButtonIndex buttonIndex)
        {
            uiMenu.uiRideSkinList.StartCloseAnimation();

            uiMenu.uiRideList.SelectItem(selectedRideCharaData.id);
            uiMenu.uiRideList.StartOpenAnimation();

            uiMenu.SetEnableControlSidePanelWithColor(true);
        }

        private void ShowRideSkinOpenConfirmPopup()
        {
            // The item master supplies the material's display name; both names fill message 519,
            // shown under title 518, the title used by every popup in this class.
            var itemData = context.masterDatas.masterItemData.GetById(selectedRideLookData.itemId);

            var message = TextUtil.Replace(context.messageResource.rideMessage.GetMessage(519), itemData.name, selectedRideLookData.name);
            uiMenu.CreatePopupNoYes(context.messageResource.rideMessage.GetMessage(518), message);
        }

        /// <summary>
        /// Rebuilds the skin list from the changed inventory, keeping selection and scroll
        /// position, then ends the open flow with a result popup.
        /// </summary>
        public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet)
        {
            uiMenu.rideSkinDataList.InitDataList(context.masterDatas, context.saveData, context.userData);
            uiMenu.uiRideSkinList.InitList(uiMenu.rideSkinDataList.dataList);
            // Selection and scroll are restored only after InitList has rebuilt the rows.
            uiMenu.uiRideSkinList.SetSelectedItem(selectedRideLookData.id);
            uiMenu.uiRideSkinList.SetPrevScrollPosition();
            // The info panel is refreshed only if the look is still in the rebuilt list.
            if (uiMenu.rideSkinDataList.TryGetItemData(selectedRideLookData.id, out var newItemData))
            {
                SetRideSkinInfo(newItemData);
            }

            // This handler hides the icon and re-enables input after a successful open, since the
            // open reply's success branch leaves both as they are.
            context.fieldContext.connectingIcon.Hide();
            this.uiObserver.setEnableControl(true);

            // The popup shows message 520 with the look name whatever state the machine is in, and
            // waits in AlertToUpdate for OK.
            var message = TextUtil.Replace(context.messageResource.rideMessage.GetMessage(520), selectedRideLookData.name);
            this.uiMenu.CreatePopupOk(context.messageResource.rideMessage.GetMessage(518), message);
            TransitionState(StateId.AlertToUpdate);
        }

        public void OnRecvCharacterRideEvent(CharacterRideEvent packet)
        {
            // Operations other than opening or setting a look are ignored by this state.
            switch (packet.Operation)
            {
                case CharacterRideOperationCode.OpenLookRideCharacter:
                    OnRecvCharacterRideLookOpen(packet);
                    break;

                case CharacterRideOperationCode.SetLookRideCharacter:
                    OnRecvCharacterRideLookChange(packet);
                    break;
            }
        }

        private void OnRecvCharacterRideLookOpen(CharacterRideEvent packet)
        {
            // -1 marks no error message; results not listed below keep it and return to Update
            // without a popup.
            int messageId = -1;

            switch (packet.Result)
            {
                case CharacterRideOperationResult.Success:
                    // Success only updates the ride data; the icon, disabled input and
                    // ConnectionToAlert state are left for OnRecvInventoryUpdateEvent.
                    context.userData.rideList.FromPacket(packet);
                    return;

                case CharacterRideOperationResult.Failure:
                    messageId = 521;
                    break;

                case CharacterRideOperationResult.NotFoundItem:
                    messageId = 522;
                    break;

                case CharacterRideOperationResult.AlreadyOpenCharacter:
                    messageId = 523;
                    break;

                case CharacterRideOperationResult.NotFoundCharacter:
                    messageId = 507;
                    break;

                case CharacterRideOperationResult.NotFoundLookCharacter:
                    messageId = 524;
                    break;
            }

            context.fieldContext.connectingIcon.Hide();
            this.uiObserver.setEnableControl(true);

            if (messageId != -1)
            {
                this.uiMenu.CreatePopupOk(context.messageResource.rideMessage.GetMessage(518), context.messageResource.rideMessage.GetMessage(messageId));
                TransitionState(StateId.AlertToUpdate);
            }
            else
            {
                TransitionState(StateId.Update);
            }
        }

        private void OnRecvCharacterRideLookChange(CharacterRideEvent packet)
        {
            // Unlike the open reply, the icon and input are restored first for every result.
            context.fieldContext.connectingIcon.Hide();
            this.uiObserver.setEnableControl(true);

            int messageId = -1;

            switch (packet.Result)
            {
                case CharacterRideOperationResult.Success:
                    // Both the ride list and the skin list are rebuilt from the updated ride data,
                    // each keeping its selected row and scroll position, and the state is left
                    // unchanged.
                    context.userData.rideList.FromPacket(packet);

                    uiMenu.rideDataList.InitDataList(context.masterDatas, context.saveData, context.userData);
                    uiMenu.uiRideList.InitList(uiMenu.rideDataList.dataList);
                    uiMenu.uiRideList.SetSelectedItem(selectedRideCharaData.id);
                    uiMenu.uiRideList.SetPrevScrollPosition();

                    uiMenu.rideSkinDataList.InitDataList(context.masterDatas, context.saveData, context.userData);
                    uiMenu.uiRideSkinList.InitList(uiMenu.rideSkinDataList.dataList);
                    uiMenu.uiRideSkinList.SetSelectedItem(selectedRideLookData.id);
                    uiMenu.uiRideSkinList.SetPrevScrollPosition();
                    return;

                case CharacterRideOperationResult.Failure:
                    messageId = 525;
                    break;

                case CharacterRideOperationResult.NotFoundCharacter:
                    messageId = 507;
                    break;

                case CharacterRideOperationResult.NotFoundLookCharacter:
                    messageId = 526;
                    break;
            }

            if (messageId != -1)
            {
                this.uiMenu.CreatePopupOk(context.messageResource.rideMessage.GetMessage(518), context.messageResource.rideMessage.GetMessage(messageId));
                TransitionState(StateId.AlertToUpdate);
            }
            else
            {
                TransitionState(StateId.Update);
            }
        }

        /// <summary>
        /// Update browses, Confirm waits on the yes/no popup, Trade on the trade dialog,
        /// ConnectionToAlert on the server and AlertToUpdate on the OK popup.
        /// </summary>
        private enum StateId
        {
            None,
            Update,
            Confirm,
            Trade,
            ConnectionToAlert,
            AlertToUpdate
        }
    }
}
