/*
 * Runs a one-screen popup scene that lets the player choose between opening a configured stream
 * URL and a configured watch URL. Start stores its inputs and enters Load. Each Update then
 * advances the state: Load moves to Init, Init builds and opens the popup, and Update polls it
 * until a choice or the close button starts the close animation and moves to Release. Release
 * waits for the popup to become inactive before destroying it and returning to Null, which
 * IsFinished reports.
 */
namespace Briletro
{
    public class LiveStreamingMenuMain : IScene
    {
        /// <summary>
        /// Null is both the state before Start and the finished state, so IsFinished is already
        /// true before Start runs.
        /// </summary>
        private StateId _state = StateId.Null;
        private GameConfigData _gameConfigData;
        private LegacyUICreator _uiCreator;
        private bool _bootSystemMenu;
        private FieldContext _fieldContext;

        // 生放送メニュー
        private LegacyUIMirrativPopupWindow _confirm;

        public LiveStreamingMenuMain()
        {
            // Do nothing.
        }

        public void Start(bool bootSystemMenu, FieldContext fieldContext, GameConfigData gameConfigData, LegacyUICreator uiCreator)
        {
            _bootSystemMenu = bootSystemMenu;
            _fieldContext = fieldContext;
            _gameConfigData = gameConfigData;
            _uiCreator = uiCreator;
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
                case StateId.Load:
                    StateLoad();
                    break;
                case StateId.Init:
                    StateInit();
                    break;
                case StateId.Update:
                    StateUpdate();
                    break;
                case StateId.Release:
                    StateRelease();
                    break;
            }
        }

        public bool IsFinished()
        {
            return (_state == StateId.Null);
        }

        public bool IsBootSystemMenu()
        {
            return _bootSystemMenu;
        }

        private void SetState(StateId state)
        {
            _state = state;
            // Load is the only state with entry work; every other state does its work in the
            // per-frame handlers.
            switch (_state)
            {
                case StateId.Load:
                    Load();
                    break;
            }
        }

        private void Load()
        {
        }

        private void Init()
        {
            // Created on the second Update after Start, because the first Update only moves Load
            // to Init.
            _confirm = new LegacyUIMirrativPopupWindow(UICanvasManager.getInstance().getCanvas(26), _fieldContext.messageResource, _uiCreator);
            _confirm.StartOpenAnimation();

            SetState(StateId.Update);
        }

        /// <summary>
        /// The null check lets Destroy run after StateRelease has already released the popup, or
        /// before Init has created it.
        /// </summary>
        private void Release()
        {
            if (_confirm != null)
            {
                _confirm.Destroy();
                _confirm = null;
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
            // -1 means nothing was chosen yet; 1 opens the stream URL, 0 opens the watch URL, and
            // any other id only closes the popup.
            int id = _confirm.GetResult();
            if (id != -1)
            {
                SoundManager.PlaySE(1004);
                //アニメーション開始
                _confirm.StartCloseAnimation();
                // The state moves to Release before the URL opens; the popup keeps animating
                // closed while StateRelease waits for it.
                BackRootMenu();
                if (id == 1)
                {
                    Hardware.OpenUrl(_gameConfigData.GetMirrativStreamUrl());
                }
                else if (id == 0)
                {
                    Hardware.OpenUrl(_gameConfigData.GetMirrativWatchUrl());
                }
            }
            else if (_confirm.GetCloseButtonPushedFlag())
            {
                SoundManager.PlaySE(1001);
                //アニメーション開始
                _confirm.StartCloseAnimation();
                BackRootMenu();
            }
        }

        private void StateRelease()
        {
            // Polling IsActive each frame keeps the popup from being destroyed while its close
            // animation still plays.
            if (_confirm.IsActive())
            {
                return;
            }
            Release();
            SetState(StateId.Null);
        }

        private void BackRootMenu()
        {
            SetState(StateId.Release);
        }

        private enum StateId
        {
            Null,
            Load,
            Init,
            Update,
            Release,
        }
    }
}
