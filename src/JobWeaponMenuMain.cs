/*
 * Runs a side-panel menu scene in one of three modes. It first waits for a refreshed job list,
 * then builds the UI and hands per-frame work to whichever sub-state the side panel selects. Each
 * Start method fills a shared JobWeaponMenuContext, sets jobData.updateJobList, sends a request,
 * shows the connecting icon and disables input. OnRecvJobListEvent applies the reply and
 * re-enables input, while StateLoad stays in Load until the flag reads false. Update steps through
 * Load, Init, Update and Release, and Release tears the UI down once the close animation ends,
 * after which IsFinished returns true.
 */
using System.Collections.Generic;

namespace Briletro
{
    public class JobWeaponMenuMain : ISidePanelMenu, UIControllableObserverListner, IPostUpdateable, IScene
    {
        /// <summary>
        /// Lifecycle polled by Update. None is both the state before a Start call and the state
        /// after teardown, so IsFinished is true in both.
        /// </summary>
        private enum StateId
        {
            None = 0,
            Load,
            Init,
            Update,
            Release,
        }

        /// <summary>
        /// Set by whichever Start method is called. It decides which buttons and sub-states
        /// StateInit registers and which menu is selected first.
        /// </summary>
        private enum ModeId
        {
            Build = 0,
            Quest,
            AbilitySelection,
        }

        /// <summary>
        /// Values double as side-panel button tags and as sub-state tags in _stateList, so a button
        /// press reaches its sub-state through the same int. For example, Discard is 3 in both
        /// places.
        /// </summary>
        private enum MenuId
        {
            None = 0,
            BuildUp,
            Receive,
            Discard,
            QuestList,
            AwakenQuestList,
        }
        
        /// <summary>
        /// Pairs a sub-state with the int tag it is looked up by.
        /// </summary>
        private class JobWeaponMenuState
        {
            public IJobWeaponMenuState state;
            public int tag;
            
            public JobWeaponMenuState(IJobWeaponMenuState inState, int inTag)
            {
                state = inState;
                tag = inTag;
            }
        }

        private StateId _state = StateId.None;
        private ModeId _mode = ModeId.Build;
        private MenuId _menu = MenuId.None;

        private JobWeaponMenuContext _context = null;
        private UICanvas _uiCanvas = null;
        private UIControllableObserver _uiObserver = null;
        private LegacyUICreator _uiCreator = null;
        private SidePanelData _sidePanelData = null;
        
        /// <summary>
        /// Filled in StateInit and cleared and set to null by Release, so it is only usable between
        /// those two steps.
        /// </summary>
        private List<JobWeaponMenuState> _stateList = new List<JobWeaponMenuState>();
        /// <summary>
        /// Receives Update and packet callbacks. Only SelectMenu assigns it, after a successful tag
        /// lookup, and it stays null until then.
        /// </summary>
        private IJobWeaponMenuState _currentState = null;
        
        private UIJobWeaponMenu _uiJobWeaponMenu = null;

        /// <summary>
        /// Created only by Start and StartInAbilitySelectionMode and null in quest mode, which is
        /// why Release, BackRootMenu, CalledChangedScreenSize and OnRecvInventoryUpdateEvent check
        /// it.
        /// </summary>
        public LegacyUIMoneyWindow _uiMoneyWindow = null;

        /// <summary>
        /// Build-mode entry. Besides the shared setup it creates the money window and registers for
        /// PostUpdate.
        /// </summary>
        public void Start(
            FieldContext fieldContext,
            FieldMessageResource messageResource,
            MasterDatas masterDatas,
            SaveData saveData,
            UserData userData,
            GameConfigData gameConfigData,
            QuestManager questManager,
            LegacyUICreator uiCreator)
        {
            _mode = ModeId.Build;
            
            StartInit(fieldContext, messageResource, masterDatas, saveData, userData, gameConfigData, questManager, uiCreator);
            
            // Raising the flag before sending the request is what keeps StateLoad waiting until
            // the reply has been applied.
            _context.saveData.GetPlayer().status.jobData.updateJobList = true;
            _context.fieldContext.sendBuffer.SendAvailableJob();
            
            // The connecting icon and disabled input last until OnRecvJobListEvent hides the icon
            // and re-enables control.
            _context.fieldContext.connectingIcon.Show();
            _uiObserver.setEnableControl(false);

            _uiMoneyWindow = new LegacyUIMoneyWindow(UICanvasManager.getInstance().getCanvas(16), MoneyWindowType.Status, _uiCreator, _context.userData.inventory);

            // Registration makes PostUpdate animate the money window each frame. Release removes
            // it in the same branch that destroys that window.
            GameMain.Instance.AddPostUpdatable(this);

            SetState(StateId.Load);
        }
        
        /// <summary>
        /// Same sequence as Start, but with no money window and no post-update registration, so
        /// PostUpdate is never driven in quest mode.
        /// </summary>
        public void StartInQuestMode(
            FieldContext fieldContext,
            FieldMessageResource messageResource,
            MasterDatas masterDatas,
            SaveData saveData,
            UserData userData,
            GameConfigData gameConfigData,
            QuestManager questManager,
            LegacyUICreator uiCreator)
        {
            _mode = ModeId.Quest;
            
            StartInit(fieldContext, messageResource, masterDatas, saveData, userData, gameConfigData, questManager, uiCreator);
            
            _context.saveData.GetPlayer().status.jobData.updateJobList = true;
            _context.fieldContext.sendBuffer.SendAvailableJob();
            
            _context.fieldContext.connectingIcon.Show();
            _uiObserver.setEnableControl(false);

            SetState(StateId.Load);
        }
        
        /// <summary>
        /// No quest manager is taken here, so the context's questManager is null in this mode.
        /// </summary>
        public void StartInAbilitySelectionMode(
            FieldContext fieldContext,
            FieldMessageResource messageResource,
            MasterDatas masterDatas,
            SaveData saveData,
            UserData userData,
            GameConfigData gameConfigData,
            LegacyUICreator uiCreator)
        {
            _mode = ModeId.AbilitySelection;
            
            StartInit(fieldContext, messageResource, masterDatas, saveData, userData, gameConfigData, null, uiCreator);
            
            _context.saveData.GetPlayer().status.jobData.updateJobList = true;
            _context.fieldContext.sendBuffer.SendAvailableJob();
            
            _context.fieldContext.connectingIcon.Show();
            _uiObserver.setEnableControl(false);

            _uiMoneyWindow = new LegacyUIMoneyWindow(UICanvasManager.getInstance().getCanvas(16), MoneyWindowType.Status, _uiCreator, _context.userData.inventory);

            GameMain.Instance.AddPostUpdatable(this);

            SetState(StateId.Load);
        }

        /// <summary>
        /// Expected every frame. In None nothing happens, so after teardown the scene idles until
        /// its owner drops it.
        /// </summary>
        public void Update()
        {
            switch (_state)
            {
                case StateId.Load: StateLoad(); break;
                case StateId.Init: StateInit(); break;
                case StateId.Update: StateUpdate(); break;
                case StateId.Release: StateRelease(); break;
            }
        }

        /// <summary>
        /// Release null-checks every member it frees, so calling this after StateRelease has
        /// already run does nothing further.
        /// </summary>
        public void Destroy()
        {
            Release();
        }

        public bool IsFinished()
        {
            return (_state == StateId.None);
        }

        private void SetState(StateId state)
        {
            _state = state;
        }

        /// <summary>
        /// Polled each frame. The data list is built only once the flag set by the Start methods
        /// reads false, so it is created from the job data the reply has filled in.
        /// </summary>
        private void StateLoad()
        {
            if (!_context.saveData.GetPlayer().status.jobData.updateJobList)
            {
                _context.jobWeaponDataList = new UIJobWeaponDataList(_context.masterDatas, _context.userData, _context.saveData);

                SetState(StateId.Init);
            }
        }

        /// <summary>
        /// Runs once per start. The panel data and UI objects are created before any button or
        /// sub-state, because the sub-states take _uiJobWeaponMenu and PushSidePanelData hands the
        /// panel data to it.
        /// </summary>
        private void StateInit()
        {
            InitSidePanelData();
            CreateUIObjects();

            switch (_mode)
            {
                case ModeId.Build:
                    AddSidePanelData((int)MenuId.BuildUp, "TODO:進化");
                    AddSidePanelData((int)MenuId.Receive, "TODO:受取");
                    AddSidePanelData((int)MenuId.Discard, "TODO:破棄");
                    PushSidePanelData();
                
                    // States are registered in a different order from the buttons, but lookup is
                    // by tag, so the order doesn't matter.
                    AddJobWeaponMenuState(new JobWeaponStateBuild(_context, _uiJobWeaponMenu, _uiObserver), (int)MenuId.BuildUp);
                    AddJobWeaponMenuState(new JobWeaponStateDiscard(_context, _uiJobWeaponMenu, _uiObserver), (int)MenuId.Discard);
                    AddJobWeaponMenuState(new JobWeaponStateReceive(_context, _uiJobWeaponMenu, _uiObserver), (int)MenuId.Receive);
                    
                    _uiMoneyWindow.StartOpenAnimation();
                    
                    break;
                case ModeId.Quest:
                    AddSidePanelData((int)MenuId.QuestList, "TODO:進化クエスト");

                    // The awaken-quest button is added only when global flag 225 is set. Its
                    // sub-state is registered either way and is reachable only through that
                    // button.
                    if (_context.saveData.IsGlobalFlag(225))
                    {
                        AddSidePanelData((int)MenuId.AwakenQuestList, "TODO:覚醒クエスト");
                    }

                    PushSidePanelData();

                    AddJobWeaponMenuState(new JobWeaponStateQuestList(_context, _uiJobWeaponMenu, _uiObserver), (int)MenuId.QuestList);
                    AddJobWeaponMenuState(new JobWeaponStateAwakeQuestList(_context, _uiJobWeaponMenu, _uiObserver), (int)MenuId.AwakenQuestList);

                    break;
                case ModeId.AbilitySelection:
                    // Pushes a panel with no buttons. The single sub-state is registered under the
                    // QuestList tag, which is also the tag selected first below.
                    PushSidePanelData();
                    
                    AddJobWeaponMenuState(new JobWeaponStateAbilityReSelection(_context, _uiJobWeaponMenu, _uiObserver), (int)MenuId.QuestList);
                    
                    _uiMoneyWindow.StartOpenAnimation();
                    
                    break;
            }
            
            // The state must change before SelectMenu runs. If the lookup fails, BackRootMenu sets
            // Release, and setting Update afterwards would overwrite that.
            SetState(StateId.Update);
            
            MenuId menu = MenuId.None;

            switch (_mode)
            {
                case ModeId.Build:
                    menu = MenuId.BuildUp;
                    break;
                case ModeId.Quest:
                    menu = MenuId.QuestList;
                    break;
                case ModeId.AbilitySelection:
                    menu = MenuId.QuestList;
                    break;
            }

            // Uses whichever panel is on top; after PushSidePanelData that is this menu's panel.
            SelectMenu(_context.fieldContext.uiField.uiImproveSidePanel.GetCurrentSidePanel(), menu);
        }

        /// <summary>
        /// Reached only after SelectMenu found a state, because a failed lookup moves to Release
        /// instead.
        /// </summary>
        private void StateUpdate()
        {
            _currentState.Update();
        }

        private void StateRelease()
        {
            // Release happens once the close animation has finished.
            if (_uiJobWeaponMenu.IsAnimationFinished())
            {
                // Teardown happens before the state becomes None, so IsFinished only turns true
                // once everything is destroyed.
                Release();
                SetState(StateId.None);
            }
        }

        /// <summary>
        /// Setup shared by all three modes. It builds a fresh context, including the ability list
        /// from master, save and user data, and an input observer on canvas 14 that reports back to
        /// this object.
        /// </summary>
        private void StartInit(
            FieldContext fieldContext,
            FieldMessageResource messageResource,
            MasterDatas masterDatas,
            SaveData saveData,
            UserData userData,
            GameConfigData gameConfigData,
            QuestManager questManager,
            LegacyUICreator uiCreator)
        {
            _uiCreator = uiCreator;

            _context = new JobWeaponMenuContext();
            _context.fieldContext = fieldContext;
            _context.messageResource = messageResource;
            _context.masterDatas = masterDatas;
            _context.saveData = saveData;
            _context.userData = userData;
            _context.gameConfigData = gameConfigData;
            _context.questManager = questManager;
            _context.abilityDataList = new UIJobWeaponAbilityDataList(masterDatas, saveData, userData);

            _uiCanvas = UICanvasManager.getInstance().getCanvas(14);
            _uiObserver = new UIControllableObserver(_uiCanvas, this);
            
            UIGlobal.uiManager.instantiateAndAdd(_uiObserver);

            // Resetting the selection means no tag matches _menu, so OnPointerUpMenuButton won't
            // ignore the first real button press.
            _menu = MenuId.None;
        }

        /// <summary>
        /// Each member is freed and nulled under its own check. Post-update removal lives in the
        /// money-window branch because only the modes that create that window register for it.
        /// </summary>
        private void Release()
        {
            if (_uiObserver != null)
            {
                _uiObserver.setDestroyImmediately();
                _uiObserver = null;
            }

            if (_uiJobWeaponMenu != null)
            {
                _uiJobWeaponMenu.Destroy();
                _uiJobWeaponMenu = null;
            }

            if (_uiMoneyWindow != null)
            {
                GameMain.Instance.RemovePostUpdatable(this);

                _uiMoneyWindow.Destroy();
                _uiMoneyWindow = null;
            }

            if (_stateList != null)
            {
                _stateList.Clear();
                _stateList = null;
            }
        }

        /// <summary>
        /// A duplicate tag is only logged. Both entries are kept, and GetJobWeaponMenuState returns
        /// the earlier one.
        /// </summary>
        private void AddJobWeaponMenuState(IJobWeaponMenuState inState, int inTag)
        {
            JobWeaponMenuState state = new JobWeaponMenuState(inState, inTag);
            
            for (int loop = 0, count = _stateList.Count; loop < count; ++loop)
            {
                if (_stateList[loop].tag == inTag)
                {
                    UnityDebugger.Debugger.Log("Already set state tag : " + inTag);
                }
            }
            
            _stateList.Add(state);
        }

        /// <summary>
        /// Linear search in insertion order. It returns null when no entry has the tag, and
        /// SelectMenu then closes the menu.
        /// </summary>
        private IJobWeaponMenuState GetJobWeaponMenuState(int inTag)
        {
            for (int loop = 0, count = _stateList.Count; loop < count; ++loop)
            {
                if (_stateList[loop].tag == inTag)
                {
                    return _stateList[loop].state;
                }
            }

            return null;
        }

        /// <summary>
        /// Must run before any sub-state is constructed, because those take _uiJobWeaponMenu.
        /// </summary>
        private void CreateUIObjects()
        {
            _uiJobWeaponMenu = new UIJobWeaponMenu(_uiCanvas, _uiCreator, _context);
            _uiJobWeaponMenu.Init();
            _uiJobWeaponMenu.LocateObjects();
        }

        private void InitSidePanelData()
        {
            _sidePanelData = new SidePanelData(this);
        }
        
        private void AddSidePanelData(int inTag, string text)
        {
            _sidePanelData.PushButtonData(inTag, SideMenuIcon.General, text);
        }

        /// <summary>
        /// Skips the push when this panel is already on top, so repeated calls don't stack it
        /// twice. The menu receives the panel data only when a push actually happens.
        /// </summary>
        private void PushSidePanelData()
        {
            if (_sidePanelData != null && !_context.fieldContext.uiField.uiImproveSidePanel.IsCurrentPanel(_sidePanelData))
            {
                _context.fieldContext.uiField.uiImproveSidePanel.PushPanel(_sidePanelData);
                _uiJobWeaponMenu.SetSidePanelData(_sidePanelData);
            }
        }
        
        /// <summary>
        /// Pressing the button of the menu already shown does nothing, so the active sub-state is
        /// not ended and restarted.
        /// </summary>
        public void OnPointerUpMenuButton(ImproveUISidePanel panel, int tag)
        {
            if (_menu == (MenuId)tag)
            {
                return;
            }

            SelectMenu(panel, (MenuId)tag);
        }

        /// <summary>
        /// The close argument is not read; any back press closes the whole menu.
        /// </summary>
        public void OnPointerUpMenuBackButton(bool close)
        {
            BackRootMenu();
        }
        
        /// <summary>
        /// The button is highlighted and the old state ended before the lookup, so on a miss the
        /// old state is already ended and the menu closes. MenuId.None only records the selection
        /// and returns before touching any state. Example: in build mode, tag 3 casts to Discard
        /// and resolves to JobWeaponStateDiscard.
        /// </summary>
        private void SelectMenu(ImproveUISidePanel panel, MenuId menu)
        {
            _menu = menu;

            if (_menu == MenuId.None)
            {
                return;
            }

            int tag = (int)_menu;
            
            panel.SelectButton(tag);

            // Null only on the first selection after start.
            if (_currentState != null)
            {
                _currentState.End();
            }

            IJobWeaponMenuState state = GetJobWeaponMenuState(tag);

            if (state == null)
            {
                BackRootMenu();
                return;
            }

            _currentState = state;
            _currentState.Begin();
        }

        /// <summary>
        /// Pops the panel only if it is still on top, then starts the close animations. Actual
        /// teardown is left to StateRelease, which waits for the menu's animation to finish.
        /// </summary>
        private void BackRootMenu()
        {
            if (_context.fieldContext.uiField.uiImproveSidePanel.IsCurrentPanel(_sidePanelData))
            {
                _context.fieldContext.uiField.uiImproveSidePanel.PopPanel();
            }

            _uiJobWeaponMenu.StartCloseAnimation();
            
            if (_uiMoneyWindow != null)
            {
                _uiMoneyWindow.StartCloseAnimation();
            }

            SetState(StateId.Release);
        }

        /// <summary>
        /// Relayout only in Update. In None and Load the menu doesn't exist yet, during Init it is
        /// created partway through, and in Release it is closing.
        /// </summary>
        public void CalledChangedScreenSize()
        {
            switch (_state)
            {
                case StateId.None:
                case StateId.Load:
                case StateId.Init:
                case StateId.Release:
                    break;
                default:
                    _uiJobWeaponMenu.LocateObjects();
                    
                    if (_uiMoneyWindow != null)
                    {
                        _uiMoneyWindow.LocateObject();
                    }
                    break;
            }
        }

        /// <summary>
        /// Uses the same state filter as CalledChangedScreenSize, so enable changes reach the menu
        /// only while a sub-state runs.
        /// </summary>
        public void TotalizedEnableStatedChanged(bool enable)
        {
            switch (_state)
            {
                case StateId.None:
                case StateId.Load:
                case StateId.Init:
                case StateId.Release:
                    break;
                default:
                    _uiJobWeaponMenu.TotalizedEnableStatedChanged(enable);
                    break;
            }
        }
        
        /// <summary>
        /// Registered only by the modes that create the money window, and unregistered before that
        /// window is freed, so the window is set whenever this runs.
        /// </summary>
        public void PostUpdate()
        {
            _uiMoneyWindow.UpdateAnimation();
        }
        
        /// <summary>
        /// Applies the job list to save data, then restores the input that the Start methods
        /// disabled.
        /// </summary>
        public void OnRecvJobListEvent(JobListEvent packet)
        {
            _context.saveData.GetPlayer().status.jobData.FromPacket(packet);
            
            _context.fieldContext.connectingIcon.Hide();
            _uiObserver.setEnableControl(true);
        }

        /// <summary>
        /// Refreshes the money display from the inventory first, then passes the event to the
        /// active sub-state.
        /// </summary>
        public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet)
        {
            if (_uiMoneyWindow != null)
            {
                _uiMoneyWindow.SetStatus(_context.userData.inventory);
            }

            _currentState.OnRecvInventoryUpdateEvent(packet);
        }

        /// <summary>
        /// Forwarded unchanged to the active sub-state.
        /// </summary>
        public void OnRecvJobWeaponMenuEvent(JobWeaponEvent packet)
        {
            _currentState.OnRecvJobWeaponEvent(packet);
        }
    }
}
