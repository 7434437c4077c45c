/*
 * Runs the final treasure-hunt reward exchange as a state machine that mixes Update polling with
 * server event callbacks. Load plays the chest open effect and then either shows a no-item popup
 * or asks the server for the trade terms of the player's treasure map item. The terms arrive
 * through OnRecvTreasureHuntEvent, which opens a trade dialog, and StateTradeConfirm polls that
 * dialog and requests the exchange once the player accepts. An error at either step opens an OK
 * popup that StateAlertToRelease polls. Cancels, dismissed popups and the inventory update event
 * lead to StateRelease, which closes the chest if it is still held, destroys the dialogs and
 * returns to None for IsFinished.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 「宝探し」の最後の発見報酬と交換する処理
	/// </summary>
	public class TreasureHuntRewardMain : IScene
	{
		/// <summary>ステートID</summary>
		private enum StateId
		{
			None,				//未選択状態
			Load,				//リソースのロード
			TradeConfirm,		//交換する確認ダイアログ表示中
			TradeConnection,	//通信待ち
			AlertToRelease,		//メッセージ表示後に解放
			Release,			//削除
		}

		private StateId stateId = StateId.None;

		private UICanvas uiCanvas = null;
		//参照情報
		private FieldContext       fieldContext;
		private FieldMessageResource messageResource;
		private MasterDatas        masterDatas;
		private UserData           userData;

		//アイテム情報
		private MapActionPoint treasureObject = null;
		private UniqueItemData       treasureMapItem = null;

		private UIFieldTrade  uiTrade = null;
		private UIPopupWindow uiPopupOk = null;


		/// <summary>コンストラクタ</summary>
		public TreasureHuntRewardMain()
		{
		}

		/// <summary>イベントの開始</summary>
		public void Start(MapActionPoint inTreasureObject, FieldContext inFieldContext, FieldMessageResource inMessageResource, MasterDatas inMasterDatas, UserData inUserData)
		{
			this.uiCanvas = UICanvasManager.getInstance().getCanvas(14);

			this.fieldContext    = inFieldContext;
			this.messageResource = inMessageResource;
			this.masterDatas     = inMasterDatas;
			this.userData        = inUserData;

			//---
			this.treasureObject = inTreasureObject;

			this.TransitionState(TreasureHuntRewardMain.StateId.Load);
		}

		public void Update()
		{
			// Load and TradeConnection have no case here, because they wait for server events
			// delivered through the OnRecv methods rather than for input.
			switch (this.stateId)
			{
				case TreasureHuntRewardMain.StateId.TradeConfirm:
					StateTradeConfirm();
					break;
				case TreasureHuntRewardMain.StateId.AlertToRelease:
					StateAlertToRelease();
					break;
				case TreasureHuntRewardMain.StateId.Release:
					StateRelease();
					break;
			}
		}

		public void Destroy()
		{
			// 終了していない場合は、強制解放
			this.Release();
		}

		public bool IsFinished()
		{
			return (this.stateId == TreasureHuntRewardMain.StateId.None);
		}

		/// <summary>ステートを切り替え</summary>
		private void TransitionState(TreasureHuntRewardMain.StateId newState)
		{
			this.stateId = newState;
	
			switch (this.stateId)
			{
				case StateId.Load:
					Load();
					break;
				default:
					break;
			}
		}

		/// <summary>リソースの読み込み</summary>
		private void Load()
		{
			// The action point may be missing or already destroyed, so the open animation and its
			// sound play only while it is still valid.
			if (!MapActionPoint.IsNullOrDestroy(this.treasureObject))
			{
				SoundManager.PlaySE(2105);
				this.treasureObject.PlayAnimation("open");
			}
			
			// With no map item there is nothing to exchange, so the server is never asked, and the
			// popup uses the same message id as the ItemNotFound result.
			UniqueItemData treasureHuntMapItem = this.fieldContext.treasureHuntInfo.FindTreasureHuntMapItem(this.userData);
			if(treasureHuntMapItem == null)
			{
				// アイテムが無い
				this.CreatePopupOk
				(	this.messageResource.treasureHuntMessage.GetMessage(1001),
					this.messageResource.treasureHuntMessage.GetMessage(1105)
				);
				
				this.TransitionState(TreasureHuntRewardMain.StateId.AlertToRelease);
				return;
			}

			this.treasureMapItem = treasureHuntMapItem;
			
			// 交換相手情報の取得
			this.fieldContext.sendBuffer.SendTreasureHuntGetTradeParam(treasureHuntMapItem.uniqueId);
			// The state stays Load, with the connecting icon shown, until
			// OnRecvTreasureHuntGetTradeParam hides the icon.
			this.fieldContext.connectingIcon.Show();
		}
		
		private void StateTradeConfirm()
		{
			// NONE means no button has been pressed yet, so the dialog is polled again on the next
			// frame.
			UIFieldTrade.BUTTON_RESULT result = this.uiTrade.getResult();
			
			if(result == UIFieldTrade.BUTTON_RESULT.NONE)
			{
				return;
			}
			
			//---
			this.uiTrade.setDestroyImmediately();
			this.uiTrade = null;
			
			//---
			if(result == UIFieldTrade.BUTTON_RESULT.NO)
			{
				this.TransitionState(TreasureHuntRewardMain.StateId.Release);
				return;
			}
			
			// 宝探し交換
			this.fieldContext.sendBuffer.SendTreasureHuntGetTreasure(this.treasureMapItem.uniqueId);
			this.fieldContext.connectingIcon.Show();

			this.TransitionState(TreasureHuntRewardMain.StateId.TradeConnection);
		}

		private void StateAlertToRelease()
		{
			int result = this.uiPopupOk.getResult();
			
			// -1 means the OK button has not been pressed yet; any other value closes the popup.
			if(result == -1)
			{
				return;
			}
			
			//---
			this.uiPopupOk.setDestroyImmediately();
			this.uiPopupOk = null;
			
			this.TransitionState(TreasureHuntRewardMain.StateId.Release);
		}

		private void StateRelease()
		{
			this.Release();

			this.TransitionState(TreasureHuntRewardMain.StateId.None);
		}

		/// <summary>終了処理</summary>
		private void Release()
		{
			// アクションポイントが残っていたらアニメーションを閉じる
			if (!MapActionPoint.IsNullOrDestroy(this.treasureObject))
			{
				this.treasureObject.PlayAnimation("close");
				this.treasureObject = null;
			}
			
			if (this.uiTrade != null)
			{
				this.uiTrade.setDestroyImmediately();
				this.uiTrade = null;
			}

			//---
			if (this.uiPopupOk != null)
			{
				this.uiPopupOk.setDestroyImmediately();
				this.uiPopupOk = null;
			}
		}

		private void CreateTrade(TradeType tradeType, string title, TradeData tradeGet, TradeData tradeLose)
		{
			// An existing dialog is reused through resume; otherwise one is built and registered
			// with the UI manager. The title and trade data are set in both cases.
			if(this.uiTrade == null)
			{
				this.uiTrade = new UIFieldTrade(this.uiCanvas, this.messageResource, this.masterDatas);
				this.uiTrade.setEnableAlertBack(true);
				UIGlobal.uiManager.instantiateAndAdd(this.uiTrade);
			}
			else
			{
				this.uiTrade.resume();
			}

			this.uiTrade.setTitle(title);
			this.uiTrade.setTradeData(tradeType, tradeGet, tradeLose);
		}

		private void CreatePopupOk(string title, string message)
		{
			// On reuse, the existing popup is retitled, refilled, moved back to its default
			// position and resumed, so no second window is created.
			if(this.uiPopupOk == null)
			{
				this.uiPopupOk = UIPopupWindow.createNewPopupWindowWithOK(this.uiCanvas, title, message, this.messageResource.commonMessage.GetMessage(101));
				this.uiPopupOk.setEnableAlertBack(true);
				UIGlobal.uiManager.instantiateAndAdd(this.uiPopupOk);
			}
			else
			{
				this.uiPopupOk.setTitle(title);
				this.uiPopupOk.setText(message);
				this.uiPopupOk.setDefaultPosition();
				this.uiPopupOk.resume();
			}
		}
		
		//================================================
		// イベント
		//================================================
		public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet)
		{
			// Hides the icon that a successful exchange leaves shown and ends the scene, whatever
			// the current state is.
			this.fieldContext.connectingIcon.Hide();
			this.TransitionState(TreasureHuntRewardMain.StateId.Release);
		}
		
		public void OnRecvTreasureHuntEvent(TreasureHuntEvent packet)
		{
			switch(packet.Operation)
			{
			case TreasureHuntOperationCode.GetTreasureTradeParam:
				this.OnRecvTreasureHuntGetTradeParam(packet);
				break;
			case TreasureHuntOperationCode.GetTreasure:
				this.OnRecvTreasureHuntGetTreasure(packet);
				break;
			}
		}
		
		private void OnRecvTreasureHuntGetTradeParam(TreasureHuntEvent packet)
		{
			this.fieldContext.connectingIcon.Hide();
			
			int messageId = -1;
			
			// Success builds the reward (get) and cost (lose) TradeData from the packet and opens
			// the trade dialog. Known errors map to popup messages, and any other result skips the
			// popup and releases at once.
			switch(packet.Result)
			{
			case TreasureHuntOperationResult.Success:
				{
					TradeData get = new TradeData();
					get.FromPacket(packet.RewardTradeParam);
					TradeData lose = new TradeData();
					lose.FromPacket(packet.CostTradeParam);
					this.CreateTrade(TradeType.Treasurehunt, this.messageResource.treasureHuntMessage.GetMessage(1001), get, lose);
					this.TransitionState(TreasureHuntRewardMain.StateId.TradeConfirm);
					return;
				}
			case TreasureHuntOperationResult.Failure:
				messageId = 1103;
				break;
			case TreasureHuntOperationResult.BagIsFull:
				messageId = 1104;
				break;
			case TreasureHuntOperationResult.ItemNotFound:
				messageId = 1105;
				break;
			}
			
			if(messageId != -1)
			{
				this.CreatePopupOk(this.messageResource.treasureHuntMessage.GetMessage(1001), this.messageResource.treasureHuntMessage.GetMessage(messageId));
				this.TransitionState(TreasureHuntRewardMain.StateId.AlertToRelease);
			}
			else
			{
				this.TransitionState(TreasureHuntRewardMain.StateId.Release);
			}
		}
		
		private void OnRecvTreasureHuntGetTreasure(TreasureHuntEvent packet)
		{
			int messageId = -1;
			
			switch(packet.Result)
			{
			// On success the chest's activation trigger and its treasure-hunt action point entry
			// are removed by objectId, and the treasure-hunt info is cleared. The icon and the
			// state are left for OnRecvInventoryUpdateEvent.
			case TreasureHuntOperationResult.Success:
				// アクションポイントが有効ならトリガ・マネジャを外している
				if (!MapActionPoint.IsNullOrDestroy(this.treasureObject))
				{
					this.fieldContext.triggerManager.RemoveByIdWithType(this.treasureObject.objectId, MapTriggerType.Activation);
					this.fieldContext.actionPointManager.treasureHunts.RemoveById(this.treasureObject.objectId);
					this.treasureObject = null;
				}
				this.fieldContext.treasureHuntInfo.Clear();
				return;
			case TreasureHuntOperationResult.Failure:
				messageId = 1103;
				break;
			case TreasureHuntOperationResult.BagIsFull:
				messageId = 1104;
				break;
			case TreasureHuntOperationResult.ItemNotFound:
				messageId = 1105;
				break;
			}
			this.fieldContext.connectingIcon.Hide();
			
			if(messageId != -1)
			{
				this.CreatePopupOk(this.messageResource.treasureHuntMessage.GetMessage(1001), this.messageResource.treasureHuntMessage.GetMessage(messageId));
				this.TransitionState(TreasureHuntRewardMain.StateId.AlertToRelease);
			}
			else
			{
				this.TransitionState(TreasureHuntRewardMain.StateId.Release);
			}
		}
	}
}
