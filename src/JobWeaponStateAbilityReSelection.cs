/*
 * Drives, one frame at a time, the flow that re-rolls one ability on a weapon. The player picks a
 * weapon, then one of its abilities, then a group to draw from, and confirms. A start request goes
 * out, the server's candidate is shown for a keep-or-replace choice, that choice is sent, and the
 * outcome is shown. Begin wires the list pointer callbacks and End clears them; in between, Update
 * dispatches on _state each frame. The pointer callbacks fill the shared _reSelectionAbilityData
 * in order (weapon, then ability, then group), and the send methods read it later. Server replies
 * enter through OnRecvJobWeaponEvent, which advances _state.
 */
using UnityEngine;
using Protocols;

namespace Briletro
{
    public class JobWeaponStateAbilityReSelection : IJobWeaponMenuState
    {
        /// <summary>
        /// Update means browsing the weapon list; the later values follow the popups and the two
        /// server round trips in the order they happen.
        /// </summary>
        enum StateId
        {
            None = 0,
            Update,
            AbilitySelect,
            AbilityGroupSelect,
            AbilityCheck,
            ConfirmBeforeSelection,
            WaitConnection,
            ConfirmAfterSelection,
            WaitConnectionResult,
            Result,
        }

        /// <summary>
        /// Stays None until Begin; the Update switch has no case for None, so only the information
        /// panel keeps updating.
        /// </summary>
        StateId _state = StateId.None;
        JobWeaponMenuContext _context;
        UIJobWeaponMenu _uiMenu;
        UIControllableObserver _uiObserver;

        /// <summary>
        /// Effect id of the candidate from the start reply; SendAbilityReSelectionConfirm sends it
        /// when the player accepts and then resets it to 0.
        /// </summary>
        int _reSelectionCandidateAbility;

        /// <summary>
        /// A single instance reused across runs: the callbacks overwrite its fields one step at a
        /// time, and End does not clear them.
        /// </summary>
        ReSelectionAbilityData _reSelectionAbilityData = new ReSelectionAbilityData();

        class ReSelectionAbilityData
        {
            public UIJobWeaponItemData jobWeaponData;
            public UIJobWeaponAbilityData abilityData;
            public JobWeaponAbilityGroup group;
        }

        public JobWeaponStateAbilityReSelection(JobWeaponMenuContext context, UIJobWeaponMenu uiMenu, UIControllableObserver uiObserver)
        {
            _context = context;
            _uiMenu = uiMenu;
            _uiObserver = uiObserver;
        }

        public void Begin()
        {
            // The weapon, group and ability lists report taps through these callbacks, and each
            // callback also advances _state.
            _uiMenu.jobWeaponList.pointerUpCallBack = OnPointerUpJobWeaponList;
            _uiMenu.jobWeaponList.animationEndCallBack = OnAnimationEndJobWeaponList;
            _uiMenu.jobAbilityGroupList.pointerUpCallBack = OnPointerUpJobWeaponAbilityGroupList;

            _uiMenu.jobAbilityList.pointerUpCallBack = OnPointerUpJobWeaponEnchantedAbilityList;

            _uiMenu.jobWeaponList.SetListType(LegacyUIJobWeaponItemList.ListType.ReSelection);
            _uiMenu.jobWeaponList.SelectItemFirst();

            // While the open animation plays, controls stay disabled until
            // OnAnimationEndJobWeaponList turns them back on.
            if (!_uiMenu.jobWeaponList.IsOpen())
            {
                _uiMenu.jobWeaponList.StartOpenAnimation();
                _uiObserver.setEnableControl(false);
            }

            _uiMenu.jobWeaponInfomation.SetActiveStatusList(true);
            _uiMenu.jobWeaponInfomation.SetActiveAbilityList(true);
            _uiMenu.jobWeaponInfomation.SetActiveMaterialList(false);
            _uiMenu.jobWeaponInfomation.SetActiveButton(false);
            _uiMenu.jobWeaponInfomation.SetAbilityListHighlight(0);

            SetState(StateId.Update);
        }

        public void End()
        {
            // Detaching the callbacks stops the shared lists from calling into this state once
            // another state takes over the menu.
            _uiMenu.jobWeaponList.pointerUpCallBack = null;
            _uiMenu.jobWeaponList.animationEndCallBack = null;
            _uiMenu.jobAbilityGroupList.pointerUpCallBack = null;
            _uiMenu.jobAbilityList.pointerUpCallBack = null;

            _uiMenu.jobWeaponInfomation.SetAbilityListHighlight(0);

            SetState(StateId.None);
        }

        public void Update()
        {
            // The information panel updates every frame in every state, including None.
            _uiMenu.jobWeaponInfomation.Update();

            switch (_state)
            {
                case StateId.Update: StateUpdate(); break;
                case StateId.AbilitySelect: StateAbilitySelect(); break;
                case StateId.AbilityGroupSelect: StateAbilityGroupSelect(); break;
                case StateId.AbilityCheck: StateAbilityCheck(); break;
                case StateId.ConfirmBeforeSelection: StateConfirmBeforeSelection(); break;
                case StateId.WaitConnection: StateWaitConnection(); break;
                case StateId.ConfirmAfterSelection: StateConfirmAfterSelection(); break;
                case StateId.WaitConnectionResult: StateWaitConnectionResult(); break;
                case StateId.Result: StateResult(); break;
            }
        }

        void SetState(StateId state)
        {
            _state = state;
        }

        void StateUpdate()
        {
            _uiMenu.jobWeaponList.Update();
        }

        void StateAbilitySelect()
        {
            _uiMenu.jobAbilityList.Update();

            // Going back from the ability list reopens the weapon list and blocks input until that
            // list's animation-end callback re-enables control.
            if (_uiMenu.jobAbilityList.GetIsBackButtonPushedFlag() || KeyConfig.ActionBackDown())
            {
                SoundManager.PlaySE(1001);

                _uiMenu.jobWeaponList.StartOpenAnimation();
                _uiMenu.jobAbilityList.StartCloseAnimation();

                _uiMenu.jobWeaponInfomation.SetActiveAbilityList(true);
                _uiMenu.jobWeaponInfomation.SetActiveMaterialList(false);

                _uiObserver.setEnableControl(false);

                SetState(StateId.Update);
            }
        }

        void StateAbilityGroupSelect()
        {
            _uiMenu.jobAbilityGroupList.Update();

            // Going back from the group list rebuilds the ability list from the weapon now in the
            // information panel, then returns to AbilitySelect.
            if (_uiMenu.jobAbilityGroupList.GetIsBackButtonPushedFlag() || KeyConfig.ActionBackDown())
            {
                SoundManager.PlaySE(1001);
                UIJobWeaponItemData data = _uiMenu.jobWeaponInfomation.GetItemData();
                var list = data.GetAbilityData(_context.masterDatas);
                
                _uiMenu.jobAbilityList.UpdateList(list);

                _uiMenu.jobAbilityList.StartOpenAnimation();
                _uiMenu.jobAbilityGroupList.StartCloseAnimation();

                _uiMenu.jobWeaponInfomation.SetActiveAbilityList(false);
                _uiMenu.jobWeaponInfomation.SetActiveMaterialList(true);
                _uiMenu.jobWeaponInfomation.SetAbilityListHighlight(0);

                SetState(StateId.AbilitySelect);
            }
        }

        void StateAbilityCheck()
        {
            _uiMenu.jobAbilityList.Update();

            // Going back reopens the group list and hides the panel button, which
            // OnPointerUpJobWeaponAbilityGroupList had enabled.
            if (_uiMenu.jobAbilityList.GetIsBackButtonPushedFlag() || KeyConfig.ActionBackDown())
            {
                SoundManager.PlaySE(1001);

                _uiMenu.jobAbilityList.StartCloseAnimation();

                _uiMenu.jobAbilityGroupList.UpdateList();
                _uiMenu.jobAbilityGroupList.StartOpenAnimation();

                _uiMenu.jobWeaponInfomation.SetActiveAbilityList(false);
                _uiMenu.jobWeaponInfomation.SetActiveMaterialList(true);
                _uiMenu.jobWeaponInfomation.SetActiveButton(false);

                SetState(StateId.AbilityGroupSelect);
            }

            // The panel button opens the confirmation popup, built from the passive name for
            // abilityData.id and the value of the first entry in its effect list.
            if (_uiMenu.jobWeaponInfomation.GetButtonPushedFlag())
            {
                SoundManager.PlaySE(1004);
                string textTmp = "TODO:素材アイテムを消費して★<x0>アビリティを再抽選しますか？\n※再抽選されたアビリティ決定後に\nアビリティが選べます\n\n元のアビリティ:<x1>";
                string abilityCategoryNameTmp = _context.masterDatas.masterJobWeaponPassiveData.GetById(_reSelectionAbilityData.abilityData.id).name;
                var abilityEffectList = _context.masterDatas.masterAbilityEffectData.GetById(_reSelectionAbilityData.abilityData.abilityEffectId);
                string effectValueTmp = UIPassiveList.GetAbillityEffectValue(abilityEffectList[0], _context.messageResource);
                // Passes the learning level and the combined name plus value as the replacement
                // arguments, in the same order as the template's <x0> and <x1> markers.
                textTmp = TextUtil.Replace(textTmp, _reSelectionAbilityData.abilityData.learningLevel.ToString(), abilityCategoryNameTmp + effectValueTmp);
                _uiMenu.CreateNoYesPopup("TODO;確認", textTmp);

                SetState(StateId.ConfirmBeforeSelection);
            }
        }

        void StateConfirmBeforeSelection()
        {
            _uiMenu.popupNoYes.Update();
            // A result of -1 means the popup has no answer yet, and 1 means yes.
            int result = _uiMenu.popupNoYes.getResult();

            if (result != -1)
            {
                // The popup is closed before branching, so it closes on either answer.
                _uiMenu.popupNoYes.setSuspendImmediately();

                if (result == 1)
                {
                    // Yes sends the start request built from _reSelectionAbilityData and shows the
                    // connecting icon; any other answer returns to AbilityCheck.
                    SendAbilityReSelectionStart(_reSelectionAbilityData);
                    _context.fieldContext.connectingIcon.Show();
                    SetState(StateId.WaitConnection);
                }
                else
                {
                    SetState(StateId.AbilityCheck);
                }
            }
        }

        void StateWaitConnection()
        {
            // The start reply on success moves straight to ConfirmAfterSelection. On failure it
            // only opens an OK popup, and this branch returns to AbilityCheck once that popup is
            // answered. popupOK is polled only when non-null.
            if(_uiMenu.popupOK != null)
            {
                _uiMenu.popupOK.Update();
                int result = _uiMenu.popupOK.getResult();

                if (result != -1)
                {
                    SetState(StateId.AbilityCheck);
                }
            }
        }

        void StateConfirmAfterSelection()
        {
            _uiMenu.popupNoYes.Update();
            int result = _uiMenu.popupNoYes.getResult();

            if (result != -1)
            {
                _uiMenu.popupNoYes.setSuspendImmediately();
                // Yes (1) keeps the new candidate; any other answer still sends a confirm request,
                // but with the original effect id.
                bool isChange = (result == 1) ? true : false;
                SendAbilityReSelectionConfirm(isChange);
                _context.fieldContext.connectingIcon.Show();
                SetState(StateId.WaitConnectionResult);
            }
        }

        void StateWaitConnectionResult()
        {
            // Here an OK popup comes from a failed confirm reply, because a successful one moves
            // to Result. Dismissing the popup resets the menu to weapon-list browsing with a
            // refreshed list.
            if (_uiMenu.popupOK != null)
            {
                _uiMenu.popupOK.Update();
                int result = _uiMenu.popupOK.getResult();

                if (result != -1)
                {
                    _uiMenu.popupOK.setSuspendImmediately();
                    _uiMenu.jobWeaponList.UpdateList();
                    _uiMenu.jobWeaponList.SelectItemFirst();

                    _uiMenu.jobWeaponList.StartOpenAnimation();
                    _uiMenu.jobAbilityList.StartCloseAnimation();
                    _uiMenu.jobWeaponInfomation.SetActiveAbilityList(true);
                    _uiMenu.jobWeaponInfomation.SetActiveMaterialList(false);
                    _uiMenu.jobWeaponInfomation.SetActiveButton(false);
                    _uiMenu.jobWeaponInfomation.SetAbilityListHighlight(0);
                    _uiObserver.setEnableControl(false);

                    SetState(StateId.Update);
                }
            }
        }

        void StateResult()
        {
            // Result is entered only after RecvReSelectionAbilityConfirm has created the OK popup,
            // so popupOK is used without a null check.
            _uiMenu.popupOK.Update();
            int result = _uiMenu.popupOK.getResult();

            if (result != -1)
            {
                _uiMenu.popupOK.setSuspendImmediately();
                // Refreshing the weapon list and reselecting the first item makes the re-rolled
                // ability show in the list as well as in the panel.
                _uiMenu.jobWeaponList.UpdateList();
                _uiMenu.jobWeaponList.SelectItemFirst();

                _uiMenu.jobWeaponList.StartOpenAnimation();
                _uiMenu.jobAbilityList.StartCloseAnimation();
                _uiMenu.jobWeaponInfomation.SetActiveAbilityList(true);
                _uiMenu.jobWeaponInfomation.SetActiveMaterialList(false);
                _uiMenu.jobWeaponInfomation.SetActiveButton(false);
                _uiMenu.jobWeaponInfomation.SetAbilityListHighlight(0);
                _uiObserver.setEnableControl(false);

                SetState(StateId.Update);
            }
        }

        public void OnPointerUpJobWeaponList(UIJobWeaponItemData data, LegacyUIJobWeaponItem.PushedButtonType pusshedButtonType)
        {
            // Every tap updates the information panel; only a tap whose type is Button opens that
            // weapon's ability list and records the weapon.
            _uiMenu.OnPointerUpJobWeaponListForInfomation(data);
            if (pusshedButtonType == LegacyUIJobWeaponItem.PushedButtonType.Button)
            {
                _uiMenu.jobWeaponList.StartCloseAnimation();
                var list = data.GetAbilityData(_context.masterDatas);
                _uiMenu.jobAbilityList.UpdateList(list);

                _uiMenu.jobAbilityList.StartOpenAnimation();
                _uiMenu.jobWeaponInfomation.SetActiveAbilityList(false);
                _uiMenu.jobWeaponInfomation.SetActiveMaterialList(true);

                _reSelectionAbilityData.jobWeaponData = data;

                SetState(StateId.AbilitySelect);
            }
        }

        void OnPointerUpJobWeaponEnchantedAbilityList(UIJobWeaponAbilityData abilityData)
        {
            _uiMenu.jobAbilityList.StartCloseAnimation();
            _uiMenu.jobAbilityGroupList.StartOpenAnimation();

            _uiMenu.jobWeaponInfomation.SetActiveAbilityList(true);
            _uiMenu.jobWeaponInfomation.SetActiveMaterialList(false);
            // The chosen ability's id is used as the panel's highlight value, and the ability is
            // stored for the popup text and both requests.
            _uiMenu.jobWeaponInfomation.SetAbilityListHighlight(abilityData.id);

            _reSelectionAbilityData.abilityData = abilityData;

            SetState(StateId.AbilityGroupSelect);
        }

        void OnPointerUpJobWeaponAbilityGroupList(JobWeaponAbilityGroup group)
        {
            _uiMenu.jobAbilityGroupList.StartCloseAnimation();

            // Candidates for the chosen group come from the context. Entries already on the
            // weapon, except the one being replaced, get learningLevel set to their position plus
            // 2. For example, a candidate matching the weapon's ability at index 1 gets 3, the
            // same +2 offset used for the ★ labels in the reply texts.
            var baseList = _context.abilityDataList.GetJobWeaponAbilityDataList(group);
            var infoList = _uiMenu.jobWeaponInfomation.GetItemData().GetAbilityData();

            for (int i = 0; i < infoList.Count; ++i)
            {
                for (int j = 0; j < baseList.Count; ++j)
                {
                    if (baseList[j].id == infoList[i].id && baseList[j].id != _reSelectionAbilityData.abilityData.id)
                    {
                        baseList[j].learningLevel = (i + 2);
                    }
                }
            }
            _uiMenu.jobAbilityList.UpdateList(baseList, group);

            _uiMenu.jobAbilityList.StartOpenAnimation();

            _uiMenu.jobWeaponInfomation.SetActiveAbilityList(true);
            _uiMenu.jobWeaponInfomation.SetActiveMaterialList(false);
            // Enabling the panel button is what lets StateAbilityCheck detect the final confirm
            // press.
            _uiMenu.jobWeaponInfomation.SetActiveButton(true);

            _reSelectionAbilityData.group = group;

            SetState(StateId.AbilityCheck);
        }

        void OnAnimationEndJobWeaponList()
        {
            // Re-enables input that Begin or a back step disabled while the weapon list animated
            // open.
            _uiObserver.setEnableControl(true);
        }

        // パケット受信
        public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet) { }

        // パケット受信
        public void OnRecvJobWeaponEvent(JobWeaponEvent packet)
        {
            // Only the start and confirm operation codes are handled; other operations leave the
            // state unchanged.
            switch (packet.Operation)
            {
                case JobWeaponOperationCode.ReSelectionStart: RecvReSelectionStart(packet); break;
                case JobWeaponOperationCode.ReSelectionAbilityConfirm: RecvReSelectionAbilityConfirm(packet); break;
            }
        }

        void RecvReSelectionStart(JobWeaponEvent packet)
        {
            // The connecting icon is hidden before the result check, so it also disappears on
            // failure. A failure leaves _state at WaitConnection, which handles the OK popup.
            _context.fieldContext.connectingIcon.Hide();
            if (packet.Result != JobWeaponResult.Success)
            {
                _uiMenu.CreateOKPopup("TODO:", "TODO:通信失敗");
                return;
            }

            string currentAbility = _context.masterDatas.masterJobWeaponPassiveData.GetById(_reSelectionAbilityData.abilityData.id).name;
            var effectData = _context.masterDatas.masterAbilityEffectData.GetById(_reSelectionAbilityData.abilityData.abilityEffectId);
            string currentAbilityEffectValue = UIPassiveList.GetAbillityEffectValue(effectData[0], _context.messageResource);

            string result = currentAbility + currentAbilityEffectValue;

            // Only the first target weapon and its first ability are read as the new candidate.
            var newParam = packet.TargetWeapons[0].abilities[0];
            string newAbility = _context.masterDatas.masterJobWeaponPassiveData.GetById(newParam.abilityCategoryId).name;
            effectData = _context.masterDatas.masterAbilityEffectData.GetById(newParam.abilityEffectId);
            string newAbilityEffectValue = UIPassiveList.GetAbillityEffectValue(effectData[0], _context.messageResource);

            string newResult = newAbility + newAbilityEffectValue;

            string text = "TODO:アビリティが再抽選されました\n再抽選アビ<x0>:\n元のアビリティ<x1>\n★<x2>のアビを上書きしますか？";
            // AbilityIndex + 2 gives the ★ slot label; for example, index 0 shows as 2.
            text = TextUtil.Replace(text, newResult, result, (packet.AbilityIndex + 2).ToString());

            // Only the candidate's effect id is kept, because the confirm request sends only an
            // effect id and the ability's allIndex.
            _reSelectionCandidateAbility = packet.TargetWeapons[0].abilities[0].abilityEffectId;

            _uiMenu.CreateNoYesPopup("TODO:", text);
            SetState(StateId.ConfirmAfterSelection);
        }

        void RecvReSelectionAbilityConfirm(JobWeaponEvent packet)
        {
            // A failure leaves _state at WaitConnectionResult, which handles the OK popup and
            // resets the menu.
            _context.fieldContext.connectingIcon.Hide();

            if (packet.Result != JobWeaponResult.Success)
            {
                _uiMenu.CreateOKPopup("TODO:", "TODO:通信失敗");
                return;
            }

            JobWeaponAbilityParameter abilityParam = packet.TargetWeapons[0].abilities[0];
            string abilityCaregoryName = _context.masterDatas.masterJobWeaponPassiveData.GetById(abilityParam.abilityCategoryId).name;
            var abilityEffectValue = _context.masterDatas.masterAbilityEffectData.GetById(abilityParam.abilityEffectId);
            string param = UIPassiveList.GetAbillityEffectValue(abilityEffectValue[0], _context.messageResource);

            string text = "TODO:再抽選が完了しました\n\n★<x0>アビリティ\n再抽選後のアビリティ\n\n<x1>";
            text = TextUtil.Replace(text, (packet.AbilityIndex + 2).ToString(), abilityCaregoryName + param);

            _uiMenu.CreateOKPopup("TODO:", text);

            // Writes the returned category, effect and group ids into the displayed item at
            // AbilityIndex, so the panel shows the new ability before the weapon list is rebuilt.
            var info = _uiMenu.jobWeaponInfomation.GetItemData();
            info.uniqueData.jobWeaponAbilities[packet.AbilityIndex].abilityCategoryId = packet.TargetWeapons[0].abilities[0].abilityCategoryId;
            info.uniqueData.jobWeaponAbilities[packet.AbilityIndex].abilityEffectId = packet.TargetWeapons[0].abilities[0].abilityEffectId;
            info.uniqueData.jobWeaponAbilities[packet.AbilityIndex].abilityGroupId = packet.TargetWeapons[0].abilities[0].abilityGroupId;
            _uiMenu.jobWeaponInfomation.UpdateInformation();

            SetState(StateId.Result);
        }

        void SendAbilityReSelectionStart(ReSelectionAbilityData reSelectionData)
        {
            // The request carries the weapon's unique id, the ability's allIndex and the group
            // enum as an int. The weapon, ability and group callbacks must all have run first.
            long weaponId = reSelectionData.jobWeaponData.uniqueData.uniqueId;
            int targetIndex = reSelectionData.abilityData.allIndex;
            int selectionGroup = (int)reSelectionData.group;

            _context.fieldContext.sendBuffer.SendJobWeaponReSelectionStart(weaponId, targetIndex, selectionGroup);
        }

        void SendAbilityReSelectionConfirm(bool isChange)
        {
            // isChange chooses between the server's candidate and the ability's current effect id.
            // The candidate is reset to 0 after it is read, so a later run cannot send a stale
            // value.
            int nextAbilityEffectId = 0;

            if (isChange)
            {
                nextAbilityEffectId = _reSelectionCandidateAbility;
            }else
            {
                nextAbilityEffectId = _reSelectionAbilityData.abilityData.abilityEffectId;
            }

            _reSelectionCandidateAbility = 0;

            _context.fieldContext.sendBuffer.SendJobWeaponReSelectionConfirm(nextAbilityEffectId, _reSelectionAbilityData.abilityData.allIndex);
        }
    }
}
