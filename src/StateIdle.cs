namespace Briletro
{
	/// <summary>
	/// The editor's edit mode at rest: the piece chosen (SelectUseBlock) is placed on the cell the
	/// player picks where it fits (HousingUtility.CanPlaceBlock), using one of the pieces held;
	/// ChangeMode goes back to walking (dropping what was not saved), Exit saves the room.
	/// </summary>
	public class StateIdle : EditState
	{
		public StateIdle(HousingStateManager owner, HousingGeneralParameter param)
			: base(owner, param)
		{
		}

		public override void InitializeState()
		{
			SetActiveCharacter(false);
			_generalParameter.roomController.OnChangeEdit();
			_generalParameter.housingMenu.SetMenuType(LegacyUIHousingMenu.HousingMode.Edit);
		}

		public override void Update()
		{
			LegacyUIHousingMenuButtons buttons = _generalParameter.housingMenu.buttons;
			if (buttons.GetPushedFlag(LegacyUIHousingMenuButtons.MenuButton.SelectBlock))
			{
				_stateOwner.ChangeState(HousingStateManager.EditStateId.SelectUseBlock);
			}
			else if (buttons.GetPushedFlag(LegacyUIHousingMenuButtons.MenuButton.ChangeMode))
			{
				_stateOwner.ChangeState(HousingStateManager.EditStateId.ChangeModeToWalkthrowMode);
			}
			else if (buttons.GetPushedFlag(LegacyUIHousingMenuButtons.MenuButton.Exit))
			{
				_stateOwner.ChangeState(HousingStateManager.EditStateId.SaveRoom);
			}
		}

		public override void FinishState()
		{
		}

		/// <summary>
		/// Places the chosen piece, turned by blockRotationY, with its corner on input_pos.
		/// </summary>
		public override void SelectGrid(HousingGridPosition input_pos)
		{
			HousingBlockListData selected = _generalParameter.selectedBlockData;
			if (selected == null || selected.blockItemData.stack < 1)
			{
				return;
			}
			HousingData data = _generalParameter.housingData;
			HousingGridPosition roomGridPos = new HousingGridPosition(data.roomSize);
			HousingBlockItemData item = selected.blockItemData;
			HousingBlock block = new HousingBlock(data.blockResources, item.itemId, item.objData, data.instancedBlockList.Count, HousingUtility.GRID_WORLD_POSITION, roomGridPos, HousingBlock.GameMode.Edit);
			block.SetGridPosition(input_pos);
			block.SetRotation(_generalParameter.blockRotationY);
			if (!HousingUtility.CanPlaceBlock(block, data.instancedBlockList, roomGridPos))
			{
				SoundManager.PlaySE(1001);
				return;
			}
			data.blockResources.LoadBlock(item.itemId);
			block.StartInstantiate();
			data.instancedBlockList.Add(block);
			item.stack--;
			SoundManager.PlaySE(1004);
		}
	}
}
