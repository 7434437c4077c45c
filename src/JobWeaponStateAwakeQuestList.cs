/*
 * Runs the awake quest list inside the job weapon menu. Begin wires the quest list callbacks,
 * clears the information panel by passing null, fills the list as the Awake type and opens it if
 * it is closed. Tapping a quest without isOffer while in Update opens a yes/no popup. Yes passes
 * through WaitConnection, which within one frame opens an OK popup and moves to Result; dismissing
 * that popup returns to Update. No request is sent, and both packet handlers are empty.
 */
using UnityEngine;
using Protocols;

namespace Briletro
{
    public class JobWeaponStateAwakeQuestList : IJobWeaponMenuState
    {
        enum StateId
        {
            None = 0,
            Update,
            Confirm,
            WaitConnection,
            Result,
        }

        /// <summary>
        /// Defaults to None (0) until Begin; Update has no case for it.
        /// </summary>
        StateId _state;
        JobWeaponMenuContext _context;
        UIJobWeaponMenu _uiMenu;
        UIControllableObserver _uiObserver;


        public JobWeaponStateAwakeQuestList(JobWeaponMenuContext context, UIJobWeaponMenu uiMenu, UIControllableObserver uiObserver)
        {
            _context = context;
            _uiMenu = uiMenu;
            _uiObserver = uiObserver;
        }

        public void Begin()
        {
            _uiMenu.jobQuestList.animationEndCallBack = OnAnimationEndQuestList;
            _uiMenu.jobQuestList.pointerUpCallBack = OnPointerUpJobWeaponAwakeQuestList;

            _uiMenu.OnPointerUpJobWeaponListForInfomation(null);
            _uiMenu.jobQuestList.UpdateList(LegacyUIJobWeaponQuestList.ListType.Awake);

            _uiMenu.jobWeaponInfomation.SetActiveMaterialList(false);
            _uiMenu.jobWeaponInfomation.SetActiveStatusList(true);

            // Controls stay disabled until OnAnimationEndQuestList runs at the end of the open
            // animation.
            if (!_uiMenu.jobQuestList.IsOpen())
            {
                _uiMenu.jobQuestList.StartOpenAnimation();
                _uiObserver.setEnableControl(false);
            }

            SetState(StateId.Update);
        }

        public void End()
        {
            _uiMenu.jobQuestList.animationEndCallBack = null;
            _uiMenu.jobQuestList.pointerUpCallBack = null;

            SetState(StateId.None);
        }

        public void Update()
        {
            // The quest list updates every frame, whatever the state.
            _uiMenu.jobQuestList.Update();

            switch (_state)
            {
                case StateId.Update: StateUpdate(); break;
                case StateId.Confirm: StateConfirm(); break;
                case StateId.WaitConnection: StateWaitConnection(); break;
                case StateId.Result: StateResult(); break;
            }
        }

        void SetState(StateId state)
        {
            _state = state;
        }

        void StateUpdate()
        {
        }

        void StateConfirm()
        {
            _uiMenu.popupNoYes.Update();
            // -1 means no answer yet; 1 means yes, and any other answer returns to Update.
            int result = _uiMenu.popupNoYes.getResult();

            if (result != -1)
            {
                _uiMenu.popupNoYes.setSuspendImmediately();

                if (result == 1)
                {
                    SetState(StateId.WaitConnection);
                }else
                {
                    SetState(StateId.Update);
                }
            }
        }

        void StateWaitConnection()
        {
            // Runs for only one frame: it opens the OK popup and moves to Result at once.
            _uiMenu.CreateOKPopup("TODO:", "クエストを受注しました\n\nジョブ名専用武器種\n武器名");
            SetState(StateId.Result);
        }

        void StateResult()
        {
            _uiMenu.popupOK.Update();
            int result = _uiMenu.popupOK.getResult();

            if (result != -1)
            {
                _uiMenu.popupOK.setSuspendImmediately();
                SetState(StateId.Update);
            }
        }

        void OnPointerUpJobWeaponAwakeQuestList(UIJobWeaponQuestData data)
        {
            // Quests with isOffer set are ignored. The Update check keeps a second popup from
            // opening while a confirmation or result popup is showing.
            if(data.isOffer)
            {
            }else if (_state == StateId.Update)
            {
                _uiMenu.CreateNoYesPopup("TODO;確認", "以下のジョブ武器クエストを受注します\nよろしいですか？\n\nジョブ名専用武器種\n武器名");
                SetState(StateId.Confirm);
            }
        }

        public void OnPointerUpJobWeaponList(UIJobWeaponItemData data, LegacyUIJobWeaponItem.PushedButtonType pusshedButtonType) { }

        void OnAnimationEndQuestList()
        {
            _uiObserver.setEnableControl(true);
        }

        // パケット受信
        public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet) { }

        // パケット受信
        public void OnRecvJobWeaponEvent(JobWeaponEvent packet) { }
    }
}
