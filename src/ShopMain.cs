/*
 * Runs a shop screen as a state machine that the caller advances by calling Update every frame.
 * Start enters Load, the next Update moves to Init, and Init waits for the side panel animation,
 * builds the side menu and item list, then enters Update. Tapping a list item sends a trade
 * request and waits. The reply handler either shows a failure alert or opens a trade dialog, and
 * accepting it sends an inventory request whose reply shows the result. doneRewardList is shared
 * by these steps: failed trade rewards are added to it and passed to every list refresh. Leaving
 * through the title button or back key releases the UI and sets Null, which IsFinished reports.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Briletro
{
	public class ShopMain: UIControllableObserverListner, IScene
	{
		
		int _shopId = 0;
		UIControllableObserver _uiObserver = null;
		/// <summary>
		/// Defaults to Null (0), so IsFinished is true until Start is called.
		/// </summary>
		StateId _state;
		UICanvas _uiCanvas;
		FieldMessageResource _message;
		FieldContext _fieldContext;
		LegacyUISideMenu _uiSideMenu;
		UIFieldTrade _uiTradeMenu;
		UIPopupWindow _uiPopup;
		LegacyUIItemList _uiItemList;
		/// <summary>
		/// Reward ids passed to each UpdateShop call; they are added when a trade reply is not OK.
		/// </summary>
		List<int> doneRewardList;
		/// <summary>
		/// Index into the item list's shopDataList for the next entry StateCheckDoneReward
		/// examines.
		/// </summary>
		int doneCheckCount = 0;
		FieldMain _field = null;
		UIAlert _uiAlert;
		/// <summary>
		/// Reward id of the latest trade request; the reply handlers use it because the replies do
		/// not carry it here.
		/// </summary>
		int selectedReward = 0;
		/// <summary>
		/// Set while a CheckDoneReward trade request awaits its reply; the trade reply handler
		/// clears it.
		/// </summary>
		bool waitRewardCheck = false;
		UIFieldTrade _trade;
		
		public void Start (FieldContext fieldContext, FieldResource fieldResource, SaveData saveData, FieldMain field, int shopId)
		{
			_shopId = shopId;
			_uiCanvas = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.VERY_FRONT_MENU);
			_message = fieldContext.messageResource;
			_fieldContext = fieldContext;
			_field = field;
			// Only records references here; the UI is built later in Init, once Update has
			// advanced the states.
			SetState(StateId.Load);
		}
		public void Destroy ()
		{
			Release();
		}
		public void Update ()
		{
			// Each case runs that state's step once per frame; Null does nothing, so a finished
			// shop stays idle.
			switch (_state) {
			case StateId.Load:
				StateLoad();
				break;
			case StateId.Init:
				StateInit();
				break;				
			case StateId.Update:
				StateUpdate();
				break;
			case StateId.CheckDoneReward:
				StateCheckDoneReward();
				break;
			case StateId.Release:
				StateRelease();
				break;											
			case StateId.WaitQuestRewardTrade:
				StateWaitQuestRewardTrade();
				break;
			case StateId.WaitQuestRewardInventory:
				StateWaitQuestRewardInventory();
				break;			
			default:
				break;
			}
		}
		
		void LocateObjects()
		{
			// The side menu is pinned to the left edge. y is negated so that subtracting 540 moves
			// the menu down from the top.
			float x = _uiCanvas.getCoords().getLeftX ();
			float y = -_uiCanvas.getCoords().getTopY();
			
			_uiSideMenu.SetPosition(x + _uiSideMenu.GetSize ().x / 2 , y - 540);
			
			UICanvas shopCanvas = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD_QUEST_SELECT);
			float listbottom = shopCanvas.getCoords().getBottomY();
			// The list's left edge is 144 pixels right of the canvas edge. It is centered by
			// adding half its size, and it sits 2 pixels below the bottom of the
			// FIELD_QUEST_SELECT canvas.
			float listleft = x + 160 - 16;
			
			if(_uiItemList != null) {
				_uiItemList.SetPosition(listleft + _uiItemList.GetSize().x * 0.5f, listbottom + _uiItemList.GetSize().y * 0.5f - 2);
			}
			
		}

		void CreateRootMenu()
		{
			_uiSideMenu.ClearMenu ();
			_uiSideMenu.ReCreateMenu ();
			LocateObjects ();
			
		}
		
		public void TotalizedEnableStatedChanged (bool enable)
		{
		}
		
		/// <summary>
		/// _uiSideMenu is used without a null check in LocateObjects, so layout is skipped in
		/// states where the UI does not exist yet (Load, Init) or has been destroyed (Release).
		/// </summary>
		public void CalledChangedScreenSize ()
		{
			switch (_state) {
				case StateId.Load:
				case StateId.Init:
				case StateId.Release:
				// ポップアップがロードしてからになら問題なそうなので
					break;
				default:
					LocateObjects ();
					break;			
			}
		}
		
		public bool IsFinished ()
		{
			return (_state == StateId.Null);
		}
		
		/// <summary>
		/// Entering Update re-enables observer input, so _uiObserver must exist before this state
		/// is first set; Init creates it first for that reason.
		/// </summary>
		void SetState (StateId state)
		{
			_state = state;
			
			switch (_state) {
			case StateId.Load:
				Load ();
				break;
			case StateId.Update:
				_uiObserver.setEnableControl(true);
				break;
			default:
				break;
			}			
		}
		
		void Load ()
		{
		}
		
		//UI作成などを行う
		void Init ()
		{
			// Reset on every Init, so rewards marked as done in an earlier visit are not kept.
			doneRewardList = new List<int>();
			doneRewardList.Clear();
			doneCheckCount = 0;
			// Registered with the UI manager so that this object receives the observer's input and
			// screen-size callbacks.
			_uiObserver = new UIControllableObserver (_uiCanvas, this);
			UIGlobal.uiManager.instantiateAndAdd (_uiObserver);			
			
			//システムメニュー作成
			_uiSideMenu = new LegacyUISideMenu (UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.SYSTEM_MENU), new LegacyUICreator() );
			_uiSideMenu.SetTitleButton (_message.fieldMessage.GetMessage(1013), LegacyUIMenuButtonType.Normal);

			_uiSideMenu.pointerUpCallBack = OnPointerUpMenu;
			
			_uiSideMenu.StartOpenAnimation ();
			CreateRootMenu ();
			UICanvas shopCanvas = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD_QUEST_SELECT);
			_uiItemList = new LegacyUIItemList(shopCanvas, _message, GlobalData.masterDatas, GlobalData.saveData, GlobalData.userData.inventory, _field.mapManager, new LegacyUICreator());
			
			// The filter and sort buttons are hidden, but the saved sort type and filter list
			// still apply to the list.
			_uiItemList.SetFilterButtonActive(false);
			_uiItemList.SetSortButtonActive(false);
			
			_uiItemList.SetSortType(GlobalData.saveData.itemSortType);
			_uiItemList.SetFilterList(GlobalData.saveData.itemFilterList);
			//ここにリストを作る
			_uiItemList.UpdateShop (_shopId, doneRewardList);
			
			_uiItemList.pointerUpIndexCallBack = this.onPointerUp;
			
			// The side panel opened here is closed again in StateRelease.
			_fieldContext.uiField.uiSidePanel.Open();
			
			LocateObjects ();				
			
			SetState (StateId.Update);
		}

		public void onPointerUp(int rewardId)
		{
			// Taps are ignored while an alert is open or while the shop is in any state other than
			// Update, so only one request is in flight.
			if(isBusy())
			{
				return;
			}

			selectedReward = rewardId;
			// The request goes out first; the reply reaches OnRecvTradeEventForQuestReward while
			// the state waits.
			_fieldContext.sendBuffer.SendQuestRewardTrade (selectedReward);
			SetState (StateId.WaitQuestRewardTrade);
			SoundManager.PlaySE(1004);

		}

		
		/// <summary>
		/// Each element is null-checked and then cleared, so running this twice (StateRelease and
		/// then Destroy) is harmless.
		/// </summary>
		void Release ()
		{
			if( _uiAlert != null )
			{
				_uiAlert.Release();
				_uiAlert = null;
			}
			
			if( _uiObserver != null )
			{
				_uiObserver.setDestroyImmediately();
				_uiObserver = null;
			}
			if(_uiSideMenu != null) {
				_uiSideMenu.Destroy();
				_uiSideMenu = null;
			}
			
			if(_uiTradeMenu != null) {
				_uiTradeMenu.setDestroyImmediately();
				_uiTradeMenu = null;
			}
			if(_uiPopup != null) {
				_uiPopup.setDestroyImmediately();
				_uiPopup = null;
			}
			
			if(_uiItemList != null){
				_uiItemList.Destroy();
				_uiItemList = null;
			}
			if(_trade != null){
				_trade.setDestroyImmediately();
				_trade = null;
			}
			
		}
		
		void StateLoad ()
		{
			SetState (StateId.Init);
		}
		
		void StateInit ()
		{
			// Init is delayed, one frame at a time, until the side panel animation finishes.
			if (_fieldContext.uiField.uiSidePanel.IsAnimationSystemMenu())
				return;
			
			Init ();
		}
		
		bool isBusy ()
		{
			// An alert that is shown and not suspended blocks input, whatever the state.
			if( _uiAlert != null && _uiAlert.getSuspendedFlag() == false )
				return true;
			if (_state == StateId.Update)
			{
				return false;
			}
			else 
			{
				return true;
			}
		}
		
		void StateUpdate ()
		{
			_uiSideMenu.UpdateAnimation ();
			
			// While an alert is up, only its OK button is polled; the exit check and the list
			// update are skipped for that frame.
			if( _uiAlert != null && _uiAlert.getSuspendedFlag() == false )
			{
				if( _uiAlert.TryOK() )
				{
				}
				return;
			}
			// The title button or back key starts Release, but the list still updates for the rest
			// of this frame.
			if (_uiSideMenu.GetTitleButtonPushedFlag () || KeyConfig.ActionBackDown())
			{
				SetState(StateId.Release);
				SoundManager.PlaySE(1001);
			}
			
			_uiItemList.Update();
		}

		/// <summary>
		/// Checks the shop rewards one at a time: entries already in doneRewardList are skipped,
		/// and for the first other entry a trade request is sent, after which the frame returns
		/// until the reply clears waitRewardCheck.
		/// </summary>
		void StateCheckDoneReward ()
		{
			if(waitRewardCheck)
			{
				return;
			}
			if(doneCheckCount >= _uiItemList.shopDataList.Count)
			{
				SetState (StateId.Update);
			}else{
				while(doneCheckCount < _uiItemList.shopDataList.Count)
				{
					if(doneRewardList.Contains(_uiItemList.shopDataList[doneCheckCount].quest_reward))
					{
						doneCheckCount++;
					}else{
						_fieldContext.sendBuffer.SendQuestRewardTrade (_uiItemList.shopDataList[doneCheckCount].quest_reward);
						selectedReward = _uiItemList.shopDataList[doneCheckCount].quest_reward;
						waitRewardCheck = true;
						doneCheckCount++;
						return;
					}
				}
			}
			// Reached once every entry has been passed, either because the count was already
			// reached or because all remaining entries were already done; the list is then rebuilt
			// with the updated doneRewardList.
			_uiItemList.UpdateShop (_shopId, doneRewardList);
			SetState (StateId.Update);
		}
			
		void StateWaitQuestRewardTrade ()
		{
			// _trade exists only after a successful trade reply, so until then this state just
			// waits.
			if(_trade != null)
			{
				if(_trade.getResult() == UIFieldTrade.BUTTON_RESULT.YES)
				{
					_trade.setSuspendImmediately();
					// The state changes before the inventory request goes out, so the reply finds
					// the shop in the inventory wait state.
					SetState (StateId.WaitQuestRewardInventory);
					
					//インベントリ取りにいこう
					_fieldContext.sendBuffer.SendQuestRewardInventory (selectedReward);
				}
				else if(_trade.getResult() == UIFieldTrade.BUTTON_RESULT.NO)
				{
					_trade.setSuspendImmediately();
					SetState (StateId.Update);
				}
			}
		}
		
		void StateWaitQuestRewardInventory ()
		{
			// Returns to Update once the trade dialog reports YES; the inventory reply handler
			// also sets Update.
			if(_trade.getResult () == UIFieldTrade.BUTTON_RESULT.YES)
			{
				_trade.setSuspendImmediately();
				SetState (StateId.Update);
			}
		}
		
		public void OnRecvTradeEventForQuestReward(TradeEvent tradeData)
		{
			// During the done-reward check, a reply that is not OK marks the reward as done, with
			// no alert, and lets the check move on.
			if(_state == StateId.CheckDoneReward)
			{
				if(tradeData.responseCode != TradeEventResponseCode.OK)
				{
					doneRewardList.Add(selectedReward);
				}
				waitRewardCheck = false;
				return;
			}
			if(tradeData.responseCode != TradeEventResponseCode.OK)
			{
				if(_uiAlert == null)
				{
					_uiAlert = new UIAlert(_message.commonMessage);
				}
				_uiAlert.AlertOK(_message.fieldMessage.GetMessage (1401));
				// The reward is added only once, and the list is refreshed only when the reward
				// was new.
				if(!doneRewardList.Contains(selectedReward))
				{
					doneRewardList.Add(selectedReward);
					_uiItemList.UpdateShop (_shopId, doneRewardList);
				}
				SetState (StateId.Update);
				return;
			}
			// The trade dialog is created on the first successful reply and reused later through
			// setTradeData and resume.
			if(_trade == null)
			{
				_trade = new UIFieldTrade(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD_SELECT_LIST), _message, GlobalData.masterDatas);
				UIGlobal.uiManager.instantiateAndAdd(_trade);
				
			}
			_trade.setTradeData(tradeData);
			_trade.setTitle( _message.fieldMessage.GetMessage(1400));
			_trade.resume();
		}
		
		
		public void OnRecvInventoryUpdateEventForQuestReward(InventoryUpdateEvent inventoryData)
		{
			// Created lazily and kept, so later alerts reuse the same UIAlert.
			if(_uiAlert == null)
			{
				_uiAlert = new UIAlert(_message.commonMessage);
			}
			
			if(inventoryData.responseCode != InventoryUpdateResponseCode.Success)
			{
				string alertMessage;
				switch(inventoryData.responseCode)
				{
				// A full bag gets its own shop message; every other failure code shares one field
				// message.
				case InventoryUpdateResponseCode.BagIsFull:
					alertMessage = _message.shopMessage.GetMessage (32);
					break;
				default:
					alertMessage = _message.fieldMessage.GetMessage (1403);
					break;
				}
				
				_uiAlert.AlertOK(alertMessage);
			
				SetState (StateId.Update);
				return;
			}
			
			// On success the list is rebuilt before the success alert is shown.
			_uiItemList.UpdateShop (_shopId, doneRewardList);

			_uiAlert.AlertOK(_message.fieldMessage.GetMessage (1402));
			SetState (StateId.Update);
		}
		
			
		void StateRelease ()
		{
			Release ();
			
			_fieldContext.uiField.uiSidePanel.Close();
			
			// Null makes IsFinished true and turns every later Update into a no-op.
			SetState (StateId.Null);
		}
		
		void OnPointerUpMenu (int tag)
		{
		}
		
		enum StateId
		{
			/// <summary>
			/// First member, so it is the default value of _state.
			/// </summary>
			Null,
			Load,
			Init,
			Update,
			CheckDoneReward,
			Release,
			WaitQuestRewardTrade,
			WaitQuestRewardInventory,
		}
	
	}
}
