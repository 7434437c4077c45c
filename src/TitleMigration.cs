/*
 * Drives a title-screen account migration one step per Update call: it first runs TitleTerms to
 * get terms agreement, then logs in through Authenticate and opens the Garnorex account menu.
 * Start hands in the collaborators and must come before Update; before Start the state defaults to
 * Null, so IsFinished already reports true. The flow ends in the Null state when the user
 * disagrees, when login fails, or when the account menu closes.
 */
using UnityEngine;

namespace Briletro {
    public class TitleMigration {
        /// <summary>
        /// Null marks both not-started and finished, and it is the only thing IsFinished checks.
        /// </summary>
        private StateId _state;

        private TitleTerms         _terms;
        private Authenticate       _authenticate;
        private LegacyUIConnectingIcon _connectingIcon;
        private Message            _commonMessage;
        private SaveData           _saveData;
        private GameConfigData     _gameConfigData;
        private UIWebView          _uiWebView;

        public TitleMigration() {
        }

        public void Start(TitleTerms terms, Authenticate authenticate, LegacyUIConnectingIcon connectingIcon,
                          Message commonMessage, SaveData saveData, GameConfigData gameConfigData, UIWebView uiWebView) {
            _terms          = terms;
            _authenticate   = authenticate;
            _connectingIcon = connectingIcon;
            _commonMessage  = commonMessage;
            _saveData       = saveData;
            _gameConfigData = gameConfigData;
            _uiWebView      = uiWebView;
            SetState(StateId.StartTermsAuthMigration);
        }

        public void Update() {
            switch (_state) {
            case StateId.StartTermsAuthMigration:
                // Requests terms version 1 in on/off mode, so TitleTerms shows its dialog only
                // when the stored agreed version is 0; any nonzero stored version counts as
                // agreed.
                _terms.Start(_commonMessage, _saveData, _gameConfigData, _uiWebView, 1 ,true);
                SetState(StateId.WaitTermsAuthMigration);
                break;

            case StateId.WaitTermsAuthMigration:
                _terms.Update();
                // Disagreeing ends the whole migration at once, and no result is exposed, so
                // callers cannot tell it apart from a completed account menu.
                if (_terms.IsFinished() == true) {
                    TitleTerms.MenuResult result = _terms.GetResult();
                    if (result == TitleTerms.MenuResult.Agree) {
                        SetState(StateId.StartAuthMigration);
                    } else if (result == TitleTerms.MenuResult.Disagree) {
                        SetState(StateId.Null);
                    }
                }
                break;

            case StateId.StartAuthMigration:
                // Initialize runs only when Authenticate is not already ready, so an instance
                // prepared elsewhere is reused before Login.
                if (_authenticate.IsReady() == false) {
                    _authenticate.Initialize(_gameConfigData, _saveData.language);
                }
                _authenticate.Login();
                _connectingIcon.Show();
                SetState(StateId.WaitAuthMigrationLogin);
                break;

            case StateId.WaitAuthMigrationLogin:
                if (_authenticate.IsLoginDone()) {
                    var result = _authenticate.GetAuthResultCode();
                    // The connecting icon shown at login stays up while the code is
                    // IntentAccessPermission, because that code keeps the state waiting; success
                    // and every other code hide it.
                    if (result == GarnorexAuthResultCode.Success) {
                        _connectingIcon.Hide();
                        _authenticate.ShowGarnorexAccountMenu();
                        SetState(StateId.WaitAuthMigrationMenu);
                    } else if (result == GarnorexAuthResultCode.IntentAccessPermission) {
                        // Nothing to do: Wait
                    } else {
                        _connectingIcon.Hide();
                        SetState(StateId.Null);
                    }
                }
                break;

            case StateId.WaitAuthMigrationMenu:
                if (_authenticate.IsCloseGarnorexAccountMenu()) {
                    SetState(StateId.Null);
                }
                break;
            }
        }

        public bool IsFinished() {
            return (_state == StateId.Null);
        }

        private void SetState(StateId state) {
            _state = state;
        }

        private enum StateId {
            Null,
            StartTermsAuthMigration,
            WaitTermsAuthMigration,
            StartAuthMigration,
            WaitAuthMigrationLogin,
            WaitAuthMigrationMenu,
        }
    }
}
