/*
 * Runs the weapon discard screen as a state machine ticked by the owning menu's Update calls. A
 * Button press always opens the first popup; Yes there opens the second, and Yes again sends the
 * discard for the weapon shown in the information panel. Before waiting, the item's job id and job
 * weapon master data are kept in fields. RecvDiscard uses them when the Discard reply arrives: it
 * updates the weapon data, cancels the matching quest and refreshes the list. Closing the result
 * popup returns to Update with control re-enabled.
 */
namespace Briletro
{
	/// <summary>
	/// Discard screen; uses two Yes/No confirmations before sending, and on a successful reply it also
	/// cancels a quest that the weapon would leave unfinishable.
	/// </summary>
	public class JobWeaponStateDiscard : IJobWeaponMenuState
	{
		// data -------------------------------------------
		private enum StateId
		{
			/// <summary>
			/// None has no case in Update, so no state handler runs after End.
			/// </summary>
			None = 0,
			Update,
			Help,
			Confirm,
			LastConfirm,
			WaitConnection,
			Result,
		}

		// code -------------------------------------------
		private	JobWeaponStateDiscard.StateId		_state;
		private JobWeaponMenuContext		_context		= null;
		private UIJobWeaponMenu 			_uiMenu			= null;
		private UIControllableObserver		_uiObserver		= null;
		/// <summary>
		/// Job id of the weapon being discarded, kept from send time so RecvDiscard can pass it to
		/// UpdateForDiscard.
		/// </summary>
		private int _discardJobId = 0;
		/// <summary>
		/// Master data of the discarded weapon, stored at send time for the quest cancel on success.
		/// </summary>
		private JobWeaponItemData _discardWeaponData = null;

		// method
		public JobWeaponStateDiscard(JobWeaponMenuContext context, UIJobWeaponMenu uiMenu, UIControllableObserver uiObserver)
		{
			_context = context;
			_uiMenu = uiMenu;
			_uiObserver = uiObserver;
		}

		public void Begin()
		{
			_uiMenu.jobWeaponList.pointerUpCallBack = OnPointerUpJobWeaponList;
			_uiMenu.jobWeaponList.animationEndCallBack = OnAnimationEndJobWeaponList;

			_uiMenu.jobWeaponList.SetListType(LegacyUIJobWeaponItemList.ListType.Discard);
			_uiMenu.jobWeaponList.SelectItemFirst();
			// Control is blocked only while the list opens; OnAnimationEndJobWeaponList turns it
			// back on.
			if (_uiMenu.jobWeaponList.IsOpen() == false)
			{
				_uiMenu.jobWeaponList.StartOpenAnimation();
				_uiObserver.setEnableControl(false);
			}

			// state start
			_uiMenu.jobWeaponInfomation.SetActiveAbilityList(true);
			_uiMenu.jobWeaponInfomation.SetActiveMaterialList(false);

			_uiMenu.jobWeaponInfomation.SetActiveItemInfoRarity(true);
			_uiMenu.jobWeaponInfomation.SetActiveItemInfoEquipSlot(true);
			_uiMenu.jobWeaponInfomation.SetActiveItemInfoLimitBreak(false);

			SetState(JobWeaponStateDiscard.StateId.Update);
		}

		public void End()
		{
			_uiMenu.jobWeaponList.pointerUpCallBack = null;
			_uiMenu.jobWeaponList.animationEndCallBack = null;

			SetState(JobWeaponStateDiscard.StateId.None);
		}

		// method
		public void Update()
		{
			// The information panel is ticked every frame, before the state handler.
			_uiMenu.jobWeaponInfomation.Update();

			switch(_state)
			{
			case StateId.Update:
				StateUpdate();
				break;
			case StateId.Help:
				StateHelp();
				break;
			case StateId.Confirm:
				StateConfirm();
				break;
			case StateId.LastConfirm:
				StateLastConfirm();
				break;
			case StateId.WaitConnection:
				StateWaitConnection();
				break;
			case StateId.Result:
				StateResult();
				break;
			}
		}

		private void SetState(JobWeaponStateDiscard.StateId state)
		{
			_state = state;
		}

		private void StateUpdate()
		{
			_uiMenu.jobWeaponList.Update();
		}

		private void StateHelp()
		{
			if (_uiMenu.webView.getPushedCloseButton())
			{
				_uiMenu.webView.hideAndBlank();
				_context.fieldContext.networkErrorCheckDisabled = false;
				_uiObserver.setEnableControl(true);
				SetState(JobWeaponStateDiscard.StateId.Update);
			}
		}

		private void StateConfirm()
		{
			_uiMenu.popupNoYes.Update();

			// -1 means no answer yet; only 1 goes on to the second confirmation, and any other
			// value returns to Update.
			int		yesNoResult = _uiMenu.popupNoYes.getResult();
			if (yesNoResult != -1)
			{
				// Note: この一回の更新では描画されない場合も考えぐっとする
				_uiMenu.popupNoYes.setSuspendImmediately();
				if (yesNoResult == 1)
				{
					_uiMenu.CreateNoYesPopup("TODO:最終確認", "本当に破棄してよろしいですか？\n\nジョブ名専用武器種\n武器名");
					SetState(JobWeaponStateDiscard.StateId.LastConfirm);
				}
				else
				{
					// 前の画面に戻る
					SetState(JobWeaponStateDiscard.StateId.Update);
				}
			}
		}

		private void StateLastConfirm()
		{
			_uiMenu.popupNoYes.Update();

			int		yesNoResult = _uiMenu.popupNoYes.getResult();
			if (yesNoResult != -1)
			{
				// Note: この一回の更新では描画されない場合も考えぐっとする
				_uiMenu.popupNoYes.setSuspendImmediately();
				if (yesNoResult == 1)
				{
					_context.fieldContext.connectingIcon.Show();

					// The weapon is read from the information panel, which
					// OnPointerUpJobWeaponList filled when the Button was pressed.
					UIJobWeaponItemData infomationData = _uiMenu.jobWeaponInfomation.GetItemData();

					_discardJobId = infomationData.jobId;

					// ユークID取得
					long uniqueID = infomationData.uniqueData.uniqueId;
					SendJobWeaponDiscard(uniqueID);

					JobWeaponItemData rankupData = _context.masterDatas.masterJobWeaponItemData.GetById(infomationData.masterData.id);
					// The related quest is cancelled only after the server reports success.
					_discardWeaponData = rankupData;

					// Control stays off through WaitConnection and is turned back on only when the
					// result popup closes.
					_uiObserver.setEnableControl(false);
					SetState(JobWeaponStateDiscard.StateId.WaitConnection);
				}
				else
				{
					SetState(JobWeaponStateDiscard.StateId.Update);
				}
			}
		}

		/// <summary>
		/// Nothing is polled; only a Discard reply through OnRecvJobWeaponEvent leaves this state.
		/// </summary>
		private void StateWaitConnection()
		{
		}

		private void StateResult()
		{
			_uiMenu.popupOK.Update();

			int		result = _uiMenu.popupOK.getResult();
			// Closing the result popup turns control back on, undoing StateLastConfirm, after both
			// success and failure.
			if (result != -1)
			{
				_uiMenu.popupOK.setSuspendImmediately();

				// nextState
				_uiObserver.setEnableControl(true);
				SetState(JobWeaponStateDiscard.StateId.Update);
			}
		}

		// event
		public void OnPointerUpJobWeaponList(UIJobWeaponItemData data, LegacyUIJobWeaponItem.PushedButtonType pusshedButtonType)
		{
			// The panel is updated on every pointer up, so the later confirmation acts on the item
			// touched last.
			_uiMenu.OnPointerUpJobWeaponListForInfomation(data);

			if (pusshedButtonType == LegacyUIJobWeaponItem.PushedButtonType.Button)
			{
				// ボタン処理
				// Note: 破棄できない状態はない
				_uiMenu.CreateNoYesPopup("TODO:確認", "以下の武器を破棄します\nよろしいですか？\nジョブ名専用武器種\n武器名");
				SetState(JobWeaponStateDiscard.StateId.Confirm);
			}
			else if (pusshedButtonType == LegacyUIJobWeaponItem.PushedButtonType.Help)
			{
				// ヘルプ処理
				string		url = _context.gameConfigData.GetItemHelpURL(data.masterData.id, _context.saveData.GetLanguageName());
				_uiMenu.CreateWebView(url);
				_context.fieldContext.networkErrorCheckDisabled = true;
				_uiObserver.setEnableControl(false);

				SetState(JobWeaponStateDiscard.StateId.Help);
			}
		}

		private void OnAnimationEndJobWeaponList()
		{
			// Control is re-enabled whatever the current state.
			_uiObserver.setEnableControl(true);
		}

		// Note: 武器破棄したら今後進行不能になるものを開放する
		private void JobWeaponQuestReset(JobWeaponItemData jobWeaponData)
		{
			JobWeaponQuestData  jobQuestData = null;
			JobWeaponQuestData.QuestType    Type = JobWeaponQuestData.QuestType.None;
			// Level 4 and above selects the Awake quest type, lower levels Buildup; a level 3
			// weapon looks for a Buildup quest.
			if (jobWeaponData.level >= 4)
			{
				Type = JobWeaponQuestData.QuestType.Awake;
			}
			else
			{
				Type = JobWeaponQuestData.QuestType.Buildup;
			}

			// Takes the first record whose id equals the weapon's equippedJobId and whose type
			// matches; with no match, nothing is cancelled.
			for (int i = 0; i < _context.masterDatas.masterJobWeaponQuestData.records.Length; i++)
			{
				JobWeaponQuestData  questData = _context.masterDatas.masterJobWeaponQuestData.records[i];
				if (questData.id == jobWeaponData.equippedJobId && questData.questType == Type)
				{
					jobQuestData = questData;
					break;
				}
			}
			
			if (jobQuestData != null)
			{
				_context.questManager.Cancel(jobQuestData.questId);
			}
		}

		public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet)
		{
		}

		public void OnRecvJobWeaponEvent(JobWeaponEvent packet)
		{
			JobWeaponOperationCode	operation = packet.Operation;

			switch(operation)
			{
			// Only Discard replies are handled; other operation codes are ignored here.
			case JobWeaponOperationCode.Discard:
				RecvDiscard(packet);
				break;
			default:
				break;
			}
		}

		private void RecvDiscard(JobWeaponEvent packet)
		{
			_context.fieldContext.connectingIcon.Hide();

			if (packet.Result != JobWeaponResult.Success)
			{
				// 失敗したので結果表示
				_uiMenu.CreateOKPopup("TODO:結果", "通信失敗");
				SetState(JobWeaponStateDiscard.StateId.Result);
				return;
			}

			// サーバ応答成功
			_context.jobWeaponDataList.UpdateForDiscard(_discardJobId);
			// The quest reset runs once per successful reply, and clearing the field afterwards
			// stops a later reply from running it again.
			if (_discardWeaponData != null)
			{
				JobWeaponQuestReset(_discardWeaponData);
				_discardWeaponData = null;
			}
			// The list is rebuilt and its first item selected before the result popup appears.
			_uiMenu.jobWeaponList.UpdateList();
			_uiMenu.jobWeaponList.SelectItemFirst();

			// 結果ポップアップ作成
			_uiMenu.CreateOKPopup("TODO:破棄完了", "破棄しました"); 
			SetState(JobWeaponStateDiscard.StateId.Result);
		}

		// 送信系
		private void SendJobWeaponDiscard(long uniqueId)
		{
			_context.fieldContext.sendBuffer.SendJobWeaponDiscard(uniqueId);
		}
	}
}
