/*
 * Drives the receive mode of the job weapon menu as a small state machine ticked by Update. Begin
 * wires the weapon list's pointer-up and animation-end callbacks into this object and End removes
 * them, so Begin must run before the list reports input. A Button press on an item opens a yes/no
 * popup (Confirm). Answering yes sends a receive request and waits (WaitConnection) until
 * OnRecvJobWeaponEvent delivers the reply, which shows an OK popup (Result) and then returns to
 * browsing (Update). A Help press shows a web view (Help) until its close button is pushed, and
 * control stays disabled while requests, popups or the web view are pending.
 */
namespace Briletro
{
    public class JobWeaponStateReceive : IJobWeaponMenuState
    {
        /// <summary>
        /// None is the value before Begin and after End; Update's switch has no case for it, so
        /// only the information panel is ticked.
        /// </summary>
        private StateId _state = StateId.None;
        private JobWeaponMenuContext _context;
        private UIJobWeaponMenu _uiMenu;
        private UIControllableObserver _uiObserver;

        public JobWeaponStateReceive(JobWeaponMenuContext context, UIJobWeaponMenu uiMenu, UIControllableObserver uiObserver)
        {
            _context = context;
            _uiMenu = uiMenu;
            _uiObserver = uiObserver;
        }

        public void Begin()
        {
            //ランタイムにイベントを登録
            _uiMenu.jobWeaponList.pointerUpCallBack = OnPointerUpJobWeaponList;
            _uiMenu.jobWeaponList.animationEndCallBack = OnAnimationEndJobWeaponList;

            // Receive is the list type whose filter in UIJobWeaponDataList keeps only entries the
            // player does not own.
            _uiMenu.jobWeaponList.SetListType(LegacyUIJobWeaponItemList.ListType.Receive);
            _uiMenu.jobWeaponList.SelectItemFirst();

            // UIを動かす
            if (!_uiMenu.jobWeaponList.IsOpen())
            {
                _uiMenu.jobWeaponList.StartOpenAnimation();
                // Input stays disabled until the open animation ends and
                // OnAnimationEndJobWeaponList re-enables it; when the list is already open no
                // animation runs and control is left as it is.
                _uiObserver.setEnableControl(false);
            }

            //情報の表示設定
            _uiMenu.jobWeaponInfomation.SetActiveAbilityList(false);
            _uiMenu.jobWeaponInfomation.SetActiveMaterialList(false);
            _uiMenu.jobWeaponInfomation.SetActiveItemInfoRarity(false);
            _uiMenu.jobWeaponInfomation.SetActiveItemInfoEquipSlot(false);
            _uiMenu.jobWeaponInfomation.SetActiveItemInfoLimitBreak(false);

            // 最初
            SetState(StateId.Update);
        }

        public void End()
        {
            //ランタイムにイベントを破棄
            _uiMenu.jobWeaponList.pointerUpCallBack = null;
            // After this, list input no longer opens this state's popups or sends requests.
            _uiMenu.jobWeaponList.animationEndCallBack = null;

            SetState(StateId.None);
        }

        public void Update()
        {
            // 必ず
            _uiMenu.jobWeaponInfomation.Update();

            // None matches no case, so in that state only the information panel update above runs.
            switch (_state)
            {
                case StateId.Update:
                    StateUpdate();
                    break;
                case StateId.Help:
                    StateHelp();
                    break;
                case StateId.Confirm:
                    StateConfirm();
                    break;
                case StateId.WaitConnection:
                    StateWaitConnection();
                    break;
                case StateId.Result:
                    StateResult();
                    break;
            }
        }

        private void SetState(StateId state)
        {
            _state = state;
        }

        private void StateUpdate()
        {
            _uiMenu.jobWeaponList.Update();

        }

        private void StateHelp()
        {
            //バックボタン押下で戻る
            if (_uiMenu.webView.getPushedCloseButton())
            {
                _uiMenu.webView.hideAndBlank();
                // Network error checking was switched off when the web view opened in
                // OnPointerUpJobWeaponList; it is restored here before control is handed back.
                _context.fieldContext.networkErrorCheckDisabled = false;
                _uiObserver.setEnableControl(true);
                SetState(StateId.Update);
            }
        }

        private void StateConfirm()
        {
            _uiMenu.popupNoYes.Update();
            // -1 means no button has been pressed yet, so the state stays Confirm and polls again
            // next frame.
            int result = _uiMenu.popupNoYes.getResult();
            if (result != -1)
            {
                _uiMenu.popupNoYes.setSuspendImmediately();

                // 1 is the yes answer; any other result returns to browsing without sending
                // anything.
                if (result == 1)
                {
                    _context.fieldContext.connectingIcon.Show();
                    // The id comes from the information panel, which OnPointerUpJobWeaponList
                    // filled with the tapped entry just before the popup opened.
                    int itemMstId = _uiMenu.jobWeaponInfomation.GetItemData().masterData.id;
                    SendJobWeaponReceive(itemMstId);
                    // Control stays disabled until StateResult dismisses the OK popup that
                    // RecvReceive opens for the reply.
                    _uiObserver.setEnableControl(false);
                    SetState(StateId.WaitConnection);
                }
                else
                {
                    SetState(StateId.Update);
                }
            }
        }

        /// <summary>
        /// Nothing is polled here; the state is left when the server reply reaches RecvReceive,
        /// which switches to Result.
        /// </summary>
        private void StateWaitConnection()
        {

        }

        private void StateResult()
        {
            //OKボタンのみ
            _uiMenu.popupOK.Update();
            int result = _uiMenu.popupOK.getResult();
            if (result != -1)
            {
                // Any button dismisses the popup; the object is kept by UIJobWeaponMenu and
                // resumed by the next CreateOKPopup.
                _uiMenu.popupOK.setSuspendImmediately();
                _uiObserver.setEnableControl(true);
                SetState(StateId.Update);
            }
        }

        public void OnPointerUpJobWeaponList(UIJobWeaponItemData data, LegacyUIJobWeaponItem.PushedButtonType pusshedButtonType)
        {
            // The information panel follows every pointer-up, whichever part of the item was
            // pressed; a null entry closes it.
            _uiMenu.OnPointerUpJobWeaponListForInfomation(data);

            if (pusshedButtonType == LegacyUIJobWeaponItem.PushedButtonType.Button)
            {
                //ポップアップ表示
                _uiMenu.CreateNoYesPopup("TODO:確認", "以下の装備を取得しますか？\n\nジョブ名専用武器種\n武器名");
                SetState(StateId.Confirm);
            }
            else if (pusshedButtonType == LegacyUIJobWeaponItem.PushedButtonType.Help)
            {
                //WebView表示
                string url = _context.gameConfigData.GetItemHelpURL(data.masterData.id, _context.saveData.GetLanguageName());
                _uiMenu.CreateWebView(url);
                // Network error checks are paused while the help page is shown and resumed in
                // StateHelp when it closes.
                _context.fieldContext.networkErrorCheckDisabled = true;
                _uiObserver.setEnableControl(false);
                SetState(StateId.Help);
            }
        }

        private void OnAnimationEndJobWeaponList()
        {
            // Pairs with setEnableControl(false) in Begin, so input returns once the list has
            // finished animating.
            _uiObserver.setEnableControl(true);
        }

        public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet)
        {

        }

        public void OnRecvJobWeaponEvent(JobWeaponEvent packet)
        {
            // Only Receive replies are handled; other job weapon operations fall to the empty
            // default.
            switch (packet.Operation)
            {
                case JobWeaponOperationCode.Receive:
                    RecvReceive(packet);
                    break;
                default:
                    break;
            }
        }

        private void RecvReceive(JobWeaponEvent packet)
        {
            // The connecting icon shown in StateConfirm is hidden for both success and failure.
            _context.fieldContext.connectingIcon.Hide();

            //エラー判定
            if ((int)packet.Result != 0)
            {
                //ポップアップ表示
                _uiMenu.CreateOKPopup("TODO:結果", "通信失敗");
                // On failure the data and list are left unchanged, and the OK popup leads back to
                // browsing through StateResult.
                SetState(StateId.Result);
                return;
            }

            // ポップアップ
            _uiMenu.CreateOKPopup("TODO:", "受け取りました\n\nジョブ名専用武器種\n武器名");

            // The job id is read from the item still shown in the information panel;
            // UpdateforReceive marks that job's entry as owned, and FilterListTypeReceive skips
            // owned entries.
            _context.jobWeaponDataList.UpdateforReceive(_uiMenu.jobWeaponInfomation.GetItemData().jobId);
            _uiMenu.jobWeaponList.UpdateList();
            // Moves the selection back to the first item after the entries have been refreshed.
            _uiMenu.jobWeaponList.SelectItemFirst();
            SetState(StateId.Result);
        }

        private void SendJobWeaponReceive(int itemMstId)
        {
            // Only the master id is sent; the reply arrives later through OnRecvJobWeaponEvent.
            _context.fieldContext.sendBuffer.SendJobWeaponReceive(itemMstId);
        }

        private enum StateId
        {
            None,
            Update,
            Help,
            Confirm,
            WaitConnection,
            Result,
        }
    }
}
