/*
 * Runs a side-panel skill menu as a state machine that advances one step per frame. Start stores
 * the shared field, save and master data and enters Load, and Update then dispatches on _state.
 * Init builds the skill widgets, hooks their pointer callbacks and pushes the root side panel.
 * Taps arrive through the callbacks and SelectMenu, which open or close widgets and switch the
 * current character. Skill level-up and job lists are request/response chains: a send disables
 * input and parks the machine in a wait state until an OnRecv handler moves it on. Backing out
 * sends the current deck, closes the widgets, waits for their animations, releases everything and
 * sets Null, which IsFinished reports.
 */
using System;
using UnityEngine;

namespace Briletro {
    public class SkillMenuMain : ISidePanelMenu, UIControllableObserverListner, IScene  {
        /// <summary>
        /// Adapter that lets the menu's skill-information animation advance in the game's
        /// post-update pass, separate from the state dispatch in Update. Init registers it with
        /// GameMain and Release removes it.
        /// </summary>
        public class AnimationPostUpdateable : IPostUpdateable {
            private SkillMenuMain _menuMain;

            public AnimationPostUpdateable(SkillMenuMain menuMain) {
                _menuMain = menuMain;
            }

            public void PostUpdate() {
                // Dereferences _uiSkillInfo, so this must only run while the widget exists;
                // Release unregisters the adapter before it destroys and nulls the widget.
                _menuMain.UpdateAnimation();
            }
        }

        /// <summary>
        /// Values double as side-panel button tags: CreateRootMenu casts them to int when pushing
        /// buttons, and the pointer handlers cast the tag back before calling SelectMenu.
        /// </summary>
        private enum MenuType {
            Root,
            EditPlayerDeck,
            EditPartnerDeck,
            SkillLevelUp,
            SkillComboList,
            JobSkillList,
            Back,

            Max,
        }
        
        /// <summary>
        /// Only some states do work per frame. The wait states have empty handlers and are left
        /// only when a network callback calls SetState. Null has no case in Update, so a finished
        /// menu does nothing.
        /// </summary>
        private enum StateId {
            Null,
            Load,
            Init,
            Update,
            Popup,
            WaitSkillLevelUpMaterialRequest,
            SkillLevelUpConfirm,
            WaitSkillLevelUpInventory,
            SkillLevelUpAlert,
            WaitJobListRequest,
            Release,
        }

        private UIControllableObserver _uiObserver;
        private AnimationPostUpdateable _animation = null;
        
        /// <summary>
        /// Written by SetState so that BackState can return to the state that was active when a
        /// popup opened. It holds one level only, so a second SetState overwrites it.
        /// </summary>
        private StateId _state;
        private StateId _prevState;

        /// <summary>
        /// The submenu currently shown. The tap callbacks branch on it, and the menu-button
        /// handlers ignore a tap on the entry that is already selected.
        /// </summary>
        private MenuType _menuType;

        private UICanvas _uiCanvas;
        
        private FieldMessageResource _message;
        
        private FieldContext _fieldContext;
        private FieldResource _fieldResource;

        private SaveData _saveData;
        private LegacyUICreator _uiCreator;
        private MasterDatas _masterDatas;
        private UserData _userData;
        
        private LegacyUISkillDeckList _uiSkillDeckList;
        private LegacyUIHaveSkillList _uiHaveSkillList;
        private LegacyUISkillInformation _uiSkillInfo;

        private LegacyUIJobList _uiJobList;
        private LegacyUIJobInformation _uiJobInfo;

        /// <summary>
        /// Created on the first successful trade response and afterwards suspended and resumed
        /// rather than rebuilt.
        /// </summary>
        private UIFieldTrade _uiTradeMenu;
        /// <summary>
        /// Shared by the deck-count alert and the level-up alerts. CreatePopup either creates it or
        /// retitles and resumes it.
        /// </summary>
        private UIPopupWindow _uiPopup;

        private LegacyUIFullScreenMenuBG _uiFullScreenBG;
        private LegacyUISortFilterSkill _uiSkillSortPopup;
        /// <summary>
        /// Same class as the sort popup, but it is built with the Filter category instead of Sort.
        /// </summary>
        private LegacyUISortFilterSkill _uiSkillFilterPopup;

        private LegacyUISortFilterJob _uiJobFilterPopup;
        
        private CharacterData _currentCharacterData;
        private CharacterStatus _currentCharacterStatus;
        /// <summary>
        /// Set whenever a have-skill list button is tapped. The level-up request, the inventory
        /// request and the inventory response all read it.
        /// </summary>
        private UISkillListData _currentSkillData;

        /// <summary>
        /// An empty array means no filter. The array is kept between popup openings so the popup
        /// can show the last choice, and a deck tap resets it to empty.
        /// </summary>
        private SortFilterTypeData[] _skillFilter = new SortFilterTypeData[0];
        private SortFilterTypeData[] _jobFilter = new SortFilterTypeData[0];

        private UIWrapEffect _uiSuccessEffect;
        
        /// <summary>
        /// Copied from IsChangeDeckSupport in Init. UpdateDeckList reads it to decide whether to
        /// show the current deck page.
        /// </summary>
        private bool _changeDeckEnabled;

        public SkillMenuMain() {
        }

        /// <summary>
        /// Only records references and the menu canvas. The widgets are built later in Init, once
        /// the side panel has stopped animating.
        /// </summary>
        public void Start( FieldContext fieldContext, FieldResource fieldResource, SaveData saveData, UserData userData, 
                           CharacterManager characterManager, LegacyUICreator uiCreator, MasterDatas masterDatas) {
            _uiCanvas = UICanvasManager.getInstance().getCanvas( UICANVAS_ID.UIFIELDMENU );
            _message = fieldContext.messageResource;
            _fieldContext = fieldContext;
            _fieldResource = fieldResource;
            _saveData = saveData;
            _uiCreator = uiCreator;
            _masterDatas = masterDatas;
            _userData = userData;

            // SetState runs Load at once, so the full-screen background exists before the first
            // Update.
            SetState( StateId.Load );
        }

        /// <summary>
        /// Releases right away and does not wait for close animations as StateRelease does.
        /// </summary>
        public void Destroy() {
            Release();
        }

        /// <summary>
        /// Each handler may call SetState, but the new state's handler first runs on the next
        /// frame.
        /// </summary>
        public void Update() {
            switch( _state ) {
            case StateId.Load:                          StateLoad();                            break;
            case StateId.Init:                          StateInit();                            break;
            case StateId.Update:                        StateUpdate();                          break;
            case StateId.Popup:                         StatePopup();                           break;    
            case StateId.WaitSkillLevelUpMaterialRequest:   StateWaitSkillLevelUpMaterialRequest(); break;
            case StateId.SkillLevelUpConfirm:           StateSkillLevelUpConfirm();             break;
            case StateId.WaitSkillLevelUpInventory:         StateWaitSkillLevelUpInventory();       break;
            case StateId.SkillLevelUpAlert:             StateSkillLevelUpAlert();               break;
            case StateId.Release:                       StateRelease();                         break;
            }
        }

        /// <summary>
        /// Called from AnimationPostUpdateable in the post-update pass.
        /// </summary>
        public void UpdateAnimation() {
            _uiSkillInfo.UpdateAnimation();
        }

        /// <summary>
        /// Places every widget from the current canvas edges. Each SetPosition receives a centre,
        /// so half the widget size is added or subtracted to keep its edge at the intended line.
        /// </summary>
        private void LocateObjects() {
            float left  = _uiCanvas.getCoords().getLeftX();
            float right = -_uiCanvas.getCoords().getRightX();
            float top   = -_uiCanvas.getCoords().getTopY();
            float bottom= _uiCanvas.getCoords().getBottomY();

            //  SidePanel
            float sideX = left + 160 - 16;
            float sideY = bottom;

            //  所持技リスト
            _uiHaveSkillList.SetPosition(sideX + ( _uiHaveSkillList.GetSize().x / 2.0f ), sideY + ( _uiHaveSkillList.GetSize().y / 2.0f ) - 2 );

            //  スキルデッキ
            _uiSkillDeckList.SetPosition(right - ( _uiSkillDeckList.GetSize().x / 2.0f ), top - 504);

            //  スキル詳細
            _uiSkillInfo.SetPosition(right - ( _uiSkillInfo.GetSize().x / 2.0f ), top - 360);

            //  役職リスト
            if (_uiJobList != null) {
                _uiJobList.SetPosition(sideX + (_uiJobList.GetSize().x / 2.0f), sideY + (_uiJobList.GetSize().y / 2.0f)-2);
            }

            if (_uiJobInfo != null) {
                // In landscape the job information is placed from the canvas height, so its top
                // edge sits 80 units above the bottom edge. In portrait its top edge sits 80 units
                // below top.
                if (Hardware.IsLandscape()) {    //  横画面かどうか
                    float height = _uiCanvas.getCoords().getHeight();
                    _uiJobInfo.SetPosition(right - (_uiJobInfo.GetSize().x * 0.5f), top + (_uiJobInfo.GetSize().y * 0.5f) + 80 - height);
                } else {
                    _uiJobInfo.SetPosition(right - (_uiJobInfo.GetSize().x * 0.5f), top - (_uiJobInfo.GetSize().y * 0.5f) - 80);
                }
            }

            // The background repositions its own parts.
            _uiFullScreenBG.LocateObjects();

            // Uses UIGlobal.uiScreen edges rather than the canvas coordinates above. The effect is
            // centred 100 units left of the skill-information column, and the x value is cast to
            // int.
            _uiSuccessEffect.setPosition((int)(UIGlobal.uiScreen.getRightX() - (_uiSkillInfo.GetSize().x / 2.0f) - 100.0f), UIGlobal.uiScreen.getTopY() + 360 - 132);
        }

        //  ルートメニュー作成
        private void CreateRootMenu() {
            // Button tags are MenuType values, so a tapped button maps straight back to a submenu.
            var sidePanel = new SidePanelData(this);
            sidePanel.PushButtonData((int)MenuType.EditPlayerDeck, SideMenuIcon.General,
                _message.skillMenuMessage.GetMessage(2));

            //  プレイヤーとトランツのデッキ編集
            if (_saveData.GetPartyMemberCount() >= 2)
            {
                sidePanel.PushButtonData((int)MenuType.EditPartnerDeck, SideMenuIcon.General,
                    _message.skillMenuMessage.GetMessage(3));
            }

            sidePanel.PushButtonData( (int)MenuType.SkillLevelUp,   SideMenuIcon.General, _message.skillMenuMessage.GetMessage(4));
            //  コンボテーブル
            sidePanel.PushButtonData((int) MenuType.SkillComboList, SideMenuIcon.General,
                _message.skillMenuMessage.GetMessage(7));
            sidePanel.PushButtonData((int) MenuType.JobSkillList, SideMenuIcon.General,
                _message.skillMenuMessage.GetMessage(8));

            var panel = _fieldContext.uiField.uiImproveSidePanel.PushPanel( sidePanel );
            // Highlights the entry that Init selects through SelectMenu.
            panel.SelectButton((int) MenuType.EditPlayerDeck);

            // Needs the skill widgets, success effect and background to exist, which is why Init
            // calls CreateRootMenu only after creating them.
            LocateObjects();
        }

        /// <summary>
        /// Listener callback from the UIControllableObserver built in Init. On top of SetEnabled it
        /// forwards the flag to the sort and filter popups, which SetEnabled leaves out.
        /// </summary>
        public void TotalizedEnableStatedChanged( bool enable ) {
            SetEnabled( enable );

            if( _uiSkillFilterPopup != null ) {
                _uiSkillFilterPopup.SetEnableControl( enable );
            }
            if( _uiSkillSortPopup != null ) {
                _uiSkillSortPopup.SetEnableControl( enable );
            }
            if( _uiJobFilterPopup != null ){
                _uiJobFilterPopup.SetEnableControl( enable );
            }
        }

        /// <summary>
        /// Skips layout during Load and Init, because the widgets have not been created yet, and
        /// during Release, while they are being torn down.
        /// </summary>
        public void CalledChangedScreenSize() {
            switch( _state ) {
            case StateId.Load:
            case StateId.Init:
            case StateId.Release:  break;
            default:                LocateObjects();   break;
            }
        }

        public bool IsFinished() {
            return _state == StateId.Null;
        }

        /// <summary>
        /// Runs entry actions for two states. Load builds the background, and Update re-enables
        /// observer control, so every path back to Update restores input that a popup or request
        /// had disabled.
        /// </summary>
        private void SetState(StateId state) {
            _prevState = _state;
            _state = state;
            switch( _state ) {
            case StateId.Load:          Load();                                        break;
            case StateId.Update:        _uiObserver.setEnableControl( true );          break;
            }
        }

        //  step back state
        private void BackState() {
            // Runs no entry actions, so a caller returning to Update must re-enable control
            // itself, as StatePopup does.
            _state = _prevState;
        }

        //  load map, and next state init
        private void Load() {
            _uiFullScreenBG = new LegacyUIFullScreenMenuBG( _uiCanvas, _uiCreator );
        }

        //  init component, and next root init
        private void Init() {
            // Order matters here. The observer must exist before the final SetState(Update)
            // enables it, and CreateRootMenu lays out widgets, so every widget it positions is
            // created first.
            _animation = new AnimationPostUpdateable(this);
            GameMain.Instance.AddPostUpdatable(_animation);
            
            _uiObserver = new UIControllableObserver( _uiCanvas, this );
            UIGlobal.uiManager.instantiateAndAdd( _uiObserver );

            //  スキル詳細
            _uiSkillInfo = new LegacyUISkillInformation( _uiCanvas, _message, _uiCreator );
            _uiSkillInfo.SetSize( 560, 560 );
            _uiSkillInfo.SetActive( false );

            //  スキルデッキ
            _uiSkillDeckList = new LegacyUISkillDeckList( _uiCanvas, _message, _uiCreator );
            // A deck tap clears the have-skill filter and selects the skill in the list, as
            // OnPointerUpSkillDeckList does.
            _uiSkillDeckList.pointerUpCallBack = new LegacyUISkillDeckList.OnPointerUpCallBack( OnPointerUpSkillDeckList );
            _uiSkillDeckList.StartOpenAnimation();

            //  所持技リスト
            _uiHaveSkillList = new LegacyUIHaveSkillList( _uiCanvas, _message, _userData.inventory, _uiCreator, _masterDatas );
            _uiHaveSkillList.pointerUpButtonCallBack        = new LegacyUIHaveSkillList.OnPointerUpButtonCallBack( OnPointerUpHaveSkillListButton );
            _uiHaveSkillList.pointerUpSelectedCallBack      = new LegacyUIHaveSkillList.OnPointerUpSelectedCallBack( OnPointerUpHaveSkillListSelected );
            _uiHaveSkillList.pointerUpDeselectionCallBack   = new LegacyUIHaveSkillList.OnPointerUpDeselectionCallBack( OnPointerUpHaveSkillListDeselection );
            _uiHaveSkillList.pointerUpFilterButtonCallBack  = new LegacyUIHaveSkillList.OnPointerUpFilterButtonCallBack( OnPointerUpHaveSkillFilterButton );
            _uiHaveSkillList.pointerUpSortButtonCallBack    = new LegacyUIHaveSkillList.OnPointerUpSortButtonCallBack( OnPointerUpHaveSkillSortButton );
            _uiHaveSkillList.SetSize( 552, 636 );
            // The sort order chosen in the sort popup is kept in save data, so the list reopens
            // with it.
            _uiHaveSkillList.SetSortType( _saveData.haveSkillSortType );
            _uiHaveSkillList.StartOpenAnimation();

            _uiSuccessEffect = new UIWrapEffect(_uiCanvas);
            _uiSuccessEffect.setPrefab(_fieldResource.uiBuildGreatSuccessEffectResource.GetResource());
            UIGlobal.uiManager.instantiateAndAdd(_uiSuccessEffect);
            // The effect is instantiated now but kept suspended until a level-up succeeds.
            _uiSuccessEffect.setSuspendImmediately();
            
            CreateRootMenu();

            // IsChangeDeckSupport returns true as shown, so deck paging is enabled.
            _changeDeckEnabled = IsChangeDeckSupport();
            _uiSkillDeckList.SetChangeDeckActive( _changeDeckEnabled );

            // The current character must be set before SelectMenu, because ChangeCharacter
            // compares against its id. As this is already the player, the first selection sends no
            // deck.
            _currentCharacterData = _saveData.GetPlayer();
            _currentCharacterStatus = _saveData.GetCharacterStatus( _currentCharacterData.id );
            SelectMenu( MenuType.EditPlayerDeck );
            SetState( StateId.Update );
        }

        /// <summary>
        /// Builds the job list on the first visit to the job menu and returns false if it already
        /// exists. LocateObjects is rerun because the list was skipped in earlier layout passes.
        /// </summary>
        private bool CreateJobList() {
            if(_uiJobList != null) {
                return false;
            }

            _uiJobList = new LegacyUIJobList(_uiCanvas, _message, _masterDatas, _saveData, _uiCreator);
            _uiJobList.pointerUpSelectedCallBack = new LegacyUIJobList.OnPointerUpSelectedCallBack(OnPointerUpJobListSelected);
            _uiJobList.pointerUpDeselectionCallBack = new LegacyUIJobList.OnPointerUpDeselectionCallBack(OnPointerUpJobListDeselection);
            _uiJobList.pointerUpFilterButtonCallBack = new LegacyUIJobList.OnPointerUpFilterButtonCallBack(OnPointerUpJobFilterButton);
            _uiJobList.SetSize(552, 636);
            _uiJobList.SetSelectable( true );
            _uiJobList.SetFilterButtonActive( true );
            LocateObjects();
            return true;
        }

        /// <summary>
        /// Builds the job information panel once, like CreateJobList, and places it through
        /// LocateObjects.
        /// </summary>
        private bool CreateJobInfo()
        {
            if(_uiJobInfo != null) {
                return false;
            }
            
            _uiJobInfo = new LegacyUIJobInformation(_uiCanvas, _message, _uiCreator);
            _uiJobInfo.SetSize(560, 560);

            LocateObjects();
            return true;
        }

        //  release all components, and next destroy
        private void Release()
        {
            GameMain.Instance.RemovePostUpdatable(_animation);
            if( _uiObserver     != null )  { _uiObserver.setDestroyImmediately();  _uiObserver   = null; }
            if( _uiHaveSkillList != null ) { _uiHaveSkillList.Destroy();           _uiHaveSkillList = null; }
            if( _uiSkillDeckList != null ) { _uiSkillDeckList.Destroy();           _uiSkillDeckList = null; }
            if( _uiSkillInfo != null ) { _uiSkillInfo.Destroy();           _uiSkillInfo = null; }
            if( _uiJobList != null ) { _uiJobList.Destroy();           _uiJobList = null; }
            if( _uiJobInfo != null ) { _uiJobInfo.Destroy();           _uiJobInfo = null; }

            if( _uiTradeMenu != null ) { _uiTradeMenu.setDestroyImmediately();   _uiTradeMenu = null; }
            if( _uiPopup != null ) { _uiPopup.setDestroyImmediately();      _uiPopup = null; }

            if( _uiFullScreenBG != null ) { _uiFullScreenBG.Destroy();  _uiFullScreenBG = null; }

            if( _uiSkillSortPopup != null ) { _uiSkillSortPopup.Destroy();  _uiSkillSortPopup = null; }
            if( _uiSkillFilterPopup != null ) { _uiSkillFilterPopup.Destroy();  _uiSkillFilterPopup = null; }

            if( _uiJobFilterPopup != null ) { _uiJobFilterPopup.Destroy();  _uiJobFilterPopup = null; }

            if( _uiSuccessEffect != null )  { _uiSuccessEffect.setDestroyImmediately();   _uiSuccessEffect = null; }
        }

        //  load new map(invoke)
        private void StateLoad() {
            SetState( StateId.Init );
        }

        //  new map init
        private void StateInit() {
            if( _fieldContext.uiField.uiImproveSidePanel.IsAnimation() ) {
                return;
            }
            
            Init();
        }

        //  root update
        private void StateUpdate()
        {

            //  ソートポップアップ
            if( _uiSkillSortPopup != null && _uiSkillSortPopup.IsActive() ) {
                LegacyUIPopupWindow.PushedButtonType ret = _uiSkillSortPopup.GetPushedButtonType();
                // None means no button has been pressed yet. Decision applies the choice, and any
                // other button restores the selection the popup had when it opened.
                if( ret != LegacyUIPopupWindow.PushedButtonType.None ) {
                    if( ret == LegacyUIPopupWindow.PushedButtonType.Decision ) {
                        HaveSkillSortType type = (HaveSkillSortType)_uiSkillSortPopup.GetSelectedType();
                        _saveData.haveSkillSortType = type;
                        _uiHaveSkillList.SetSortType( type );
                        _uiHaveSkillList.UpdateList();
                    }
                    else {
                        _uiSkillSortPopup.RestoreSelectedIndex();
                    }

                    _uiSkillSortPopup.Close();
                    // Re-enables the panels that were disabled when the popup opened.
                    SetEnabled( true );
                }
                _uiSkillSortPopup.Update();
            }
            //  フィルターポップアップ
            else if( _uiSkillFilterPopup != null && _uiSkillFilterPopup.IsActive() ) {

                LegacyUIPopupWindow.PushedButtonType ret = _uiSkillFilterPopup.GetPushedButtonType();
                if( ret != LegacyUIPopupWindow.PushedButtonType.None ) {
                    if( ret == LegacyUIPopupWindow.PushedButtonType.Decision ) {
                        SortFilterTypeData[] dataArray;
                        dataArray = _uiSkillFilterPopup.GetFilterData();
                        _uiHaveSkillList.SetFilterList( dataArray );
                        _uiHaveSkillList.UpdateList();

                        // Kept so the next opening shows the same filter.
                        _skillFilter = dataArray;
                    }
                    else {
                        _uiSkillFilterPopup.RestoreSelectedIndex();
                    }
                    _uiSkillFilterPopup.Close();
                    SetEnabled( true );

                }

                _uiSkillFilterPopup.Update();
            }
            //  ジョブ用フィルターポップアップ
            else if(_uiJobFilterPopup != null && _uiJobFilterPopup.IsActive()) {
                LegacyUIPopupWindow.PushedButtonType ret = _uiJobFilterPopup.GetPushedButtonType();
                if (ret != LegacyUIPopupWindow.PushedButtonType.None) {
                    if (ret == LegacyUIPopupWindow.PushedButtonType.Decision) {
                        var dataArray = _uiJobFilterPopup.GetFilterData();
                        _uiJobList.SetFilterList(dataArray);
                        // Refreshed from the current character's job data with the new filter
                        // applied.
                        _uiJobList.UpdateJobSkillList(_currentCharacterStatus.jobData);
                        _jobFilter = dataArray;
                    } else {
                        _uiJobFilterPopup.RestoreSelectedIndex();
                    }
                    _uiJobFilterPopup.Close();
                    SetEnabled(true);
                }
                _uiJobFilterPopup.Update();
            }
            //  デッキ
            else {
                //  デッキ　前ページ
                if( _uiSkillDeckList.GetLeftDeckChangePushedFlag() )    {
                    SoundManager.PlaySE( (int)SoundEffectManager.ID.SE_CHA_SELECT );
                    // Paging away needs a full deck, otherwise the deck-count alert is shown.
                    // ChangeCurrentDeck clamps the index, so paging left from deck 0 stays on deck
                    // 0.
                    if( !CheckDeckCount() ) { TransitionAlertDeckCount(); }
                    else                    { ChangeCurrentDeck( -1 );  }
                    // Returning skips the widget updates for this frame.
                    return;
                }

                //  デッキ 次ページ
                else if( _uiSkillDeckList.GetRightDeckChangePushedFlag() )  {
                    SoundManager.PlaySE( (int)SoundEffectManager.ID.SE_CHA_SELECT );
                    if( !CheckDeckCount() ) { TransitionAlertDeckCount(); }
                    else                    { ChangeCurrentDeck( 1 );   }
                    return;
                }
            }

            _uiHaveSkillList.Update();
            _uiSkillDeckList.Update();
            _uiSkillInfo.Update();
            _uiSkillInfo.UpdateLevelUpAnimation();

            if(_uiJobList != null) {
                _uiJobList.Update();
            }
            if(_uiJobInfo != null) {
                _uiJobInfo.Update();
            }
        }

        private void TransitionAlertDeckCount() {
            SoundManager.PlaySE( (int)SoundEffectManager.ID.SE_CHA_SELECT );

            // Message ids 101 and 102 of the skill-menu messages give the title and text.
            CreatePopup( _message.skillMenuMessage.GetMessage(101), _message.skillMenuMessage.GetMessage(102) );
            // SetState records the calling state in _prevState, so closing the alert returns
            // there.
            SetState( StateId.Popup );
        }

        //  ポップアップ表示
        private void StatePopup() {
            // -1 means no answer yet. The popup is destroyed on any answer, but only result 0
            // re-enables control and returns to the previous state.
            int result = _uiPopup.getResult();
            if( result != -1 ) {
                _uiPopup.setDestroyImmediately();
                _uiPopup        = null;

                if( result == 0 ) {
                    _uiObserver.setEnableControl( true );
                    BackState();
                }
            }
        }

        //  スキルレベルアップ素材要求待ち
        private void StateWaitSkillLevelUpMaterialRequest()
        {
        }

        //  スキルレベルアップ確認メッセージ
        private void StateSkillLevelUpConfirm()
        {
            // NONE until the user answers. The trade window is suspended rather than destroyed, so
            // the next level-up can resume it.
            UIFieldTrade.BUTTON_RESULT ret = _uiTradeMenu.getResult();
            if( ret != UIFieldTrade.BUTTON_RESULT.NONE ) {
                _uiTradeMenu.setSuspendImmediately();
                if( ret == UIFieldTrade.BUTTON_RESULT.YES ) {
                    // YES sends the inventory request and moves to WaitSkillLevelUpInventory. Any
                    // other answer returns to Update, which re-enables input.
                    SkillLevelUpInventory();
                }
                else {
                    SetState( StateId.Update );
                }
                return;
            }
        }

        //  スキルレベルアップ要求待ち
        private void StateWaitSkillLevelUpInventory()
        {
        }

        //  スキルレベルアップ警告メッセージ
        private void StateSkillLevelUpAlert()
        {
            // Two phases. First, any answer suspends the popup. Then, once suspension has finished
            // without closing the popup, the machine returns to Update, which restores control
            // that CreatePopup had disabled.
            if( _uiPopup.getSuspendFlag() ) {
                if( _uiPopup.getSuspendedFlagWithOutClosing() )    { SetState( StateId.Update );  }
            }
            else {
                int result = _uiPopup.getResult();
                if( result != -1 ) {
                    _uiPopup.setSuspendImmediately();
                }
            }
        }

        //  release display, and next none state
        private void StateRelease() {
            // Waits until every existing widget has finished its close animation before anything
            // is released.
            if( _uiHaveSkillList.IsAnimation() || 
                _uiSkillDeckList.IsAnimation() || 
                _uiSkillInfo.IsAnimation()     ||
                (_uiJobList  != null && _uiJobList.IsAnimation())  ||
                (_uiJobInfo  != null && _uiJobInfo.IsAnimation())
                ) {
                    return;
            }

            Release();

            // Hands control back to the side panel before reporting the menu finished through
            // Null.
            _fieldContext.uiField.uiImproveSidePanel.TotalizedEnableStatedChanged(true);
            SetState( StateId.Null );
        }
        //  メニュータイプ選択
        private void SelectMenu( MenuType menuType ) {
            // Each case decides which widgets open or close. The deck and level-up cases go
            // through ChangeCharacter, which sends the outgoing character's deck and refreshes the
            // lists. _menuType is assigned only after the refresh, which uses the menuType
            // argument instead.
            switch ( menuType ) {

            case MenuType.EditPlayerDeck:
                _uiSkillInfo.StartCloseAnimation();

                if(!_uiSkillDeckList.IsActive()) {
                    _uiSkillDeckList.StartOpenAnimation();
                }

                //  役職リスト
                if(_uiJobList != null && _uiJobList.IsActive()) {
                    _uiJobList.StartCloseAnimation();
                }
                if(_uiJobInfo != null && _uiJobInfo.IsActive()) {
                    _uiJobInfo.StartCloseAnimation();
                }

                // The player deck always edits the player, taken from save data.
                ChangeCharacter( menuType, _saveData.GetPlayer().id );
                _menuType = menuType;
                break;

            case MenuType.EditPartnerDeck:
                _uiSkillInfo.StartCloseAnimation();

                if (!_uiSkillDeckList.IsActive()) {
                    _uiSkillDeckList.StartOpenAnimation();
                }

                //  役職リスト
                if(_uiJobList != null && _uiJobList.IsActive()) {
                    _uiJobList.StartCloseAnimation();
                }
                if(_uiJobInfo != null && _uiJobInfo.IsActive()) {
                    _uiJobInfo.StartCloseAnimation();
                }

                // The partner deck edits the save data's partner.
                ChangeCharacter( menuType, _saveData.GetPartner().id );
                _menuType = menuType;
                break;

            case MenuType.SkillLevelUp:
                // Refreshes the list for the character current at this point. ChangeCharacter
                // below switches to the player, sending the partner's deck first if the partner
                // was current, and refreshes again.
                UpdateHaveSkillList( menuType );
                _uiSkillDeckList.StartCloseAnimation();
                _uiSkillInfo.StartCloseAnimation();

                //  役職リスト
                if(_uiJobList != null && _uiJobList.IsActive()) {
                    _uiJobList.StartCloseAnimation();
                }
                if(_uiJobInfo != null && _uiJobInfo.IsActive()) {
                    _uiJobInfo.StartCloseAnimation();
                }

                ChangeCharacter( menuType, _saveData.GetPlayer().id );
                _menuType = menuType;
                break;

            // The combo list works on the player's skills. The deck list and skill information are
            // closed, leaving only the have-skill list.
            case MenuType.SkillComboList:
                //  所持技リスト
                if( !_uiHaveSkillList.IsActive() )
                {
                    _uiHaveSkillList.StartOpenAnimation();
                }
                //  スキルデッキ
                if( _uiSkillDeckList.IsActive() )
                {
                    _uiSkillDeckList.StartCloseAnimation();
                }

                //  役職リスト
                if(_uiJobList != null && _uiJobList.IsActive()) {
                    _uiJobList.StartCloseAnimation();
                }
                if(_uiJobInfo != null && _uiJobInfo.IsActive()) {
                    _uiJobInfo.StartCloseAnimation();
                }

                ChangeCharacter( menuType, _saveData.GetPlayer().id );
                UpdateHaveSkillList( menuType );
                _uiSkillDeckList.StartCloseAnimation();
                _uiSkillInfo.StartCloseAnimation();

                _menuType = menuType;
                break;
            // The job menu closes all skill widgets and keeps the current character. UpdateJobList
            // may leave the machine in WaitJobListRequest until the job list arrives.
            case MenuType.JobSkillList:
                //  所持技リスト
                if (_uiHaveSkillList.IsActive()) {
                    _uiHaveSkillList.StartCloseAnimation();
                }
                //  スキルデッキ
                if (_uiSkillDeckList.IsActive()) {
                    _uiSkillDeckList.StartCloseAnimation();
                }
                //  スキル詳細
                if (_uiSkillInfo.IsActive()) {
                    _uiSkillInfo.StartCloseAnimation();
                }

                CreateJobList();
                CreateJobInfo();
                UpdateJobList(menuType);
                _menuType = menuType;
                break;
            case MenuType.Back:
                // Sends the deck and starts the release sequence. _menuType is not changed.
                BackRootMenu();

                break;

            default:    break;
            }
        }

        /// <summary>
        /// Chooses the list content for the three skill menus. For any other type it still starts
        /// the open animation and highlights the button.
        /// </summary>
        private void UpdateHaveSkillList( MenuType menuType ) {
            if( menuType == MenuType.EditPartnerDeck || menuType == MenuType.EditPlayerDeck ) {
                _uiHaveSkillList.UpdateList( LegacyUIHaveSkillList.ListType.EditDeck, _currentCharacterStatus, _currentCharacterData );
            }
            else if( menuType == MenuType.SkillLevelUp ) {
                _uiHaveSkillList.UpdateList( LegacyUIHaveSkillList.ListType.SkillLevelUp, _currentCharacterStatus, _currentCharacterData );
            }
            else if( menuType == MenuType.SkillComboList ) {
                _uiHaveSkillList.UpdateList( LegacyUIHaveSkillList.ListType.SkillComboList, _currentCharacterStatus, _currentCharacterData );
            }

            _uiHaveSkillList.StartOpenAnimation();

            // Keeps the side-panel highlight in step with the shown submenu.
            _fieldContext.uiField.uiImproveSidePanel.GetCurrentSidePanel().SelectButton((int)menuType);
        }

        private void UpdateDeckList( MenuType menuType ) {
            // Rebuilds the deck slots from the current character's current deck.
            _uiSkillDeckList.UpdateList( _currentCharacterStatus, _currentCharacterData, _masterDatas );
            if( _changeDeckEnabled ) {
                _uiSkillDeckList.SetCurrentDeck( _currentCharacterStatus );
            }
        }

        private void UpdateJobList( MenuType menuType ) {
            // When the job data is flagged for update, the list is requested from the server and
            // input is disabled. OnRecvJobListEvent then fills the data, opens the list and
            // returns to Update. Otherwise the cached data is shown at once.
            if(_currentCharacterStatus.jobData.updateJobList) {
                //  サーバへ取得要求
                _fieldContext.sendBuffer.SendAvailableJob();
                _uiObserver.setEnableControl( false );

                SetState( StateId.WaitJobListRequest );
            }
            else {
                _uiJobList.UpdateJobSkillList(_currentCharacterStatus.jobData);
                _uiJobList.StartOpenAnimation();
            }

            _fieldContext.uiField.uiImproveSidePanel.GetCurrentSidePanel().SelectButton((int)menuType);
        }

        //  キャラクター変更
        private void ChangeCharacter( MenuType menuType, int characterId )
        {
            // The current character's deck is sent before switching, so its edits go out. Choosing
            // the same character sends nothing and only refreshes the lists.
            if( _currentCharacterData.id != characterId ) {
                SendSkillDeck();
                _currentCharacterData = _saveData.GetCharacterData( characterId );
                _currentCharacterStatus = _saveData.GetCharacterStatus( characterId );
            }

            UpdateHaveSkillList( menuType );
            UpdateDeckList( menuType );
        }

        //  デッキ変更
        private void ChangeDeck( UISkillListData skillData, bool set ) {
            // Edits the current deck's skillIds array in place. A slot value of 0 or less counts
            // as empty, and the change reaches the server only through a later SendSkillDeck.
            var skillDeck = _currentCharacterStatus.statusSkill.GetCurrentSkillDeck();

            if( set ) {
                // Fills the first empty slot, so [5,0,0] with skill 7 becomes [5,7,0]. With no
                // empty slot, the deck is left unchanged.
                for ( int i = 0; i < skillDeck.skillIds.Length; i++ ) {
                    if ( skillDeck.skillIds[i] <= 0 ) {
                        skillDeck.skillIds[i] = skillData.uniqueData.uniqueId;
                        break;
                    }
                }
            }
            else {
                // Finds the skill among all slots but the last, shifts the later slots left, and
                // then zeroes the last slot. [5,7,9,8] minus 7 becomes [5,9,8,0]. [5,7,9,8] minus
                // 8 matches nothing in the loop, and the final zeroing gives [5,7,9,0].
                for( int i = 0; i < skillDeck.skillIds.Length - 1; i++ ) {
                    if( skillData.uniqueData.uniqueId == skillDeck.skillIds[i] ) {
                        for( int idx = i; idx < skillDeck.skillIds.Length - 1; idx++ ) {
                            skillDeck.skillIds[idx] = skillDeck.skillIds[idx + 1];
                        }
                        break;
                    }
                }
                skillDeck.skillIds[skillDeck.skillIds.Length - 1] = 0;
            }
        }

        //  カレントデッキ
        private void ChangeCurrentDeck( int page )
        {
            // The deck being left is sent first.
            SendSkillDeck();
            int currentSkillDeckIndex = _currentCharacterStatus.statusSkill.currentSkillDeckIndex;
            int max = _currentCharacterStatus.statusSkill.skillDecks.Length - 1;
            // Clamped to the available decks: with 3 decks, max is 2, so page +1 from index 2
            // stays at 2, though the send and refresh still happen.
            currentSkillDeckIndex = Mathf.Clamp( currentSkillDeckIndex + page, 0, max );
            _currentCharacterStatus.statusSkill.currentSkillDeckIndex = currentSkillDeckIndex;
            UpdateHaveSkillList( _menuType );
            UpdateDeckList( _menuType );
        }

        //  ルートメニュー戻る
        private void BackRootMenu()
        {
            SendSkillDeck();

            // Input stays disabled while the widgets close. StateRelease then releases them and
            // gives control back to the side panel.
            _uiObserver.setEnableControl( false );
            _fieldContext.uiField.uiImproveSidePanel.PopPanel();
            if( _uiHaveSkillList.IsActive() ) {
                _uiHaveSkillList.StartCloseAnimation();
            }
            if( _uiSkillDeckList.IsActive() ) {
                _uiSkillDeckList.StartCloseAnimation();
            }
            if( _uiSkillInfo.IsActive() ) {
                _uiSkillInfo.StartCloseAnimation();
            }
            if(_uiJobList != null && _uiJobList.IsActive()) {
                _uiJobList.StartCloseAnimation();
            }
            if(_uiJobInfo != null && _uiJobInfo.IsActive()) {
                _uiJobInfo.StartCloseAnimation();
            }
            SetState( StateId.Release );
        }

        //  スキルデッキ送信
        private void SendSkillDeck()
        {
            var sskillDeck = _currentCharacterStatus.statusSkill.GetCurrentSkillDeck();
            // The deck sent is the current deck of the current character, under its current deck
            // index.
            _fieldContext.sendBuffer.SendDeckChoice( _currentCharacterData.id,
                                                     _currentCharacterStatus.statusSkill.currentSkillDeckIndex,
                                                     _currentCharacterStatus.statusSkill.currentSkillDeckIndex,
                                                     sskillDeck );
        }

        //  デッキの枚数確認
        private bool CheckDeckCount() {
            // Counts slots holding a positive id. At least 6 are needed, so a deck with 5 filled
            // slots fails, and leaving the deck or menu shows the deck-count alert.
            var skillDeck = _currentCharacterStatus.statusSkill.GetCurrentSkillDeck();

            int count = 0;
            for ( int i = 0; i < skillDeck.skillIds.Length; i++ ) {
                if ( skillDeck.skillIds[i] > 0 ) {
                    count++;
                }
            }

            return count >= 6;
        }

        //  ポップアップ作成
        private void CreatePopup( string title, string msg )
        {
            if( _uiPopup == null ) {
                // The OK button label is message 101 of the common messages. Alert-back is enabled
                // on the new popup.
                _uiPopup        = UIPopupWindow.createNewPopupWindowWithOK( title, msg, _message.commonMessage.GetMessage(101) );
                _uiPopup.setEnableAlertBack( true );
                UIGlobal.uiManager.instantiateAndAdd( _uiPopup );
            }
            else {
                _uiPopup.setTitle( title );
                _uiPopup.setText( msg );
                _uiPopup.resume();
            }
            // Control stays disabled until StatePopup gets result 0 or StateSkillLevelUpAlert
            // returns to Update.
            _uiObserver.setEnableControl( false );
        }

        //  デッキチェンジサポートチェック
        private bool IsChangeDeckSupport() {
            return true;
        }

        //  全体有効無効切り替え
        public void SetEnabled(bool enable) {
            _fieldContext.uiField.uiImproveSidePanel.TotalizedEnableStatedChanged( enable );
            _uiHaveSkillList.SetEnableControl( enable );
            _uiSkillDeckList.SetEnableControl( enable );
            _uiSkillInfo.SetEnableControl( enable );
            if(_uiJobList != null) {
                _uiJobList.SetEnableControl( enable );
            }
            if(_uiJobInfo != null) {
                _uiJobInfo.SetEnableControl( enable );
            }
        }

        //
        //  PointerUp
        //

        //  ルートメニュー　ボタンタップ
        private void OnPointerUpMenu( int tag ) {
            // Like OnPointerUpMenuButton, but it does not update the side-panel highlight.
            if( !CheckDeckCount() ) { TransitionAlertDeckCount();   return; }

            MenuType pointerMenuType = (MenuType)tag;
            if( pointerMenuType != MenuType.Back && pointerMenuType == _menuType )  { return; }
  
            SoundManager.PlaySE( (int)SoundEffectManager.ID.SE_CHA_SELECT );
            SelectMenu( (MenuType)tag );
        }

        /// <summary>
        /// Side-panel callback. A tap is refused while the deck holds fewer than 6 skills. Tapping
        /// the already-selected entry is ignored unless it is Back.
        /// </summary>
        public void OnPointerUpMenuButton(ImproveUISidePanel panel, int tag) {
            if( !CheckDeckCount() ) { TransitionAlertDeckCount();   return; }

            MenuType pointerMenuType = (MenuType)tag;
            if( pointerMenuType != MenuType.Back && pointerMenuType == _menuType )  { return; }
  
            SoundManager.PlaySE( (int)SoundEffectManager.ID.SE_CHA_SELECT );
            SelectMenu( (MenuType)tag );
            panel.SelectButton( tag );
        }

        //  メニュー下段の戻るボタン
        public void OnPointerUpMenuBackButton( bool close ) {
            // Leaving the menu also needs a full deck.
            if( !CheckDeckCount() ) { TransitionAlertDeckCount(); }
            else {
                SoundManager.PlaySE( (int)SoundEffectManager.ID.SE_OK );
                BackRootMenu();
            }
        }

        //  所持技リストの　装備、装着を解除、成長ボタンをタップ
        private void OnPointerUpHaveSkillListButton( LegacyUIHaveSkillListButton.ButtonType buttonType,
                                                     UISkillListData skillData ) {
            // Stored for the level-up requests and the inventory response that follow.
            _currentSkillData = skillData;
            switch( _menuType ) {
            case MenuType.EditPlayerDeck:
            case MenuType.EditPartnerDeck:
                // The Set button equips the skill and any other button unequips it. The have-skill
                // list and deck list are then refreshed to match the edited slots.
                if( buttonType == LegacyUIHaveSkillListButton.ButtonType.Set )      { ChangeDeck( skillData, true );    SoundManager.PlaySE( (int)SoundEffectManager.ID.SE_CHA_SELECT );    }
                else                                                    { ChangeDeck( skillData, false );   SoundManager.PlaySE( (int)SoundEffectManager.ID.SE_OK );    }
                _uiHaveSkillList.ChangeEquip( skillData );
                UpdateDeckList( _menuType );
                break;

            case MenuType.SkillLevelUp:
                _uiHaveSkillList.SelectItem( skillData );
                // Sends the material request and parks the machine in
                // WaitSkillLevelUpMaterialRequest.
                SkillLevelUpMaterialRequest();
                SoundManager.PlaySE( (int)SoundEffectManager.ID.SE_CHA_SELECT );
                break;

            default:    break;
            }
        }

        //  所持技リストのアイテムをタップしたとき
        private void OnPointerUpHaveSkillListSelected( UISkillListData skillData ) {
            switch( _menuType ) {
            case MenuType.EditPlayerDeck:
            case MenuType.EditPartnerDeck:
                // The information panel uses the LevelUp layout only in the level-up menu. The
                // deck and combo menus use Normal.
                _uiSkillInfo.SetSkillData( LegacyUISkillInformation.InfoType.Normal, skillData, _masterDatas, _userData.inventory );
                break;

            case MenuType.SkillLevelUp:
                _uiSkillInfo.SetSkillData( LegacyUISkillInformation.InfoType.LevelUp, skillData, _masterDatas, _userData.inventory );
                break;

            case MenuType.SkillComboList:
                _uiSkillInfo.SetSkillData(LegacyUISkillInformation.InfoType.Normal, skillData, _masterDatas, _userData.inventory);
                break;

            default:    break;
            }

            SoundManager.PlaySE( (int)SoundEffectManager.ID.SE_CHA_SELECT );

            if( !_uiSkillInfo.IsActive() ) {
                _uiSkillInfo.StartOpenAnimation();
            }
        }

        //  所持技リストのアイテムの選択を解除したとき
        private void OnPointerUpHaveSkillListDeselection( UISkillListData skillData, bool selected ) {
            // Only a deselection that leaves nothing selected closes the information panel.
            if( !selected ) {
                SoundManager.PlaySE( (int)SoundEffectManager.ID.SE_OK );

                _uiSkillInfo.StartCloseAnimation();
            }
        }

        //  スキルデッキアイテムをタップした
        private void OnPointerUpSkillDeckList( UISkillListData skillData ) {
            SoundManager.PlaySE( (int)SoundEffectManager.ID.SE_CHA_SELECT );

            //  検索リストのフィルター解除
            if( _skillFilter.Length > 0 ) {
                _skillFilter = new SortFilterTypeData[0];
                _uiHaveSkillList.SetFilterList( _skillFilter );
                _uiHaveSkillList.UpdateList();
            }

            _uiHaveSkillList.SelectSkill( skillData );
        }

        //  所持技リストフィルターボタンをタップした
        private void OnPointerUpHaveSkillFilterButton() {
            // Built on the popup canvas the first time and reused afterwards. It is loaded with
            // the last applied filter, and the panels are disabled until StateUpdate handles the
            // result.
            if( _uiSkillFilterPopup == null ) {
                _uiSkillFilterPopup = new LegacyUISortFilterSkill( SortFilterTypeCategory.Filter,
                                                                   UICanvasManager.getInstance().getCanvas( UICANVAS_ID.UIFIELDMENUPOPUP ),
                                                                   _message, _uiCreator );
            }
            _uiSkillFilterPopup.CreateSkillFilterText();
            _uiSkillFilterPopup.SetFilterData( _skillFilter );
            _uiSkillFilterPopup.Open();
            SetEnabled( false );
        }

        //  所持技リストソートボタンをタップした
        private void OnPointerUpHaveSkillSortButton() {
            if( _uiSkillSortPopup == null ) {
                _uiSkillSortPopup = new LegacyUISortFilterSkill( SortFilterTypeCategory.Sort,
                                                                 UICanvasManager.getInstance().getCanvas( UICANVAS_ID.UIFIELDMENUPOPUP ),
                                                                 _message,  _uiCreator );
            }
            _uiSkillSortPopup.CreateSkillSortText();
            // Preselects the sort type the list is currently using.
            _uiSkillSortPopup.SetSelectedIndexByTag( (int)_uiHaveSkillList.GetSortType() );
            _uiSkillSortPopup.Open();
            SetEnabled( false );
        }

        //  役職リストのアイテムをタップしたとき
        private void OnPointerUpJobListSelected(UIJobListData jobData, bool selectFirst) {
            // An automatic first selection updates the information panel without playing the
            // select sound.
            if(!selectFirst) {
                SoundManager.PlaySE((int)SoundEffectManager.ID.SE_CHA_SELECT);
            }

            _uiJobInfo.SetJobData(jobData, _masterDatas);

            if(!_uiJobInfo.IsActive()) {
                _uiJobInfo.StartOpenAnimation();
            }
        }

        //  役職リストのアイテムの選択を解除したとき
        private void OnPointerUpJobListDeselection(UIJobListData jobData, bool selected) {
            if(!selected) {
                SoundManager.PlaySE((int)SoundEffectManager.ID.SE_OK);

                _uiJobInfo.StartCloseAnimation();
            }
        }

        //  役職リストフィルターボタンをタップした
        private void OnPointerUpJobFilterButton() {
            // Built once on the popup canvas like the skill filter, and loaded with the last job
            // filter.
            if (_uiJobFilterPopup == null) {
                _uiJobFilterPopup = new LegacyUISortFilterJob(SortFilterTypeCategory.Filter,
                    UICanvasManager.getInstance().getCanvas( UICANVAS_ID.UIFIELDMENUPOPUP), 
                    _message, 
                    _uiCreator);
            }

            _uiJobFilterPopup.CreateJobFilterText();
            _uiJobFilterPopup.SetFilterData( _jobFilter );
            _uiJobFilterPopup.Open();
            SetEnabled( false );
        }

        //
        //  要求、応答
        //

        //  スキルレベルアップ素材要求
        private void SkillLevelUpMaterialRequest()
        {
            //  素材要求送信
            _fieldContext.sendBuffer.SendSkillLevelUpTrade( _currentCharacterData.id, _currentSkillData.uniqueData.uniqueId );
            // Input stays disabled through the whole level-up exchange until the machine returns
            // to Update.
            _uiObserver.setEnableControl( false );
            SetState( StateId.WaitSkillLevelUpMaterialRequest );
        }

        //  アイテム交換
        public void OnRecvTradeEventForSkillLevelUp( TradeEvent packet )
        {
            // On OK the trade window is created or resumed, filled with the packet's trade data,
            // and handled by StateSkillLevelUpConfirm.
            if( packet.responseCode == TradeEventResponseCode.OK ) {
                if( _uiTradeMenu == null ) {
                    _uiTradeMenu        = new UIFieldTrade( UICanvasManager.getInstance().getCanvas( UICANVAS_ID.UIFIELDTRADE ), _message, _masterDatas );
                    _uiTradeMenu.setEnableAlertBack( true );
                    UIGlobal.uiManager.instantiateAndAdd( _uiTradeMenu );
                }
                else {
                    _uiTradeMenu.resume();
                }
                _uiTradeMenu.setTradeData( packet );

                SetState( StateId.SkillLevelUpConfirm );
            }
            else {
                int messageCode = -1;
                switch( packet.responseCode ) {
                // Only this failure has a message, id 202 of the skill-menu messages. Other
                // failures return straight to Update without a popup.
                case TradeEventResponseCode.NotFoundSkillLevelUpId            : messageCode = 202;     break;
                }
                if( messageCode != -1 ) {
                    string message = _message.skillMenuMessage.GetMessage( messageCode );
                    CreatePopup( string.Empty, message );
                    SetState( StateId.SkillLevelUpAlert );
                }
                else {
                    SetState( StateId.Update );
                }
            }
        }

        //  スキルレベルアップインベントリ確認要求
        private void SkillLevelUpInventory()
        {
            //  挑戦するボタンを押したのでインベントリチェック
            _fieldContext.sendBuffer.SendSkillLevelUpInventory( _currentCharacterData.id, _currentSkillData.uniqueData.uniqueId );
            SetState( StateId.WaitSkillLevelUpInventory );
        }

        //  スキルレベルアップインベントリ更新
        public void OnRecvInventoryUpdateEventForSkillLevelUp( InventoryUpdateEvent packet )
        {
            if( packet.responseCode == InventoryUpdateResponseCode.Success ) {
                // The packet's tradeSubId is used as the character id and tradeId as the skill id.
                int id      = packet.tradeSubId;
                int skillId = packet.tradeId;
                CharacterStatus characterStatus = _saveData.GetCharacterStatus( id );
                characterStatus.statusSkill.SkillLevelUp( skillId, 1 );
                // The skill level is also raised by 1 in the partner's status.
                CharacterStatus characterStatusPartner = _saveData.GetCharacterStatus( _saveData.GetPartner().id );
                characterStatusPartner.statusSkill.SkillLevelUp( skillId, 1 );


                // The list item and information panel are refreshed from _currentSkillData, which
                // the list button tap set.
                _uiHaveSkillList.UpdateListItem( _currentSkillData );

                _uiSkillInfo.SetSkillData( LegacyUISkillInformation.InfoType.LevelUp, _currentSkillData, _masterDatas, _userData.inventory );
                _uiSkillInfo.StartLevelUpAnimation();
                _fieldContext.missionManager.CountProgress(MissionAchievementMissionCategory.BuidUpSkill, 1);

                SoundManager.PlaySE( 1006 );

                // The effect, suspended since Init, is resumed, and LocateObjects places it beside
                // the skill information.
                _uiSuccessEffect.setSuspendImmediately();
                _uiSuccessEffect.resume();
                LocateObjects();

                SetState( StateId.Update );
            }
            else {
                int messageCode = -1;
                // Money and material failures use the field messages. The two skill-specific
                // failures switch to the skill-menu messages. An unmapped code returns to Update
                // with no popup.
                Message message = _message.fieldMessage;
                switch( packet.responseCode ) {
                case InventoryUpdateResponseCode.NotEnoughMoney             : messageCode = 902;    break;
                case InventoryUpdateResponseCode.NotEnoughMaterial          : messageCode = 903;    break;
                case InventoryUpdateResponseCode.NotFoundSkillLevelUpId     :
                    message = _message.skillMenuMessage; messageCode = 202;    break;
                case InventoryUpdateResponseCode.FailSkillLevelUp           :
                    message = _message.skillMenuMessage; messageCode = 201;    break;
                }
                if( messageCode != -1 ) {
                    string text = message.GetMessage( messageCode );
                    CreatePopup( string.Empty, text );
                    SetState( StateId.SkillLevelUpAlert );
                }
                else {
                    SetState( StateId.Update );
                }
            }
        }

        public void OnRecvJobListEvent(JobListEvent packet) {
            // Loads the job data from the packet, then shows the list and returns to Update, which
            // re-enables the input disabled by UpdateJobList.
            _currentCharacterStatus.jobData.FromPacket(packet);

            _uiJobList.UpdateJobSkillList(_currentCharacterStatus.jobData);
            _uiJobList.StartOpenAnimation();
            SetState(StateId.Update);
        }
    }
}
