namespace Briletro
{
	/// <summary>
	/// From walking to editing, once the player agrees: the room is entered again in edit mode
	/// (HousingManager.StartHousingEdit and the enter-room request through
	/// FieldMain.MapChangeForHousingRoom); the editor starts again on it.
	/// </summary>
	public class StateChangeModeToEditMode : EditState
	{
		public StateChangeModeToEditMode(HousingStateManager owner, HousingGeneralParameter param)
			: base(owner, param)
		{
		}

		public override void InitializeState()
		{
			SetUiEnabled(false);
			CreatePopupNoYes("エディットモード", "ウォークモードを中断して\nエディットモードに移行します\nよろしいですか？");
		}

		public override void Update()
		{
			int res = TakePopupAnswer();
			if (res == -1)
			{
				return;
			}
			if (res != 1)
			{
				_stateOwner.ChangeState(HousingStateManager.EditStateId.WalkThrow);
				return;
			}
			HousingManager housingManager = _generalParameter.housingManager;
			if (housingManager.IsEditMode())
			{
				_stateOwner.ChangeState(HousingStateManager.EditStateId.Idle);
				return;
			}
			int ownerCharacterId = _generalParameter.housingData.ownerCharacterId;
			int roomId = _generalParameter.housingData.currentRoomId;
			housingManager.EndHousing();
			housingManager.StartHousingEdit(ownerCharacterId);
			_generalParameter.field.MapChangeForHousingRoom(ownerCharacterId, roomId, 0);
		}

		public override void FinishState()
		{
			SetUiEnabled(true);
		}

		public override void SelectGrid(HousingGridPosition input_pos)
		{
		}
	}
}
