/*
 * Runs a scene that claims a ride harvest: it sends the harvest request, waits for the server's
 * reply, then shows the gained and consumed items in a trade window, or an alert, before ending.
 * Start stores the shared context and enters Load, and Update then drives a state machine whose
 * handlers all pause while remainedWaitTime counts down. Network callbacks move the state: an
 * inventory update leads to Init, and a failed harvest result leads to an alert. The scene reports
 * finished once StateRelease has destroyed its windows, cleared the harvest info and set the state
 * to None.
 */
using UnityEngine;
using Briletro;

namespace Briletro
{
	public class RideHarvestMain : IScene
	{
		/// <summary>
		/// Delay in seconds, set in Load, before the trade window or alert may appear.
		/// </summary>
		private float WaitTimeForEffectFinish = 0.8f;
		private enum StateId {
			None,
			Load,
			Init,
			Update,
			WaitForAlert,
			AlertToRelease,
			Release
		}
		private StateId		stateId;

		private RideHarvestInfo					rideHarvestInfo;
		private FieldContext fieldContext;
		private MasterDatas masterDatas;
		private UserData userDatas;
		private float remainedWaitTime;

		private UICanvas uiCanvas;

		private UIPopupWindow uiPopupOk;
		private UIFieldTrade uiTrade;

		public RideHarvestMain() {
		}

		public void Start(RideHarvestInfo inRideHarvestInfo, FieldContext inFieldContext, MasterDatas inMasterDatas, UserData inUserData) {
			uiCanvas = UICanvasManager.getInstance().getCanvas(UICanvasType.CommonMessage);

			rideHarvestInfo = inRideHarvestInfo;
			fieldContext = inFieldContext;
			masterDatas = inMasterDatas;
			userDatas = inUserData;

			TransitionState(StateId.Load);
		}

		public void Update() {
			// No handler runs during the delay, and Load and None have no case, so in Load the
			// scene only waits for a network callback.
			if (remainedWaitTime > 0) {
				remainedWaitTime -= Time.deltaTime;
			}
			else {
				switch (stateId)
				{
					case StateId.Init:			StateInit();			break;
					case StateId.Update:		StateUpdate();			break;
					case StateId.WaitForAlert:	StateWaitForAlert();	break;
					case StateId.AlertToRelease:StateAlertToRelease();	break;
					case StateId.Release:		StateRelease();			break;
				}
			}
		}

		public void Destroy() {
			Release();
		}

		public bool IsFinished() {
			return (stateId == StateId.None);
		}

		/// <summary>
		/// Only Load does work on entry; every other state acts on the following Update.
		/// </summary>
		private void TransitionState(StateId newState)
		{
			stateId = newState;
			switch (stateId)
			{
				case StateId.Load:			Load();				break;
			}
		}

		private void Load() {
			remainedWaitTime = WaitTimeForEffectFinish;

			// With no cost item, the request is sent without an id. Otherwise the bag must hold an
			// item with the cost item's master id, and that item's unique id is sent. If there is
			// none, no request is sent and the scene goes to the message 530 alert after the
			// delay.
			if (rideHarvestInfo.lostItem == null) {
				fieldContext.sendBuffer.SendCharacterRideGetHarvestReq();
				
				fieldContext.connectingIcon.Show();
			}
			else {
				UniqueItemData lostUniqueItem = userDatas.inventory.bag.GetItemDataByMstId(rideHarvestInfo.lostItem.itemId);
				if (lostUniqueItem != null) {
					fieldContext.sendBuffer.SendCharacterRideGetHarvestReq(lostUniqueItem.uniqueId);
					
					fieldContext.connectingIcon.Show();
				}
				else {
					TransitionState(StateId.WaitForAlert);
				}
			}
		}

		private void StateInit() {
			if (remainedWaitTime <= 0) {
				Init();
			}
		}

		private void Init() {
			CreateTrade();

			TradeData getTradeData = null;
			// A null getItems list leaves the gained side of the trade empty.
			if (rideHarvestInfo.getItems != null) {
				getTradeData = new TradeData();
				getTradeData.items = new UniqueItemData[rideHarvestInfo.getItems.Length];
				for (int i = 0; i < rideHarvestInfo.getItems.Length; i++) {
					UniqueItemData gotItem = new UniqueItemData();
					gotItem.FromPacket(rideHarvestInfo.getItems[i]);
					getTradeData.items[i] = gotItem;
				}
			}

			TradeData lostTradeData = null;
			if (rideHarvestInfo.lostItem != null) {
				lostTradeData = new TradeData();
				lostTradeData.items = new UniqueItemData[1];
				UniqueItemData lostItem = new UniqueItemData();
				lostItem.FromPacket(rideHarvestInfo.lostItem);
				lostTradeData.items[0] = lostItem;
			}

			// The window shows no cancel button, so closing it is the only way forward.
			uiTrade.SetEnableCancelButton(false);
			uiTrade.setTradeData(TradeType.CharacterRide, getTradeData, lostTradeData);
			uiTrade.setTitle(fieldContext.messageResource.rideMessage.GetMessage(527));

			TransitionState(StateId.Update);
		}

		private void StateUpdate() {
			UIFieldTrade.BUTTON_RESULT tradeResult = uiTrade.getResult();
			// Any result other than NONE closes the window and ends the scene.
			if (tradeResult == UIFieldTrade.BUTTON_RESULT.NONE) {
				return ;
			}

			uiTrade.setDestroyImmediately();
			uiTrade = null;

			TransitionState(StateId.Release);
		}

		private void StateWaitForAlert() {
			if (remainedWaitTime <= 0) {
				CreatePopupOk(string.Empty, fieldContext.messageResource.rideMessage.GetMessage(530));
				TransitionState(StateId.AlertToRelease);
			}
		}

		private void StateAlertToRelease() {//アラートを閉じるタイミングで、シーン終了
			int popupResult = uiPopupOk.getResult();
			// A result of -1 means the popup is still open.
			if (popupResult != -1) {
				uiPopupOk.setDestroyImmediately();
				uiPopupOk = null;

				TransitionState(StateId.Release);
			}
		}

		private void StateRelease() {
			Release();
			TransitionState(StateId.None);
		}

		/// <summary>
		/// Called from both StateRelease and Destroy. The null checks let a second call skip the
		/// windows, but the harvest info is cleared on every call.
		/// </summary>
		private void Release() {
			if (uiPopupOk != null) {
				uiPopupOk.setDestroyImmediately();
				uiPopupOk = null;
			}

			if (uiTrade != null) {
				uiTrade.setDestroyImmediately();
				uiTrade = null;
			}

			rideHarvestInfo.Clear();
		}

		/// <summary>
		/// An existing popup is reused by replacing its text and resuming it rather than creating
		/// another.
		/// </summary>
		private void CreatePopupOk( string title, string message ){
			if (uiPopupOk == null) {
				uiPopupOk = UIPopupWindow.createNewPopupWindowWithOK(uiCanvas, title, message, fieldContext.messageResource.commonMessage.GetMessage(101));
				uiPopupOk.setEnableAlertBack(true);
				UIGlobal.uiManager.instantiateAndAdd(uiPopupOk);
			}
			else {
				uiPopupOk.setTitle(title);
				uiPopupOk.setText(message);
				uiPopupOk.setDefaultPosition();
				uiPopupOk.resume();
			}
		}

		private void CreateTrade() {
			if (uiTrade == null) {
				uiTrade = new UIFieldTrade(uiCanvas, fieldContext.messageResource, masterDatas);
				uiTrade.setEnableAlertBack(true);
				UIGlobal.uiManager.instantiateAndAdd(uiTrade);
			}
			else {
				uiTrade.resume();
			}
		}

		/**
		 * バッグの更新通知の受信イベント
		 */
		public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet) {
			// The inventory update is what advances a successful harvest to the trade window.
			fieldContext.connectingIcon.Hide();

			TransitionState(StateId.Init);
		}

		// Handle character ride event
		public void OnRecvCharacterRideEvent(CharacterRideEvent packet)
		{
			CharacterRideOperationCode operationCode = packet.Operation;
			switch (operationCode)
			{
			case CharacterRideOperationCode.GetHarvestItem:		OnRecvCharacterRideGetHarvestItem(packet);		break;
			}
		}
		
		private void OnRecvCharacterRideGetHarvestItem(CharacterRideEvent packet)
		{
			int msgNo = -1;
			
			CharacterRideOperationResult result = packet.Result;
			switch (result)
			{
			// On Success the connecting icon stays shown and the state is unchanged, leaving the
			// inventory update event to continue the scene.
			case CharacterRideOperationResult.Success:	return ;
			case CharacterRideOperationResult.Failure:	msgNo = 528;				break;
			case CharacterRideOperationResult.HarvestTimeLimit:	msgNo = 529;	break;
			case CharacterRideOperationResult.NotFoundRideHarvestCostItem: msgNo = 530;	break;
			case CharacterRideOperationResult.BagIsFulll:	msgNo = 531;	break;
			}
			
			fieldContext.connectingIcon.Hide();
			
			// Results not listed keep msgNo at -1, and the scene releases without an alert.
			if (msgNo != -1) {
				CreatePopupOk(string.Empty, fieldContext.messageResource.rideMessage.GetMessage(msgNo));
				TransitionState(StateId.AlertToRelease);
			}
			else {
				TransitionState(StateId.Release);
			}
		}
	}
}
