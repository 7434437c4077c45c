/*
 * Runs a field trade screen as a per-frame scene. After Start, Update steps through loading,
 * creating the UIFieldTrade window and polling its buttons. Choosing sell sends an inventory
 * request for a drop chest, harvest or treasure trade, then waits; progress resumes only when one
 * of the OnRecv handlers passes in the InventoryUpdateEvent. Success triggers a partner reaction,
 * while failure closes the action point and may show an OK alert. The exits from the window, the
 * alert and the inventory response all end in Release and the Null state. Destroy releases the
 * same UI objects if the scene is torn down early.
 */
using System;

namespace Briletro{
    public class TradeMenuMain : IScene {

        /// <summary>
        /// Null is both the value before Start and the finished state that IsFinished reports.
        /// </summary>
        private StateId         _state;

        private FieldMessageResource _message;
        private MapActionPointManager _actionPointManager;
        private FieldContext _fieldContext;
        private PartnerAction _partnerAction;

        private MasterDatas _masterDatas;

        private UIPopupWindow       _alert;
        private UIFieldTrade        _trade;

        private TradeEvent _tradeData;

        public TradeMenuMain() {

        }

        public void Start(TradeEvent tradeData,
                          MapActionPointManager actionPointManager,
                          FieldContext fieldContext,
                          PartnerAction partnerAction,
                          MasterDatas masterDatas
                          ) {
            _tradeData = tradeData;
            _message = fieldContext.messageResource;
            _actionPointManager = actionPointManager;
            _fieldContext = fieldContext;
            _partnerAction = partnerAction;
            _masterDatas = masterDatas;
            SetState(StateId.Load);
        }

        public void Destroy() {
            Release();
        }

        public void Update() {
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

            case StateId.WaitInventory:
                StateWaitInventory();
                break;

            case StateId.InventoryAlert:
                StateInventoryAlert();
                break;

            case StateId.Release:
                StateRelease();
                break;
            }
        }

        public bool IsFinished() {
            return (_state == StateId.Null);
        }

        /// <summary>
        /// Always reports the trade passed to Start, whatever the outcome.
        /// </summary>
        public void GetResult(out int tradeId, out TradeType tradeType ) {
            tradeId = _tradeData.tradeId;
            tradeType = _tradeData.tradeType;
        }

        /// <summary>
        /// All three handlers share InventoryDidFinish and do not check the current state, so they
        /// act on any event delivered to this scene.
        /// </summary>
        public void OnRecvInventoryUpdateEventForDropChest(InventoryUpdateEvent packet) {
            InventoryDidFinish(packet);
        }

        public void OnRecvInventoryUpdateEventForHarvest(InventoryUpdateEvent packet) {
            InventoryDidFinish(packet);
        }

        public void OnRecvInventoryUpdateEventForTreasure(InventoryUpdateEvent packet) {
            InventoryDidFinish(packet);
        }

        //
        // – State ––––––––
        //

        private void SetState(StateId state) {
            _state = state;

            // Only Load has an entry action, and it is empty; the other states do their work in
            // their per-frame State methods.
            switch (_state) {
            case StateId.Load:
                Load();
                break;
            }
        }

        private void Load() {

        }

        private void Init() {
            _trade = new UIFieldTrade(UICanvasManager.getInstance().getCanvas(19), _message, _masterDatas);
            UIGlobal.uiManager.instantiateAndAdd(_trade);
            _trade.setTradeData(_tradeData);
        }

        /// <summary>
        /// Each reference is nulled after it is destroyed, so a second call, for example through
        /// Destroy after StateRelease, does nothing.
        /// </summary>
        private void Release() {
            if (_alert != null) {
                _alert.setDestroyImmediately();
                _alert = null;
            }
            if (_trade != null) {
                _trade.setDestroyImmediately();
                _trade = null;
            }
        }

        private void StateLoad() {
            // Load and Init each take one Update call, so the trade window is created on the
            // second Update after Start.
            SetState(StateId.Init);
        }

        private void StateInit() {
            Init();
            SetState(StateId.Update);
        }

        private void StateUpdate() {
            UIFieldTrade.BUTTON_RESULT result = _trade.getResult();
            if (result != UIFieldTrade.BUTTON_RESULT.NONE) {
                // The trade window is destroyed as soon as any button is chosen, and it is nulled
                // so Release does not destroy it again.
                _trade.setDestroyImmediately();
                _trade = null;
                
                if (result == UIFieldTrade.BUTTON_RESULT.SELL) {
                    // 購入処理
                    Inventory();
                    // Returns without Release: the scene stays in WaitInventory until an inventory
                    // update event is delivered.
                    return;
                }
                else {
                    TradeCancel(_tradeData.tradeType, _tradeData.tradeId);
                }
                SetState(StateId.Release);
                return;
            }
        }

        /// <summary>
        /// Nothing is polled here; the state changes only through InventoryDidFinish.
        /// </summary>
        private void StateWaitInventory() {
        }

        private void StateInventoryAlert() {
            // Uses the same two-phase popup handling: any button result suspends the alert, and
            // once suspension finishes the scene releases.
            if (_alert.getSuspendFlag()) {
                if (_alert.getSuspendedFlagWithOutClosing()) {
                    SetState(StateId.Release);
                }
            } else {
                int r = _alert.getResult();
                if (r != -1) {
                    _alert.setSuspendImmediately();
                }
            }
        }

        private void StateRelease() {
            Release();
            SetState(StateId.Null);
        }

        private void Inventory() {
            // The state is set before sending, so if InventoryDidFinish runs during the send, the
            // state it chooses is not overwritten with WaitInventory.
            SetState(StateId.WaitInventory);
            switch(_tradeData.tradeType){
                case TradeType.DropChest :
                    _fieldContext.sendBuffer.SendDropChestInventory(_tradeData.tradeId);
                    break;
                case TradeType.Harvest :
                    _fieldContext.sendBuffer.SendHarvestInventory(_tradeData.tradeId);
                    break;
                case TradeType.Treasure:
                    _fieldContext.sendBuffer.SendTreasureInventory(_tradeData.tradeId);
                    break;
            }
        }

        private void InventoryDidFinish(InventoryUpdateEvent packet) {
            if(packet.responseCode == InventoryUpdateResponseCode.Success){
                switch(_tradeData.tradeType){
                    case TradeType.DropChest :
                        _partnerAction.Action(PartnerActionTrigger.GetItemSuccessChest);
                        break;
                    case TradeType.Harvest :
                        _partnerAction.Action(PartnerActionTrigger.GetItemHarvest);
                        // 収穫完了あり
                        _fieldContext.missionManager.CountProgress(MissionAchievementMissionCategory.HarvestCount, 1);
                        break;
                    case TradeType.Treasure:
                        _partnerAction.Action(PartnerActionTrigger.GetItemTreasure);
                        break;
                }
                SetState(StateId.Release);
            } else {
                // -1 marks a failure code with no message of its own; such failures release the
                // scene without an alert.
                int messageId = - 1;
                switch(packet.responseCode){
                    case InventoryUpdateResponseCode.BagIsFull :
                        messageId = 901;
                        break;
                    case InventoryUpdateResponseCode.NotEnoughMoney :
                        messageId = 902;
                        break;
                }
                // The cancel uses the packet's trade type and id rather than the stored trade
                // data.
                TradeCancel(packet.tradeType, packet.tradeId);
                if (messageId != -1) {
                    string m = _message.fieldMessage.GetMessage(messageId);
                    if (_alert == null) {
                        // The alert is created once with an OK label and afterwards reused by
                        // resuming it; its text is set after both branches, so a reused alert
                        // shows the new message.
                        _alert = UIPopupWindow.createNewPopupWindowWithOK(string.Empty, m, _message.commonMessage.GetMessage(101));
                        UIGlobal.uiManager.instantiateAndAdd(_alert);
                    } else {
                        _alert.resume();
                    }
                    _alert.setText(m);
                    _alert.setDefaultPosition();
                    SetState(StateId.InventoryAlert);
                } else {
                    SetState(StateId.Release);
                }
            }
        }

        // 交換できなかった時の処理
        void TradeCancel(TradeType tradeType,int tradeId){
            switch(tradeType){
                case TradeType.DropChest :
                    // Drop chests and treasures are looked up by trade id and set back to their
                    // close animation; an id with no match is ignored.
                    MapActionPoint dropChest = _actionPointManager.dropChests.GetById(tradeId);
                    if(dropChest != null){
                        dropChest.PlayAnimation("close");
                    }
                    break;
                case TradeType.Treasure :
                    MapActionPoint treasure = _actionPointManager.treasures.GetById(tradeId);
                    if(treasure != null){
                        treasure.PlayAnimation("close");
                    }
                    break;
                case TradeType.Harvest :
                    // 収穫可能状態（キラキラエフェクト）に戻す
                    // ことなく、非表示になるので何も処理しない。
                    break;
            }

        }


        //   列挙
        //
        private enum StateId {
            Null,
            Load,
            Init,
            Update,
            WaitInventory,
            InventoryAlert,
            Release,
        }
    }

}
