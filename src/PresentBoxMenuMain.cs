using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// プレゼントボックス画面 (PresentBoxMenuMode, from the system menu): asks the server for the
	/// presents kept for the player (ReferenceDeliveryBox, answered by the delivery box event) and
	/// lists them (LegacyUIPresentBoxList); a present's button takes it (TakeDeliveryBox), 一括受取
	/// takes them all (TakeAllDeliveryBox); the server answers with the inventory update, and the
	/// list is asked for again. The back key leaves.
	/// </summary>
	public class PresentBoxMenuMain : IScene
	{
		public enum StateId
		{
			Null,
			WaitList,
			Update,
			WaitTake,
			Alert,
		}

		//! 受け取った時の文言 (present box message table).
		public const int MessageTaken = 1301;
		public const int MessageBagIsFull = 1302;
		public const int MessageTakeFailed = 1303;
		public const int CanvasId = 14;

		private StateId _state;
		private FieldContext _fieldContext;
		private FieldMessageResource _message;
		private LegacyUIPresentBoxList _list;
		private UIAlert _alert;

		public void Start(FieldContext fieldContext)
		{
			_fieldContext = fieldContext;
			_message = fieldContext.messageResource;
			_list = new LegacyUIPresentBoxList(UICanvasManager.getInstance().getCanvas(CanvasId), _message);
			_list.pointerUpCallBack = OnPointerUpTake;
			_list.pointerUpTakeAllCallBack = OnPointerUpTakeAll;
			_list.pointerUpSortButtonCallBack = OnPointerUpSort;
			_list.SetActive(true);
			RequestList();
		}

		public StateId GetStateId()
		{
			return _state;
		}

		private void RequestList()
		{
			_fieldContext.sendBuffer.SendReferenceDeliveryBox();
			_state = StateId.WaitList;
		}

		public void Update()
		{
			switch (_state)
			{
			case StateId.Update:
				if (KeyConfig.ActionBackDown())
				{
					SoundManager.PlaySE(1001);
					_state = StateId.Null;
					return;
				}
				_list.Update();
				break;
			case StateId.Alert:
				if (_alert.TryOK() || _alert.getSuspendedFlag())
				{
					RequestList();
				}
				break;
			}
		}

		public bool IsFinished()
		{
			return _state == StateId.Null;
		}

		public void Destroy()
		{
			if (_alert != null)
			{
				_alert.Release();
				_alert = null;
			}
			if (_list != null)
			{
				_list.Destroy();
				_list = null;
			}
		}

		private void OnPointerUpTake(UIPresentBoxListData itemData)
		{
			if (_state != StateId.Update)
			{
				return;
			}
			SoundManager.PlaySE(1004);
			_fieldContext.sendBuffer.SendTakeDeliveryBox(itemData.boxId);
			_state = StateId.WaitTake;
		}

		private void OnPointerUpTakeAll()
		{
			if (_state != StateId.Update)
			{
				return;
			}
			SoundManager.PlaySE(1004);
			_fieldContext.sendBuffer.SendTakeAllDeliveryBox();
			_state = StateId.WaitTake;
		}

		private void OnPointerUpSort()
		{
			_list.Sort(_list.GetSortType() == PresentBoxSortType.IdAsc ? PresentBoxSortType.IdDesc : PresentBoxSortType.IdAsc);
			_list.CreateList();
		}

		public void OnRecvDeliveryBoxEvent(DeliveryBoxEvent packet)
		{
			ShowList(packet.BonusItems);
		}

		public void OnRecvReferenceDeliveryBoxEvent(ReferenceDeliveryBoxEvent packet)
		{
			ShowList(packet.BonusItems);
		}

		private void ShowList(LoginBonusParameter[] items)
		{
			_list.UpdateList(items != null ? new List<LoginBonusParameter>(items) : null);
			if (_state == StateId.WaitList)
			{
				_state = StateId.Update;
			}
		}

		//! 受け取りの答え: the alert says how it went, then the list is asked for again.
		public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet)
		{
			if (_state != StateId.WaitTake)
			{
				return;
			}
			if (_alert == null)
			{
				_alert = new UIAlert(_message.commonMessage);
			}
			switch (packet.responseCode)
			{
			case InventoryUpdateResponseCode.Success:
				_alert.AlertOK(_message.presentBoxMenuMessage.GetMessage(MessageTaken));
				break;
			case InventoryUpdateResponseCode.BagIsFull:
				_alert.AlertOK(_message.presentBoxMenuMessage.GetMessage(MessageBagIsFull));
				break;
			default:
				_alert.AlertOK(_message.presentBoxMenuMessage.GetMessage(MessageTakeFailed));
				break;
			}
			_state = StateId.Alert;
		}
	}
}
