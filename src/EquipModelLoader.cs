/*
 * Blocks the status menu while a character loader finishes queued runs, then initializes the
 * loaded character or model and unblocks it. CheckModelReady or UpdateHumanAvatarByCharacter
 * starts a wait: it records the loader's run count and the state to finish in. If that count is
 * above zero, it shows the connecting icon and disables UI control. Update is meant to be called
 * repeatedly: it pumps the loader and completes the wait when the count reaches zero.
 */
namespace Briletro
{
    public class EquipModelLoader
    {
        private StatusMenuContext _menuContext;

        private UIControllableObserver _uiObserver;

        private LegacyUICharacterLoadAndGesture _characterLoadAndGesture;

        private LegacyUICharacterState _characterState;

        /// <summary>
        /// Run count from the last check; above zero means a wait is pending, while zero makes
        /// Update only pump the loader.
        /// </summary>
        private int _prevLoadingCount;

        public EquipModelLoader(StatusMenuContext context, LegacyUICharacterLoadAndGesture characterLoadAndGesture, UIControllableObserver uiObserver)
        {
            _menuContext = context;
            _uiObserver = uiObserver;
            _characterLoadAndGesture = characterLoadAndGesture;
        }

        public void Destroy()
        {
            // Empty
        }

        public void Update()
        {
            _characterLoadAndGesture.characterLoader.Update();

            if (0 < _prevLoadingCount)
            {
                if (_characterLoadAndGesture.characterLoader.GetRunCount() == 0)
                {
                    switch (_characterState)
                    {
                        case LegacyUICharacterState.WaitLoadCharacterRequest:
                            _characterLoadAndGesture.InitCurrentCharacter();
                            break;
                        case LegacyUICharacterState.WaitLoadModelRequest:
                            _characterLoadAndGesture.InitCurrentModel();
                            break;
                        // Any other state needs no init, but the icon is still hidden and control
                        // restored below.
                        default:
                            break;
                    }

                    _menuContext.fieldContext.connectingIcon.Hide();
                    _uiObserver.setEnableControl(true);
                }

                _prevLoadingCount = _characterLoadAndGesture.characterLoader.GetRunCount();
            }
        }

        public void CheckModelReady(Character target)
        {
            _characterState = _characterLoadAndGesture.CheckModelReady(target, _menuContext.saveData);
            _prevLoadingCount = _characterLoadAndGesture.characterLoader.GetRunCount();
            // With nothing queued, the menu is never blocked, and Update will not run completion
            // for this request.
            if (0 < _prevLoadingCount)
            {
                _menuContext.fieldContext.connectingIcon.Show();
                _uiObserver.setEnableControl(false);
            }
        }

        public void UpdateHumanAvatarByCharacter(Character character, bool updateModel, SaveData saveData, UserData userData)
        {
            _menuContext.updateAvatar.UpdateHumanAvatarByCharacter(character, updateModel, saveData, userData);
            // Set after the avatar update so that completion calls InitCurrentModel.
            _characterState = LegacyUICharacterState.WaitLoadModelRequest;
            _prevLoadingCount = _characterLoadAndGesture.characterLoader.GetRunCount();
            if (0 < _prevLoadingCount)
            {
                _menuContext.fieldContext.connectingIcon.Show();
                _uiObserver.setEnableControl(false);
            }
        }

        public void SetHeadAvatarVisibleType(bool visibleFlag)
        {
            // Only the button's label text changes here, picked by visibleFlag.
            if (visibleFlag)
            {
                _menuContext.visibleHeadButton.SetText(_menuContext.message.statusMenuMessage.GetMessage(203));
            }
            else
            {
                _menuContext.visibleHeadButton.SetText(_menuContext.message.statusMenuMessage.GetMessage(202));
            }
        }
    }
}
