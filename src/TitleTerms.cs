/*
 * Runs the terms-of-service agreement dialog as a per-frame state machine. Start sets the
 * requested terms version and mode. Update then checks the stored agreed version and, when needed,
 * shows a popup whose buttons open the terms or the privacy policy in a web view, agree, or
 * disagree. Returning from either web page resumes the same popup. Callers read the outcome
 * through IsFinished and GetResult, and an agreement is saved in the config. Destroy removes the
 * popup, which otherwise stays alive between web view visits.
 */
using Briletro;

namespace Briletro {
    public class TitleTerms {

        private StateId _state;

        private Message _commonMessage;
        private SaveData _saveData;
        private GameConfigData _gameConfigData;
        private UIWebView _uiWebView;

        /// <summary>
        /// Created on the first entry to TermsConfirm and resumed on later entries; only Destroy
        /// tears it down.
        /// </summary>
        private UIPopupWindow _uiTermsAlert;

        /// <summary>
        /// Index of the pressed popup button, or -1 while none is chosen; it is reset on every
        /// entry to TermsConfirm.
        /// </summary>
        private int _popupResult;
        private int _requestTermsVersion;
        private MenuResult _menuResult;

        /// <summary>
        /// When true, any nonzero stored version counts as agreed; when false, the stored version
        /// must equal the requested one.
        /// </summary>
        private bool _onOffMode;

        public TitleTerms() {
        }

        public void Start(Message commonMessage, SaveData saveData, GameConfigData gameConfigData, UIWebView uiWebView, int requestTermsVersion, bool onOff) {
            _commonMessage = commonMessage;
            _saveData = saveData;
            _gameConfigData = gameConfigData;
            _uiWebView = uiWebView;
            _requestTermsVersion = requestTermsVersion;
            _onOffMode = onOff;
            // Agree is the default, so both the no-dialog path and the final result read Agree
            // unless the user disagrees.
            _menuResult = MenuResult.Agree;
            SetState(StateId.CheckTerms);
        }

        public void Destroy() {
            if (_uiTermsAlert != null) {
                _uiTermsAlert.setDestroyImmediately();
                _uiTermsAlert = null;
            }
        }

        public void Update() {
            switch (_state) {
            case StateId.CheckTerms:
                var configAgreeTermsVersion = _saveData.configData.GetAgreeTermsVersion();
                bool showTerms = false;
                // Worked cases: stored 0 always shows the dialog; stored 2 with requested 1 shows
                // it only when on/off mode is off; stored 1 with requested 1 never shows it.
                if (configAgreeTermsVersion == 0) {
                    showTerms = true;
                } else {
                    if (_onOffMode == false) {
                        if (configAgreeTermsVersion != _requestTermsVersion) {
                            showTerms = true;
                        }
                    }
                }
                if (showTerms) {
                    SetState(StateId.TermsConfirm);
                } else {
                    _menuResult = MenuResult.Agree;
                    SetState(StateId.Null);
                }
                break;

            case StateId.TermsConfirm:
                // The popup is handled in two phases. While it is not suspended, a click or the
                // back key records a button index and suspends it. Once suspension has finished
                // without closing, the recorded button's tag is dispatched.
                if (_uiTermsAlert.getSuspendFlag()) {
                    if (_uiTermsAlert.getSuspendedFlagWithOutClosing() && _popupResult != -1) {
                        int p = _uiTermsAlert.getButton(_popupResult).buttonTag;
                        // Tags are the TermsAlertCommand values passed to addCommand, which start
                        // at 1 and follow a different order from the display order, so the command
                        // comes from the tag rather than the button index.
                        TermsAlertCommand command = (TermsAlertCommand)p;
                        switch (command) {
                        case TermsAlertCommand.ShowTerms:
                            SetState(StateId.ShowTerms);
                            break;
                        case TermsAlertCommand.ShowPrivacyPolicy:
                            SetState(StateId.ShowPrivacyPolicy);
                            break;
                        case TermsAlertCommand.AgreeTerms:
                            // Storing the requested version makes the next CheckTerms skip the
                            // dialog; disagreeing stores nothing, so the dialog appears again next
                            // time.
                            _saveData.configData.SetAgreeTermsVersion(_requestTermsVersion);
                            GlobalData.SaveConfig();
                            _menuResult = MenuResult.Agree;
                            SetState(StateId.Null);
                            break;
                        case TermsAlertCommand.DisagreeTerms:
                            _menuResult = MenuResult.Disagree;
                            SetState(StateId.Null);
                            break;
                        }
                    }
                } else {
                    int result = _uiTermsAlert.getResult();
                    if (result != -1) {
                        _popupResult = result;
                        _uiTermsAlert.setSuspendImmediately();
                    }
                    else if (KeyConfig.ActionBackDown()) {
                        // Back counts as choosing the last command slot. With the four commands
                        // added in ShowTermsAlert, that is the disagree button, assuming
                        // getCommandMax counts the added commands.
                        _popupResult = _uiTermsAlert.getCommandMax() - 1;
                        SoundManager.PlaySE(1001);
                        _uiTermsAlert.setSuspendImmediately();
                    }
                }
                break;

            case StateId.ShowTerms:
                if (_uiWebView.getPushedCloseButton()){
                    // Hides the web view; TermsConfirm then resumes the suspended popup and clears
                    // the recorded choice.
                    _uiWebView.hideAndBlank();
                    SetState(StateId.TermsConfirm);
                }
                break;

            case StateId.ShowPrivacyPolicy:
                if (_uiWebView.getPushedCloseButton()){
                    _uiWebView.hideAndBlank();
                    SetState(StateId.TermsConfirm);
                }
                break;
            }
        }

        public bool IsFinished() {
            return _state == StateId.Null;
        }

        public MenuResult GetResult() {
            return _menuResult;
        }

        private void SetState(StateId state) {
            _state = state;

            // Entry actions run here, so every move into these states repeats them, including each
            // return from the web view.
            switch (_state) {
            case StateId.TermsConfirm:
                ShowTermsAlert();
                // Clearing the index after showing the popup keeps a choice from the previous
                // visit from being dispatched again.
                _popupResult = -1;
                break;
            case StateId.ShowTerms:
                LoadTerms();
                break;
            case StateId.ShowPrivacyPolicy:
                LoadPrivacyPolicy();
                break;
            }
        }

        private void ShowTermsAlert() {
            if (_uiTermsAlert == null) {
                _uiTermsAlert = UIPopupWindow.createNewPopupWindow(UICanvasManager.getInstance().getCanvas(26), UIPopupWindow.POPUPWINDOW_TYPE.TITLE_TERM);
                _uiTermsAlert.setEnableAlertBack(true);
                _uiTermsAlert.setColumnMax(1);
                _uiTermsAlert.setTitle(_commonMessage.GetMessage(1012));
                _uiTermsAlert.setText(_commonMessage.GetMessage(1013), _commonMessage.GetMessage(1020));
                _uiTermsAlert.addCommand(_commonMessage.GetMessage(1009), (int)TermsAlertCommand.ShowTerms);
                _uiTermsAlert.addCommand(_commonMessage.GetMessage(1007), (int)TermsAlertCommand.ShowPrivacyPolicy);
                _uiTermsAlert.addCommandWithSE(_commonMessage.GetMessage(1011), UIGlobal.BUTTON_YES_COLOR, (int)TermsAlertCommand.AgreeTerms, 1004);
                _uiTermsAlert.addCommandWithSE(_commonMessage.GetMessage(1010), UIGlobal.BUTTON_NO_COLOR, (int)TermsAlertCommand.DisagreeTerms, 1001);
                UIGlobal.uiManager.instantiateAndAdd(_uiTermsAlert);
            } else {
                _uiTermsAlert.resume();
            }
        }

        private void LoadTerms() {
            _uiWebView.setTitle(_commonMessage.GetMessage(1009));
            _uiWebView.setEnableCloseButton(true);
            _uiWebView.setEnableAlertBack(true);
            // Adds the is_webview=1 query parameter to the configured terms URL before loading it.
            _uiWebView.loadURL(_gameConfigData.GetTermsUrl() + "?is_webview=1");
            _uiWebView.resume();
        }

        private void LoadPrivacyPolicy() {
            _uiWebView.setTitle(_commonMessage.GetMessage(1007));
            _uiWebView.setEnableCloseButton(true);
            _uiWebView.setEnableAlertBack(true);
            _uiWebView.loadURL(_gameConfigData.GetPrivacyPolicyUrl() + "?is_webview=1");
            _uiWebView.resume();
        }

        private enum StateId {
            Null,
            CheckTerms,
            TermsConfirm,
            ShowTerms,
            ShowPrivacyPolicy,
        }

        private enum TermsAlertCommand {
            ShowTerms = 1,
            AgreeTerms,
            DisagreeTerms,
            ShowPrivacyPolicy,
        }

        public enum MenuResult {
            Agree,
            Disagree,
        }
    }
}
