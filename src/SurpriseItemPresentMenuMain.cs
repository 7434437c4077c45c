/*
 * Shows the surprise present at the head of a shared list, driven by an Update call each frame.
 * The flow is: an alert naming the giver and item, then a trade window showing the reward, then a
 * request to the server on confirm. OnRecvInventoryUpdateEventForSurpriseItemPresent ends the
 * wait; it drops the head entry and either closes or first shows a bag-full alert. IsFinished
 * turns true once Release has run and the state is back to Null.
 */
using System;

namespace Briletro
{
  public class SurpriseItemPresentMenuMain : IScene
  {
    /// <summary>
    /// Null is both the state before Start and the finished state, so IsFinished is already true on
    /// a fresh instance.
    /// </summary>
    private enum StateId
    {
      Null,
      Load,
      Init,
      Update,
      TradeConfirm,
      WaitGetSurpriseItemPresent,
      AlertToRelease,
      Release,
    }

    private StateId _state;
    private FieldMessageResource _message;
    private MasterDatas _masterDatas;
    private FieldContext _fieldContext;

    private SurpriseItemPresentList _surpriseItemPresentList;
    private UIPopupWindow _alert;
    private UIFieldTrade _trade;

    public SurpriseItemPresentMenuMain()
    {
    }

    /// <summary>
    /// Start must come before Update; the list is shared with the caller, and its head entry is the
    /// one shown and later removed.
    /// </summary>
    public void Start(SurpriseItemPresentList surpriseItemPresentList, FieldContext fieldContext, MasterDatas masterDatas)
    {
      _surpriseItemPresentList = surpriseItemPresentList;
      _fieldContext = fieldContext;
      _message = fieldContext.messageResource;
      _masterDatas = masterDatas;
      SetState(StateId.Load);
    }

    public void Destroy()
    {
      Release();
    }

    public void Update()
    {
      switch (_state)
      {
      case StateId.Load: StateLoad(); break;
      case StateId.Init: StateInit(); break;
      case StateId.Update: StateUpdate(); break;
      case StateId.TradeConfirm: StateTradeConfirm(); break;
      case StateId.WaitGetSurpriseItemPresent: StateWaitGetSurpriseItemPresent(); break;
      case StateId.AlertToRelease: StateAlertToRelease(); break;
      case StateId.Release: StateRelease(); break;
      }
    }

    public bool IsFinished()
    {
      return _state == StateId.Null;
    }

    /// <summary>
    /// The head entry is removed and the connecting icon hidden whatever the result. Only BagIsFull
    /// maps to an alert message; success and every other code go straight to Release.
    /// </summary>
    public void OnRecvInventoryUpdateEventForSurpriseItemPresent(InventoryUpdateEvent packet)
    {
      _fieldContext.connectingIcon.Hide();
      _surpriseItemPresentList.Remove(_surpriseItemPresentList.GetTop());

      if (packet.responseCode == InventoryUpdateResponseCode.Success)
      {
        BackRootMenu();
        return;
      }

      // エラー発生
      int responseCodeMessageID = -1;
      switch (packet.responseCode)
      {
      case InventoryUpdateResponseCode.BagIsFull:
        responseCodeMessageID = 901;
        break;
      }

      if (responseCodeMessageID != -1)
      {
        ShowAlert(_message.fieldMessage.GetMessage(6403), _message.fieldMessage.GetMessage(responseCodeMessageID));
        SetState(StateId.AlertToRelease);
        return;
      }

      BackRootMenu();
    }

    /// <summary>
    /// Only Load has an entry action, and it is empty; every other state does its work in the
    /// per-frame handler.
    /// </summary>
    private void SetState(StateId state)
    {
      _state = state;
      switch (_state)
      {
      case StateId.Load: Load(); break;
      }
    }

    private void Load()
    {
    }

    private void Init()
    {
      SurpriseItemPresentInfoEvent info = _surpriseItemPresentList.GetTop();
      ItemData itemData = _masterDatas.masterItemData.GetById(info.UseItemMstId);
      // A failed master lookup leaves the item name empty instead of stopping the flow.
      var itemName = itemData != null ? itemData.name : string.Empty;

      string message;
      // Treasure-hunt rewards use their own message; ItemEffectByField and any unknown reason
      // share the default one.
      switch (info.Reason)
      {
      case SurpriseItemPresentReason.TreasureHuntRewardByField:
        message = TextUtil.Replace(_message.fieldMessage.GetMessage(6404), info.UserCharacterName, itemName);
      break;
      case SurpriseItemPresentReason.ItemEffectByField:
      default:
        message = TextUtil.Replace(_message.fieldMessage.GetMessage(6401), info.UserCharacterName, itemName);
        break;
      }

      ShowAlert(_message.fieldMessage.GetMessage(6400), message);

      SetState(StateId.Update);
    }

    private void Release()
    {
      if (_trade != null)
      {
        _trade.setDestroyImmediately();
        _trade = null;
      }
      if (_alert != null)
      {
        _alert.setDestroyImmediately();
        _alert = null;
      }
    }

    private void StateLoad()
    {
      SetState(StateId.Init);
    }

    private void StateInit()
    {
      Init();
    }

    private void StateUpdate()
    {
      int result = _alert.getResult();
      // -1 means no button has been pressed yet, so the state waits; any other result moves on.
      if (result == -1)
      {
        return;
      }

      _alert.setSuspendImmediately();

      SurpriseItemPresentInfoEvent info = _surpriseItemPresentList.GetTop();
      TradeData rewardTrade = new TradeData();
      // A packet reward parameter supplies the full trade; without one, a single item is built
      // from ItemMstId and Stack.
      if (info.rewardParameter != null)
      {
        rewardTrade.FromPacket(info.rewardParameter);
      }
      else
      {
        rewardTrade.items = new UniqueItemData[1];
        UniqueItemData uniqueItem = new UniqueItemData();
        uniqueItem.itemId = info.ItemMstId;
        uniqueItem.stack = info.Stack;
        rewardTrade.items[0] = uniqueItem;
      }

      ShowTradeWindow();
      // The other side of the trade is empty and cancel is disabled, so confirming is the only way
      // forward.
      _trade.setTradeData(TradeType.None, rewardTrade, new TradeData());
      _trade.setTitle(_message.fieldMessage.GetMessage(6402));
      _trade.SetEnableCancelButton(false);

      SetState(StateId.TradeConfirm);
    }

    private void StateTradeConfirm()
    {
      UIFieldTrade.BUTTON_RESULT result = _trade.getResult();
      if (result == UIFieldTrade.BUTTON_RESULT.NONE)
      {
        return;
      }

      _trade.setSuspendImmediately();

      SendGetSurpriseItemPresent();
      SetState(StateId.WaitGetSurpriseItemPresent);
    }

    /// <summary>
    /// Stays here until the server response handler changes the state.
    /// </summary>
    private void StateWaitGetSurpriseItemPresent()
    {
    }

    private void StateAlertToRelease()
    {
      int result = _alert.getResult();
      if (result == -1)
      {
        return;
      }

      _alert.setSuspendImmediately();
      BackRootMenu();
    }

    /// <summary>
    /// Frees both windows and then returns to Null, which makes IsFinished true.
    /// </summary>
    private void StateRelease()
    {
      Release();
      SetState(StateId.Null);
    }

    private void SendGetSurpriseItemPresent()
    {
      _fieldContext.sendBuffer.SendGetSurpriseItemPresent();
      _fieldContext.connectingIcon.Show();
    }

    private void BackRootMenu()
    {
      SetState(StateId.Release);
    }

    /// <summary>
    /// Creates the alert on first use and resumes it later, resetting the title, text and position
    /// each time.
    /// </summary>
    private void ShowAlert(string title, string msg)
    {
      if (_alert == null)
      {
        _alert = UIPopupWindow.createNewPopupWindowWithOK(title, msg, _message.commonMessage.GetMessage(101));
        _alert.setEnableAlertBack(true);
        UIGlobal.uiManager.instantiateAndAdd(_alert);
      }
      else
      {
        _alert.resume();
      }
      _alert.setTitle(title);
      _alert.setText(msg);
      _alert.setDefaultPosition();
    }

    private void ShowTradeWindow()
    {
      if (_trade == null)
      {
        _trade = new UIFieldTrade(UICanvasManager.getInstance().getCanvas((int)UICanvasManager.CanvasType.FIELD_POPUP_HIGH), _message, _masterDatas);
        _trade.setEnableAlertBack(true);
        UIGlobal.uiManager.instantiateAndAdd(_trade);
      }
      else
      {
        _trade.resume();
      }
    }
  }
}
