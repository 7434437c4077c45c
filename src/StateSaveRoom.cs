namespace Briletro
{
	/// <summary>
	/// Saves the room once the player agrees: every placed block goes to the server
	/// (HousingFixEditRoomReq); on its answer the editor walks through the room (saved) or stays
	/// in edit mode (refused). Declining goes back to editing.
	/// </summary>
	public class StateSaveRoom : EditState
	{
		bool _sent;

		public StateSaveRoom(HousingStateManager owner, HousingGeneralParameter param)
			: base(owner, param)
		{
		}

		public override void InitializeState()
		{
			_sent = false;
			_generalParameter.fixEditRoomReply = null;
			SetUiEnabled(false);
			CreatePopupNoYes("保存", "部屋の配置を保存します\nよろしいですか？");
		}

		public override void Update()
		{
			if (_sent)
			{
				HousingFixEditRoomEvent reply = _generalParameter.fixEditRoomReply;
				if (reply != null)
				{
					_stateOwner.ChangeState(reply.Result == HousingEditResult.Success ? HousingStateManager.EditStateId.WalkThrow : HousingStateManager.EditStateId.Idle);
				}
				return;
			}
			int res = TakePopupAnswer();
			if (res == -1)
			{
				return;
			}
			if (res != 1)
			{
				_stateOwner.ChangeState(HousingStateManager.EditStateId.Idle);
				return;
			}
			_sent = _generalParameter.field.fieldContext.sendBuffer.Send(CreateRequest(_generalParameter.housingData));
			if (!_sent)
			{
				// No connection: nothing was saved.
				_stateOwner.ChangeState(HousingStateManager.EditStateId.Idle);
			}
		}

		/// <summary>
		/// The room's blocks as the server keeps them: cell number, turn, adjustment, stacking.
		/// </summary>
		public static HousingFixEditRoomReq CreateRequest(HousingData data)
		{
			HousingGridPosition roomGridPos = new HousingGridPosition(data.roomSize);
			HousingEditObjectParameter[] objects = new HousingEditObjectParameter[data.instancedBlockList.Count];
			for (int i = 0; i < objects.Length; i++)
			{
				HousingBlock block = data.instancedBlockList[i];
				objects[i] = new HousingEditObjectParameter
				{
					ObjectMstId = block.objectId,
					ObjPosNumber = HousingUtility.GridPositionToObjPosNumber(block.gridPos, roomGridPos),
					RotY = (byte)block.rotY,
					AdjustList = HousingUtility.AdjustValueBlockToPacket(block.adjustX, block.adjustY, block.adjustZ),
					EnableFallOff = block.fallOffFlag,
				};
			}
			return new HousingFixEditRoomReq { RoomId = data.currentRoomId, ObjectDatas = objects };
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
