/*
 * Runs the status tab of the status menu as a small state machine that Update polls every frame.
 * Start opens the profile window and enters the Update state, where StateUpdate polls the profile
 * window buttons, the filter popup and the job list. The edit mood button opens a text input popup
 * and switches to Profile. There the entered text is trimmed, checked, stored in saveData.profile
 * and sent, and the state then waits until one of the two receive handlers clears the wait flag.
 * One filter popup serves both the passive skill filter and the job filter, and the job list being
 * active decides which of them gets the result.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Briletro
{
    public class StatusMenuStateStatus : IStatusMenuState
    {
        /// <summary>
        /// Applied only when the mood input popup is first created; a reused popup keeps the length
        /// it was given then.
        /// </summary>
        private const int EditMaxLength = 20;

        private UICanvas _uiCanvas;
        private LegacyUICreator _uiCreator;
        private UIControllableObserver _uiObserver;
        private StatusMenuMain _menuMain;
        private StatusMenuContext _menuContext;
        private StatusMenuUI _menuUi;
        
        /// <summary>
        /// Update switches on this value; Null, set by End, makes every frame do nothing.
        /// </summary>
        private StateId _stateId;
        /// <summary>
        /// The text preloaded into the input field; a submission equal to it is treated like a
        /// cancel.
        /// </summary>
        private string _defaultProfile;
        /// <summary>
        /// True from sending a mood change until OnRecvMyMoodEvent or
        /// OnRecvFriendRefusalEventForMood runs; while it is true, StateProfile ignores the popup.
        /// </summary>
        private bool _waitProfileResponse;

        private enum StateId
        {
            Null,
            Update,
            Profile,
            WaitJobListRequest,
            WaitProfileRequest,
            WaitBondList,
        }


        public StatusMenuStateStatus(UICanvas uiCanvas, LegacyUICreator uiCreator, UIControllableObserver uiObserver, StatusMenuMain menuMain, StatusMenuContext menuContext, StatusMenuUI menuUi)
        {
            _uiCanvas = uiCanvas;
            _uiCreator = uiCreator;
            _uiObserver = uiObserver;
            _menuContext = menuContext;
            _menuMain = menuMain;
            _menuUi = menuUi;
        }


        public void Start()
        {
            _stateId = StateId.Update;

            OpenProfileWindow();

            // During the avatar tutorial the profile window opens but takes no input.
            if (this._menuContext.tutorialContext != null) {
                this._menuUi.uiProfileWindow.SetEnableControl(false);
            }
        }

        public void End()
        {
            _stateId = StateId.Null;

            CloseProfileWindow();
            CloseJobListMenu();
        }

        /// <summary>
        /// Refreshes the profile and, only if it is open, the job list for the new current
        /// character before asking the menu to transition.
        /// </summary>
        public void ChangeCharacter()
        {
            if (_menuUi.uiProfileWindow != null)
            {
                _menuUi.uiProfileWindow.SetProfile();
            }

            if (_menuUi.uiJobListMenu != null && _menuUi.uiJobListMenu.IsActive())
            {
                _menuUi.uiJobListMenu.UpdateItemList(_menuContext.currentCharacter, _menuContext.currentCharacterStatus);
            }

            _menuMain.TransitionUpdate();
        }

        public bool IsControllable()
        {
            return true;
        }

        public void Update()
        {
            switch (_stateId)
            {
                case StateId.Update:
                    StateUpdate();

                    break;
                case StateId.Profile:
                    StateProfile();

                    break;
                // None of these wait states is assigned in this class, so they fall through with
                // the default and do nothing.
                case StateId.WaitJobListRequest:
                case StateId.WaitProfileRequest:
                case StateId.WaitBondList:
                default:

                    break;
            }
        }

        public void StateUpdate()
        {
            // Because of the else, the edit mood button wins when both buttons report a press in
            // the same frame.
            if (_menuUi.uiProfileWindow.GetPushedEditMoodButton())
            {
                SoundManager.PlaySE(1004);
                TransitionProfile();
            }
            else
            if (_menuUi.uiProfileWindow.GetPushedJobButon())
            {
                SoundManager.PlaySE(1004);
                OpenJobListMenu();
            }

            if (_menuUi.uiStatusFilterPopup != null && _menuUi.uiStatusFilterPopup.IsActive())
            {
                LegacyUIPopupWindow.PushedButtonType pushedButtonType = _menuUi.uiStatusFilterPopup.GetPushedButtonType();

                // Any pushed button closes the popup and gives control back; only Decision applies
                // the filter, and every other button rolls the selection back.
                if (pushedButtonType != LegacyUIPopupWindow.PushedButtonType.None)
                {
                    if (pushedButtonType == LegacyUIPopupWindow.PushedButtonType.Decision)
                    {
                        SortFilterTypeData[] filterData = _menuUi.uiStatusFilterPopup.GetFilterData();

                        // An active job list means the popup was opened for job filtering, so the
                        // result goes there; otherwise it belongs to the profile window's passive
                        // filter.
                        if (_menuUi.uiJobListMenu != null && _menuUi.uiJobListMenu.IsActive())
                        {
                            _menuUi.uiJobListMenu.SetFilterList(filterData);
                            _menuUi.uiJobListMenu.UpdateItemList(_menuContext.currentCharacter, _menuContext.currentCharacterStatus);
                        }
                        else
                        {
                            _menuUi.uiProfileWindow.SetFilterList(filterData);
                            _menuUi.uiProfileWindow.SetProfile();
                        }
                    }
                    else
                    {
                        _menuUi.uiStatusFilterPopup.RestoreSelectedIndex();
                    }

                    _menuUi.uiStatusFilterPopup.Close();
                    _uiObserver.setEnableControl(true);
                    
                }

                // The popup still gets its Update in the frame it is closed.
                _menuUi.uiStatusFilterPopup.Update();
            }

            if (_menuUi.uiProfileWindow != null)
            {
                _menuUi.uiProfileWindow.Update();
            }
            
            if (_menuUi.uiJobListMenu != null && _menuUi.uiJobListMenu.IsActive())
            {
                _menuUi.uiJobListMenu.Update();

                if (_menuUi.uiJobListMenu.GetPushedFlagCloseButton())
                {
                    _menuUi.uiJobListMenu.Close();
                }
            }
        }

        private void StateProfile()
        {
            if (_waitProfileResponse == true)
            {
                return;
            }

            if (_waitProfileResponse == false)
            {
                // -1 means no answer yet, 1 means submit and 0 means cancel; any other value
                // leaves the popup waiting.
                int index = _menuUi.uiMoodMessageWindow.getInputTextResult();

                if (index != -1)
                {
                    if (index == 1)
                    {
                        string tempProfile = _menuUi.uiMoodMessageWindow.getUIInputText().getInputedText();

                        // 末尾のスペースなどを削除
                        tempProfile = CharCode.TrimEnd(tempProfile);

                        // For example, with "Hello" as the default, an entry of "Hello  " trims to
                        // "Hello" and closes without sending; the same happens whenever
                        // CheckNgWord returns false.
                        if (tempProfile == _defaultProfile || NgWord.CheckNgWord(tempProfile) == false)
                        {
                            _menuUi.uiMoodMessageWindow.setSuspendImmediately();
                            _stateId = StateId.Update;
                        }
                        else
                        {
                            // The profile is saved and shown locally before the server answers,
                            // and the popup stays open until a receive handler closes it.
                            _menuContext.saveData.profile = tempProfile;
                            _menuUi.uiProfileWindow.SetProfile();
                            _waitProfileResponse = true;
                            _menuContext.fieldContext.sendBuffer.SendMoodChange(tempProfile);
                        }
                    }
                    else if (index == 0)
                    {
                        _menuUi.uiMoodMessageWindow.setSuspendImmediately();
                        _stateId = StateId.Update;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the input popup once and reuses it later, but resets the title, description and
        /// text on every call before entering Profile.
        /// </summary>
        private void TransitionProfile()
        {
            string message = _menuContext.message.statusMenuMessage.GetMessage(53);
            string description = _menuContext.message.statusMenuMessage.GetMessage(54);

            if (_menuUi.uiMoodMessageWindow == null)
            {
                _menuUi.uiMoodMessageWindow = UIPopupWindow.createNewPopupWindowWithForInputText(
                    message, description, _menuContext.message.commonMessage.GetMessage(105), _menuContext.message.commonMessage.GetMessage(104));

                UIGlobal.uiManager.instantiateAndAdd(_menuUi.uiMoodMessageWindow);
                _menuUi.uiMoodMessageWindow.getUIInputText().setEditLength(EditMaxLength);
            }

            _menuUi.uiMoodMessageWindow.setTitle(message);
            _menuUi.uiMoodMessageWindow.setText(description);

            _defaultProfile = _menuContext.saveData.profile;

            // With no saved profile, message 51 becomes the default, so submitting it unchanged
            // sends nothing.
            if (string.IsNullOrEmpty(_defaultProfile) == true)
            {
                _defaultProfile = _menuContext.message.statusMenuMessage.GetMessage(51);
            }

            _menuUi.uiMoodMessageWindow.getUIInputText().setText(_defaultProfile);
            _menuUi.uiMoodMessageWindow.resume();

            _stateId = StateId.Profile;
        }

        private void OpenProfileWindow()
        {
            _menuUi.uiProfileWindow.SetOnPointerUpPassiveFilterButtonCallBack(OnPointerUpPassiveFilterButton);
            _menuUi.uiProfileWindow.StartOpenAnimation();
        }

        private void CloseProfileWindow()
        {
            if (_menuUi.uiProfileWindow.IsActive())
            {
                _menuUi.uiProfileWindow.StartCloseAnimation();
            }
        }

        /// <summary>
        /// The first call creates the job list, hooks its filter button and lays out the menu
        /// again; every call rebuilds the items, and the open animation plays only when the list is
        /// hidden.
        /// </summary>
        private void OpenJobListMenu()
        {
            if (_menuUi.uiJobListMenu == null)
            {
                _menuUi.uiJobListMenu = new UIJobListMenu(_uiCanvas.canvasTransform, _menuContext, _uiCreator);
                _menuUi.uiJobListMenu.pointerUpFilterButtonCallBack = OnPointerUpJobFilterButton;
                _menuUi.LocateObjects();
            }

            _menuUi.uiJobListMenu.UpdateItemList(_menuContext.currentCharacter, _menuContext.currentCharacterStatus);

            if (_menuUi.uiJobListMenu.IsActive() == false)
            {
                _menuUi.uiJobListMenu.StartOpenAnimation();
            }
        }

        private void CloseJobListMenu()
        {
            if (_menuUi.uiJobListMenu != null && _menuUi.uiJobListMenu.IsActive())
            {
                _menuUi.uiJobListMenu.StartCloseAnimation();
            }
        }

        private void OnPointerUpPassiveFilterButton()
        {
            if (_menuUi.uiStatusFilterPopup == null)
            {
                // Created on first use and shared with the job filter, so each open rebuilds its
                // filter text and data.
                _menuUi.uiStatusFilterPopup = new LegacyUISortFilterStatus(SortFilterTypeCategory.Filter, UICanvasManager.getInstance().getCanvas(26), _menuContext.message, _uiCreator);
            }

            bool isSecond = false;

            // isSecond is true only when IsNetworkVersionLater(60) returns true.
            if (_menuContext.gameConfigData.IsNetworkVersionLater(60) == true)
            {
                isSecond = true;
            }

            _menuUi.uiStatusFilterPopup.CreatePassiveSkillFilterText(isSecond);
            
            // プロフィールからフィルタリストのデータを移し替える
            _menuUi.uiStatusFilterPopup.SetFilterData(_menuUi.uiProfileWindow.GetFilterList());
            _menuUi.uiStatusFilterPopup.Open();
            // Control stays off until StateUpdate sees a button pushed on the popup.
            _uiObserver.setEnableControl(false);
        }

        /// <summary>
        /// Same as the passive filter path, but it loads the job filter text and the job list's
        /// current filters.
        /// </summary>
        private void OnPointerUpJobFilterButton()
        {
            if (_menuUi.uiStatusFilterPopup == null)
            {
                _menuUi.uiStatusFilterPopup = new LegacyUISortFilterStatus(SortFilterTypeCategory.Filter, UICanvasManager.getInstance().getCanvas(26), _menuContext.message, _uiCreator);
            }

            _menuUi.uiStatusFilterPopup.CreateJobFilterText();
            _menuUi.uiStatusFilterPopup.SetFilterData(_menuUi.uiJobListMenu.GetFilterList());
            _menuUi.uiStatusFilterPopup.Open();
            _uiObserver.setEnableControl(false);

        }

        public void OnRecvMyMoodEvent(MyMoodEvent packet)
        {
            _waitProfileResponse = false;
            // The profile from the server replaces the text stored locally when the change was
            // sent.
            _menuContext.saveData.profile = packet.Message;

            _menuUi.uiMoodMessageWindow.setSuspendImmediately();
            _stateId = StateId.Update;
        }

        /// <summary>
        /// The profile set locally before sending is left as it is; this only clears the wait,
        /// closes the input popup and returns to Update.
        /// </summary>
        public void OnRecvFriendRefusalEventForMood(FriendRefusalEvent packet)
        {
            _waitProfileResponse = false;

            _menuUi.uiMoodMessageWindow.setSuspendImmediately();
            _stateId = StateId.Update;
        }
    }
}
