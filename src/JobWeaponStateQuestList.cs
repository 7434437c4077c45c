/*
 * Runs the job weapon quest list screen, where a quest is taken on through a Yes/No popup. Begin
 * gives the information panel no item, fills the quest list with its Build listing and opens it. A
 * pick in Update either reports an already offered quest or stores the quest and asks for
 * confirmation. Yes calls the quest manager's SetOffer with the stored quest's id and waits; a
 * JobWeaponQuest reply refreshes the list on success, and either way an OK popup brings the screen
 * back to Update.
 */
using UnityEngine;


namespace Briletro
{
	public class JobWeaponStateQuestList : IJobWeaponMenuState
	{
		
		private enum StateId
		{
			None = 0,
			Update,
			Error,
			Confirm,
			WaitConnection,
			Result,
		}

		// code -------------------------------------------
		private	JobWeaponStateQuestList.StateId		_state;
		private JobWeaponMenuContext						_context		= null;
		private UIJobWeaponMenu								_uiMenu			= null;
		private UIControllableObserver						_uiObserver		= null;

		/// <summary>
		/// Quest picked in OnPointerUpJobWeaponQuestList and read by SendJobWeaponQuestReceive
		/// after Yes.
		/// </summary>
		private UIJobWeaponQuestData		_questData		= null;

		// method
		public JobWeaponStateQuestList(JobWeaponMenuContext context, UIJobWeaponMenu uiMenu, UIControllableObserver uiObserver)
		{
			_context = context;
			_uiMenu = uiMenu;
			_uiObserver = uiObserver;
		}

		public void Begin()
		{
			_uiMenu.jobQuestList.animationEndCallBack = OnAnimationEndQuestList;
			_uiMenu.jobQuestList.pointerUpCallBack = OnPointerUpJobWeaponQuestList;

			_uiMenu.OnPointerUpJobWeaponListForInfomation(null);

			_uiMenu.jobQuestList.UpdateList(LegacyUIJobWeaponQuestList.ListType.Build);

			// state start
			_uiMenu.jobWeaponInfomation.SetActiveMaterialList(false);
			_uiMenu.jobWeaponInfomation.SetActiveStatusList(true);
			
	

			// Control is held off only while the list opens; OnAnimationEndQuestList turns it back
			// on.
			if (_uiMenu.jobQuestList.IsOpen() == false)
			{
				_uiMenu.jobQuestList.StartOpenAnimation();
				_uiObserver.setEnableControl(false);
			}

			SetState(JobWeaponStateQuestList.StateId.Update);
		}

		public void End()
		{
			_uiMenu.jobQuestList.animationEndCallBack = null;
			_uiMenu.jobQuestList.pointerUpCallBack = null;


			SetState(JobWeaponStateQuestList.StateId.None);
		}

		// method
		public void Update()
		{
			// The quest list is ticked every frame in any state, so StateUpdate has nothing left
			// to do.
			_uiMenu.jobQuestList.Update();

			switch(_state)
			{
			case StateId.Update:
				StateUpdate();
				break;
			case StateId.Error:
				StateError();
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

		private void SetState(JobWeaponStateQuestList.StateId state)
		{
			_state = state;
		}

		private void StateUpdate()
		{
		
		}

		private void StateError()
		{
			_uiMenu.popupOK.Update();

			int		result = _uiMenu.popupOK.getResult();
			// -1 means no answer yet; any answer returns to Update and nothing else.
			if (result != -1)
			{
				// Note: 場合によってはアニメーション中に閉じてしまうかも
				_uiMenu.popupOK.setSuspendImmediately();

				SetState(JobWeaponStateQuestList.StateId.Update);
			}
		}

		private void StateConfirm()
		{
			_uiMenu.popupNoYes.Update();

			int		yesNoResult = _uiMenu.popupNoYes.getResult();
			if (yesNoResult != -1)
			{
				// Note: この一回の更新では描画されない場合も考えぐっとする
				_uiMenu.popupNoYes.setSuspendImmediately();
				// Only 1 takes the offer; any other answer goes back to Update.
				if (yesNoResult == 1)
				{
					// 鯖へ送信
					SendJobWeaponQuestReceive();

					// 進行状態失敗表示は画面更新で対応

					// シーケンス状態
					SetState(JobWeaponStateQuestList.StateId.WaitConnection);
				}
				else
				{
					// 前の画面に戻る
					SetState(JobWeaponStateQuestList.StateId.Update);
				}
			}
		}

		/// <summary>
		/// Nothing is polled; a JobWeaponQuest reply through OnRecvJobWeaponEvent moves the state
		/// on.
		/// </summary>
		private void StateWaitConnection()
		{
		}

		private void StateResult()
		{
			_uiMenu.popupOK.Update();

			int		result = _uiMenu.popupOK.getResult();
			if (result != -1)
			{
				// Note: この一回の更新では描画されない場合も考え
				// ぐっとする
				_uiMenu.popupOK.setSuspendImmediately();

				// nextState
				SetState(JobWeaponStateQuestList.StateId.Update);
			}
		}


		// event
		private void OnPointerUpJobWeaponQuestList(UIJobWeaponQuestData data)
		{
			// Picks are ignored outside Update, so taps while a popup is open or a request is
			// pending do nothing.
			if (data != null && _state == JobWeaponStateQuestList.StateId.Update)
			{
				if (data.isOffer == true)
				{
					// 注文不可ポップアップ作成
					_uiMenu.CreateOKPopup("TODO;受注失敗", "既にこのジョブクエストを受注しています");
					
					SetState(JobWeaponStateQuestList.StateId.Error);
				}
				else
				{
					// このデータは確認ポップアップで使うので覚えることとする
					_questData = data;
					// 注文確認ポップアップ作成
					_uiMenu.CreateNoYesPopup("TODO;確認", "以下のジョブ武器クエストを受注します\nよろしいですか？\n\nジョブ名専用武器種\n武器名");

					SetState(JobWeaponStateQuestList.StateId.Confirm);
				}
			}
		}

		/// <summary>
		/// Begin binds no weapon list to this handler, and it does nothing, so weapon-list picks
		/// have no effect on this screen.
		/// </summary>
		public void OnPointerUpJobWeaponList(UIJobWeaponItemData data, LegacyUIJobWeaponItem.PushedButtonType pusshedButtonType)
		{
		}

		private void OnAnimationEndQuestList()
		{
			_uiObserver.setEnableControl(true);
		}

		// 送信系
		private void SendJobWeaponQuestReceive()
		{
			_context.questManager.SetOffer(_questData.questData.questId);
		}

		public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet)
		{
			// nop
		}

		public void OnRecvJobWeaponEvent(JobWeaponEvent packet)
		{
			JobWeaponOperationCode	operation = packet.Operation;

			switch(operation)
			{
			case JobWeaponOperationCode.JobWeaponQuest:
				RecvJobWeaponQuest(packet);
				break;
			default:
				break;
			}
		}

		private void RecvJobWeaponQuest(JobWeaponEvent packet)
		{
			// A failure reuses the Error state, which only closes the popup; the list is not
			// rebuilt.
			if (packet.Result != JobWeaponResult.Success)
			{
				// 失敗したので結果表示
				_uiMenu.CreateOKPopup(string.Empty, "受注に失敗しました");
				SetState(JobWeaponStateQuestList.StateId.Error);
				return;
			}

			// 操作前・操作後ともに受注済みへ変化したので画面更新必要
			_uiMenu.jobQuestList.UpdateList(LegacyUIJobWeaponQuestList.ListType.Build);

			// 結果ポップアップ作成
			_uiMenu.CreateOKPopup("TODO:", "クエストを受注しました\n\nジョブ名専用武器種\n武器名");
			// The list has already been rebuilt from current data, so the result popup closes onto
			// the updated list.
			SetState(JobWeaponStateQuestList.StateId.Result);
		}
	}
}
