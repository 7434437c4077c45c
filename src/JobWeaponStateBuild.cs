/*
 * Runs the weapon build-up screen as a state machine that the owning menu ticks through Update and
 * feeds with list callbacks and server replies. Picking an enabled weapon stores its unique id and
 * master level in _buildData, then opens either the ability group list (any level but 4) or the
 * job-specific ability list (level 4). Both paths end in a Yes/No popup whose Yes sends the build
 * request. The reply arrives through OnRecvJobWeaponEvent, which updates the weapon data and shows
 * a result popup; closing that popup reopens the weapon list. Begin must run first, since it wires
 * the callbacks and sets the starting state.
 */
using UnityEngine;
using Briletro;

namespace Briletro
{
	public class JobWeaponStateBuild : IJobWeaponMenuState
	{
		// data -------------------------------------------
		private enum StateId
		{
			/// <summary>
			/// States polled by Update; None has no case in its switch, so after End no state
			/// handler runs.
			/// </summary>
			None = 0,
			Update,
			UpdateToAlert,
			Help,
			AbilityGroupSelect,
			AbilityCheck,
			JobAbilityCheck,
			Confirm,
			WaitConnection,
			Result,
		}

		// data -------------------------------------------
		private class JobWeaponBuildData
		{
			/// <summary>
			/// Unique id of the chosen weapon; set on the Button press and used both for the send
			/// and, in RecvBuild, to pick which weapon the reply data replaces.
			/// </summary>
			public long			uniqueID = 0;
			/// <summary>
			/// Ability group picked in OnPointerUpJobWeaponAbilityGroupList, the only place it is
			/// assigned; SendBuild sends it as it stands.
			/// </summary>
			public int			passiveGroupId = 0;
			/// <summary>
			/// Master level of the chosen weapon; 4 selects the job-ability path, and StateConfirm
			/// reads it again to choose which check state a No answer returns to.
			/// </summary>
			public int			level = 0;
		}

		// code -------------------------------------------
		private	JobWeaponStateBuild.StateId		_state;
		private JobWeaponMenuContext		_context			= null;
		private UIJobWeaponMenu 			_uiMenu			= null;
		private UIControllableObserver		_uiObserver		= null;
		/// <summary>
		/// One instance is reused for every build: each Button press overwrites uniqueID and level,
		/// while passiveGroupId keeps its last value until another group is picked.
		/// </summary>
		private JobWeaponStateBuild.JobWeaponBuildData 	_buildData		= new JobWeaponStateBuild.JobWeaponBuildData();

		public JobWeaponStateBuild(JobWeaponMenuContext context, UIJobWeaponMenu uiMenu, UIControllableObserver uiObserver)
		{
			_context = context;
			_uiMenu = uiMenu;
			_uiObserver = uiObserver;
		}

		public void Begin()
		{
			// Handlers are attached here and cleared in End, so list events reach this state only
			// while it is the active one.
			_uiMenu.jobWeaponList.pointerUpCallBack = OnPointerUpJobWeaponList;
			_uiMenu.jobWeaponList.animationEndCallBack = OnAnimationEndJobWeaponList;
			_uiMenu.jobAbilityGroupList.pointerUpCallBack = OnPointerUpJobWeaponAbilityGroupList;

			_uiMenu.jobWeaponList.SetListType(LegacyUIJobWeaponItemList.ListType.BuildUp);

			_uiMenu.jobWeaponList.SelectItemFirst();
			// Control is blocked only when the list still has to open; once the animation ends in
			// the Update state, OnAnimationEndJobWeaponList turns it back on.
			if (_uiMenu.jobWeaponList.IsOpen() == false)
			{
				_uiMenu.jobWeaponList.StartOpenAnimation();
				_uiObserver.setEnableControl(false);
			}

			// state start
			_uiMenu.jobWeaponInfomation.SetActiveAbilityList(false);
			// The screen starts with the material list shown and the ability list hidden; the
			// ability states swap these, and each way back to the list swaps them again.
			_uiMenu.jobWeaponInfomation.SetActiveMaterialList(true);

			_uiMenu.jobWeaponInfomation.SetActiveItemInfoRarity(true);
			_uiMenu.jobWeaponInfomation.SetActiveItemInfoEquipSlot(true);
			_uiMenu.jobWeaponInfomation.SetActiveItemInfoLimitBreak(false);

			SetState(JobWeaponStateBuild.StateId.Update);
		}

		public void End()
		{
			_uiMenu.jobWeaponList.pointerUpCallBack = null;
			_uiMenu.jobWeaponList.animationEndCallBack = null;
			_uiMenu.jobAbilityGroupList.pointerUpCallBack = null;

			// Clearing the callbacks before leaving stops list events from driving this state
			// after another one takes over.
			SetState(JobWeaponStateBuild.StateId.None);
		}

		public void Update()
		{
			// The information panel is ticked every frame, whatever the state, before the state
			// handler runs.
			_uiMenu.jobWeaponInfomation.Update();

			switch(_state)
			{
			case StateId.Update:
				StateUpdate();
				break;
			case StateId.UpdateToAlert:
				StateUpdateToAlert();
				break;
			case StateId.Help:
				StateHelp();
				break;
			case StateId.AbilityGroupSelect:
				StateAbilityGroupSelect();
				break;
			case StateId.AbilityCheck:
				StateAbilityCheck();
				break;
			case StateId.JobAbilityCheck:
				StateJobAbilityCheck();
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

		private void SetState(JobWeaponStateBuild.StateId state)
		{
			_state = state;
		}

		private void StateUpdate()
		{
			// Only the list is ticked here; leaving this state happens through the list's
			// pointer-up callback, not by polling.
			_uiMenu.jobWeaponList.Update();
		}

		private void StateUpdateToAlert()
		{
			// A result of -1 means the popup has no answer yet; any other value closes it and
			// returns to Update.
			_uiMenu.popupOK.Update();

			int		result = _uiMenu.popupOK.getResult();
			if (result != -1)
			{
				// Note: アニメーション中は閉じない
				if(_uiMenu.jobWeaponList.IsOpen())
				{
					// The list is still open, so only the popup is dismissed.
					_uiMenu.popupOK.setSuspendImmediately();
				}
				else
				{
					// 現状のポップアップは常に設定を戻して閉じる
					_uiMenu.popupOK.setSuspendImmediately();

					// The list had been closed by the job-ability path, so the list view is
					// restored: material list back, list refreshed and reopened at its first item,
					// ability panels closed, and control held off until the open animation ends.
					_uiMenu.jobWeaponInfomation.SetActiveMaterialList(true);

					_uiMenu.jobWeaponList.UpdateList();
					_uiMenu.jobWeaponList.SelectItemFirst();
					_uiMenu.jobWeaponList.StartOpenAnimation();
					_uiMenu.jobAbilityList.StartCloseAnimation();
					_uiMenu.jobAbilityGroupList.StartCloseAnimation();
					_uiMenu.jobWeaponInfomation.SetActiveButton(false);
					_uiMenu.jobWeaponInfomation.SetActiveAbilityList(false);
					_uiMenu.SetEnableControlSidePanelWithColor(true);
					_uiObserver.setEnableControl(false);
				}

				// Both branches end in Update, the only state in which the animation-end callback
				// re-enables control.
				SetState(JobWeaponStateBuild.StateId.Update);
			}
		}

		private void StateHelp()
		{
			// Polled until the web view's close button is pushed; this undoes what the Help branch
			// of OnPointerUpJobWeaponList set up, including the network error check.
			if (_uiMenu.webView.getPushedCloseButton())
			{
				_uiMenu.webView.hideAndBlank();
				_context.fieldContext.networkErrorCheckDisabled = false;
				_uiObserver.setEnableControl(true);
				SetState(JobWeaponStateBuild.StateId.Update);
			}
		}

		private void StateAbilityGroupSelect()
		{
			_uiMenu.jobAbilityGroupList.Update();

			// Back can come from the group list's own button or the back key; either reverses the
			// setup done by the non-level-4 branch of OnPointerUpJobWeaponList.
			if (_uiMenu.jobAbilityGroupList.GetIsBackButtonPushedFlag() || KeyConfig.ActionBackDown())
			{
				SoundManager.PlaySE(1001);

				_uiMenu.jobWeaponList.StartOpenAnimation();
				_uiMenu.jobAbilityGroupList.StartCloseAnimation();
				_uiMenu.jobWeaponInfomation.SetActiveAbilityList(false);
				_uiMenu.jobWeaponInfomation.SetActiveMaterialList(true);
				_uiMenu.SetEnableControlSidePanelWithColor(true);
				_uiObserver.setEnableControl(false);

				SetState(JobWeaponStateBuild.StateId.Update);
			}
		}

		private void StateAbilityCheck()
		{
			_uiMenu.jobAbilityList.Update();

			// Back returns one step, to group selection, reopening the group list with refreshed
			// contents while the weapon list stays closed.
			if (_uiMenu.jobAbilityList.GetIsBackButtonPushedFlag() || KeyConfig.ActionBackDown())
			{
				SoundManager.PlaySE(1001);

				_uiMenu.jobAbilityList.StartCloseAnimation();
				_uiMenu.jobAbilityGroupList.UpdateList();
				_uiMenu.jobAbilityGroupList.StartOpenAnimation();
				_uiMenu.jobWeaponInfomation.SetActiveButton(false);

				SetState(JobWeaponStateBuild.StateId.AbilityGroupSelect);
			}

			// The information panel's button, enabled in OnPointerUpJobWeaponAbilityGroupList,
			// opens the Yes/No popup handled by StateConfirm.
			if (_uiMenu.jobWeaponInfomation.GetButtonPushedFlag())
			{
				SoundManager.PlaySE(1004);

				// 確認ポップアップ作成
				_uiMenu.CreateNoYesPopup("TODO:進化確認","「付与可」の中から抽選で\nアビリティが付与されます\n武器を進化させてアビリティを付与しますか？");
				SetState(JobWeaponStateBuild.StateId.Confirm);
			}
		}

		private void StateJobAbilityCheck()
		{
			_uiMenu.jobAbilityList.Update();

			// Back here goes straight to the weapon list, because this path never passed through
			// group selection.
			if (_uiMenu.jobAbilityList.GetIsBackButtonPushedFlag() || KeyConfig.ActionBackDown())
			{
				SoundManager.PlaySE(1001);

				_uiMenu.jobAbilityList.StartCloseAnimation();
				_uiMenu.jobWeaponList.StartOpenAnimation();
				_uiMenu.jobWeaponInfomation.SetActiveButton(false);
				_uiMenu.jobWeaponInfomation.SetActiveAbilityList(false);
				_uiMenu.jobWeaponInfomation.SetActiveMaterialList(true);
				_uiMenu.SetEnableControlSidePanelWithColor(true);
				_uiObserver.setEnableControl(false);

				SetState(JobWeaponStateBuild.StateId.Update);
			}

			if (_uiMenu.jobWeaponInfomation.GetButtonPushedFlag())
			{
				SoundManager.PlaySE(1004);

				// 確認ポップアップ作成
				var jobID = _uiMenu.jobWeaponInfomation.GetItemData().jobId;
				UIJobWeaponAbilityData data = null;
				// The job id of the weapon in the information panel selects the job-specific
				// ability whose name is inserted into the confirmation text.
				if (_context.abilityDataList.TryGetJobWeaponAbilityData(jobID, out data))
				{
					_uiMenu.CreateNoYesPopup("TODO:進化確認", TextUtil.Replace("進化時に以下のアビリティが付与されます\n武器を進化させてアビリティを付与しますか？\n\n<x0>", data.name));
					SetState(JobWeaponStateBuild.StateId.Confirm);
				}
				else
				{
					// 無いはずの情報が参照された
					_uiMenu.CreateOKPopup("TODO;", "TODO:該当武器のジョブ固有アビリティデータが存在しません");
					// With no ability data an OK popup is shown instead; StateUpdateToAlert then
					// finds the list closed and restores the list view.
					SetState(JobWeaponStateBuild.StateId.UpdateToAlert);
				}
			}
		}

		private void StateConfirm()
		{
			// Only a result of 1 sends the request; any other value except -1 is handled as No.
			_uiMenu.popupNoYes.Update();

			int		yesNoResult = _uiMenu.popupNoYes.getResult();
			if (yesNoResult != -1)
			{
				// Note: この一回の更新では描画されない場合も考えぐっとする
				_uiMenu.popupNoYes.setSuspendImmediately();

				if (yesNoResult == 1)
				{
					// The connecting icon shown here is hidden in RecvBuild when the reply
					// arrives.
					_context.fieldContext.connectingIcon.Show();
					SendBuild(_buildData);
					SetState(JobWeaponStateBuild.StateId.WaitConnection);
				}
				else
				{
					// 進化キャンセル
					if (_buildData.level != 4)
					{
						// No returns to the check state the level led to: level 4 goes to
						// JobAbilityCheck, any other level to AbilityCheck.
						SetState(JobWeaponStateBuild.StateId.AbilityCheck);
					}
					else
					{
						SetState(JobWeaponStateBuild.StateId.JobAbilityCheck);
					}
				}
			}
		}

		/// <summary>
		/// Nothing is polled while waiting; only a Build reply delivered to OnRecvJobWeaponEvent
		/// moves the state on.
		/// </summary>
		private void StateWaitConnection()
		{
		}

		private void StateResult()
		{
			_uiMenu.popupOK.Update();

			int		result = _uiMenu.popupOK.getResult();
			// Once the result popup is answered, the screen returns to a refreshed weapon list at
			// its first item, with control held off until the open animation ends.
			if (result != -1)
			{
				_uiMenu.popupOK.setSuspendImmediately();

				_uiMenu.jobWeaponInfomation.SetActiveMaterialList(true);

				_uiMenu.jobWeaponList.UpdateList();
				_uiMenu.jobWeaponList.SelectItemFirst();
				_uiMenu.jobWeaponList.StartOpenAnimation();
				_uiMenu.jobAbilityList.StartCloseAnimation();
				_uiMenu.jobWeaponInfomation.SetActiveButton(false);
				_uiMenu.jobWeaponInfomation.SetActiveAbilityList(false);
				_uiMenu.SetEnableControlSidePanelWithColor(true);
				_uiObserver.setEnableControl(false);

				SetState(JobWeaponStateBuild.StateId.Update);

			}
		}

		/// <summary>
		/// Called by the weapon list on pointer up; it always refreshes the information panel, and
		/// only the Button and Help types do more.
		/// </summary>
		public void OnPointerUpJobWeaponList(UIJobWeaponItemData data, LegacyUIJobWeaponItem.PushedButtonType pusshedButtonType)
		{
			// 情報表示
			if(data != null)
			{
				// The panel gets a preview of the built item: the job weapon master maps the
				// current item to buildedItemMstId, and that item is shown with the weapon's
				// current abilities and buildup 1.
				var masterItemId = _context.masterDatas.masterJobWeaponItemData.GetById(data.masterData.id);

				var itemData = _context.masterDatas.masterItemData.GetById(masterItemId.buildedItemMstId);

				var UDataBuildUp = new UniqueItemData()
				{
					itemData = itemData,
					jobWeaponAbilities = data.uniqueData.jobWeaponAbilities,
					buildup = 1
				};

				var DataBuildUp = new UIJobWeaponItemData(UDataBuildUp, itemData);
				DataBuildUp.jobId = data.jobId;
				
				_uiMenu.OnPointerUpJobWeaponListForInfomation(DataBuildUp);
				// The material list, unlike the preview, is filled from the original item data.
				_uiMenu.jobWeaponInfomation.SetDataForMaterialList(data);
			}
			else
			{
				// A null selection is passed straight to the panel.
				_uiMenu.OnPointerUpJobWeaponListForInfomation(data);
			}

			if (pusshedButtonType == LegacyUIJobWeaponItem.PushedButtonType.Button)
			{
				// ボタン処理

				// 進化可能か判定
				if (data.enable)
				{
					// 進化
					_buildData.uniqueID = data.uniqueData.uniqueId;
					// The level is read from the job weapon master, not from the list item.
					var Data = _context.masterDatas.masterJobWeaponItemData.GetById(data.masterData.id);
					_buildData.level = Data.level;

					// Level 4 skips group selection: the job-specific ability for the weapon's job
					// is shown at once, with the info button already enabled.
					if (_buildData.level != 4)
					{
						_uiMenu.jobWeaponList.StartCloseAnimation();
						_uiMenu.jobAbilityGroupList.StartOpenAnimation();
						_uiMenu.jobWeaponInfomation.SetActiveAbilityList(true);
						_uiMenu.jobWeaponInfomation.SetActiveMaterialList(false);
						_uiMenu.SetEnableControlSidePanelWithColor(false);

						SetState(JobWeaponStateBuild.StateId.AbilityGroupSelect);
					}
					else
					{
						var jobID = data.jobId;
						UIJobWeaponAbilityData uiAbilityData = null;
						// The list is closed only when the data is found; otherwise it stays open,
						// so StateUpdateToAlert merely dismisses the popup.
						if (_context.abilityDataList.TryGetJobWeaponAbilityData(jobID, out uiAbilityData) == true)
						{
							_uiMenu.jobWeaponList.StartCloseAnimation();
							_uiMenu.jobAbilityList.UpdateList(uiAbilityData);
							_uiMenu.jobAbilityList.StartOpenAnimation();
							_uiMenu.jobWeaponInfomation.SetActiveButton(true);
							_uiMenu.jobWeaponInfomation.SetActiveAbilityList(true);
							_uiMenu.jobWeaponInfomation.SetActiveMaterialList(false);
							_uiMenu.SetEnableControlSidePanelWithColor(false);

							SetState(JobWeaponStateBuild.StateId.JobAbilityCheck);
						}
						else
						{
							// 無いはずの情報が参照された
							_uiMenu.CreateOKPopup("TODO;", "TODO:該当武器のジョブ固有アビリティデータが存在しません");
							SetState(JobWeaponStateBuild.StateId.UpdateToAlert);
						}

					}

				}
				else
				{
					// 進化不可
					var Data = _context.masterDatas.masterJobWeaponItemData.GetById(data.masterData.id);
					// A disabled item gets one of three messages, checked in order: master level
					// 5, then an item without isBuildUp, else a general one; all wait in
					// UpdateToAlert with the list still open.
					if (Data.level == 5)
					{
						_uiMenu.CreateOKPopup("TODO;進化不可", "TODO:進化限界に達しています");
					}
					else if(!data.isBuildUp)
					{
						_uiMenu.CreateOKPopup("TODO;進化不可", "TODO:素材不足");
					}
					else
					{
						_uiMenu.CreateOKPopup("TODO;進化不可", "TODO:進化できません");
					}

					SetState(JobWeaponStateBuild.StateId.UpdateToAlert);
				}
			}
			else if (pusshedButtonType == LegacyUIJobWeaponItem.PushedButtonType.Help)
			{
				// ヘルプ処理
				string		url = _context.gameConfigData.GetItemHelpURL(data.masterData.id, _context.saveData.GetLanguageName());
				// The network error check is switched off while the web view is open and switched
				// back on in StateHelp.
				_uiMenu.CreateWebView(url);
				_context.fieldContext.networkErrorCheckDisabled = true;
				_uiObserver.setEnableControl(false);

				SetState(JobWeaponStateBuild.StateId.Help);
			}
		}

		/// <summary>
		/// Fills the ability list for the picked group, marks the abilities the weapon already
		/// carries, and moves to AbilityCheck with the info button enabled.
		/// </summary>
		private void OnPointerUpJobWeaponAbilityGroupList(JobWeaponAbilityGroup group)
		{
			_buildData.passiveGroupId = (int)group;

			_uiMenu.jobAbilityGroupList.StartCloseAnimation();

			var jobAbilityDatas = _context.abilityDataList.GetJobWeaponAbilityDataList(group);


			// グループに既に所持しているものがあるか調べる
			var WeaponEquipSlot = _uiMenu.jobWeaponInfomation.GetItemData().GetAbilityData();
			// Each group ability that matches one on the weapon gets learningLevel set to the
			// weapon's slot index plus 2: a match in slot 0 gives 2, slot 1 gives 3. If one id
			// matches several slots, the last slot wins.
			for(int InfoAbilityGroupNo = 0; InfoAbilityGroupNo < WeaponEquipSlot.Count; InfoAbilityGroupNo++)
			{
				for(int DataAbilityGroupNo = 0; DataAbilityGroupNo < jobAbilityDatas.Count; DataAbilityGroupNo++)
				{
					if(jobAbilityDatas[DataAbilityGroupNo].id == WeaponEquipSlot[InfoAbilityGroupNo].id)
					{
						jobAbilityDatas[DataAbilityGroupNo].learningLevel = InfoAbilityGroupNo + 2;
					}
				}
			}

			_uiMenu.jobAbilityList.UpdateList(jobAbilityDatas, group);
			_uiMenu.jobAbilityList.StartOpenAnimation();

			_uiMenu.jobWeaponInfomation.SetActiveButton(true);

			SetState(JobWeaponStateBuild.StateId.AbilityCheck);
		}

		private void OnAnimationEndJobWeaponList()
		{
			// Control comes back only in Update; the listed states, and any other, leave it
			// unchanged.
			switch(_state)
			{
			case StateId.Update:
				_uiObserver.setEnableControl(true);
				break;
			case StateId.AbilityGroupSelect:
			case StateId.AbilityCheck:
			case StateId.Confirm:
				// nop
				break;
			}
		}

		public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet)
		{
		}

		public void OnRecvJobWeaponEvent(JobWeaponEvent packet)
		{
			JobWeaponOperationCode	operation = packet.Operation;

			// Only Build replies are handled; other operation codes are ignored here.
			switch (operation)
			{
			case (JobWeaponOperationCode.Build):
				RecvBuild(packet);
				break;
			default:
				break;
			}
		}

		private void RecvBuild(JobWeaponEvent packet)
		{
			// Hidden on failure and success alike, pairing with the Show in StateConfirm.
			_context.fieldContext.connectingIcon.Hide();

			if (packet.Result != JobWeaponResult.Success)
			{
				// 失敗したので結果表示
				_uiMenu.CreateOKPopup("TODO:結果", "通信失敗");
				SetState(JobWeaponStateBuild.StateId.Result);
				return;
			}

			// アビリティ確認
			var JobWeaponAbilityLastParameter = packet.TargetWeapons[0].abilities[packet.TargetWeapons[0].abilities.Length - 1];

			// The new ability is taken as the last entry of the first target weapon's ability
			// array; the message uses its category name from the passive master and the value text
			// of its first effect record.
			var AbilityGroupName = _context.masterDatas.masterJobWeaponPassiveData.GetById(JobWeaponAbilityLastParameter.abilityCategoryId).name;
			var AbilityData = _context.masterDatas.masterAbilityEffectData.GetById(JobWeaponAbilityLastParameter.abilityEffectId);
			var AbilityValue = UIPassiveList.GetAbillityEffectValue(AbilityData[0], _context.messageResource);

			var AbilityDispMessage = "TODO:以下のアビリティが付与されました\n\n★<x0> : <x1>";
			// The star number is AbilityIndex plus 2, the same offset used for learningLevel; an
			// AbilityIndex of 1 shows as star 3.
			AbilityDispMessage = TextUtil.Replace(AbilityDispMessage, (packet.AbilityIndex + 2).ToString(), AbilityGroupName + AbilityValue);

			// 対象天空武器アビリティ追加
			_context.jobWeaponDataList.UpdateForBuild(packet.TargetWeapons[0], _buildData.uniqueID);
			// The panel is refreshed after UpdateForBuild has replaced the weapon found by the
			// stored uniqueID with the reply's data.
			_uiMenu.jobWeaponInfomation.UpdateInformation();

			// 結果ポップアップ作成
			_uiMenu.CreateOKPopup("TODO:結果", AbilityDispMessage);
			SetState(JobWeaponStateBuild.StateId.Result);
		}

		private void SendBuild(JobWeaponStateBuild.JobWeaponBuildData buildData)
		{
			// Sends the stored unique id and ability group id; the reply comes back through
			// OnRecvJobWeaponEvent.
			_context.fieldContext.sendBuffer.SendJobWeaponBuild(_buildData.uniqueID, _buildData.passiveGroupId);
		}
	}
}
