/*
 * Runs the block-picking step of the housing editor. On entry it hides the other UI, fills the
 * block list from the inventory, marks the current block and opens on that block's category. Each
 * frame, cancel returns to Idle with the selection unchanged, while decision stores the picked
 * block first. On exit the current-block button shows the selected block.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public class StateSelectUseBlock : EditState
	{
		public StateSelectUseBlock(HousingStateManager owner, HousingGeneralParameter param)
			: base(owner, param)
		{
		}

		public override void InitializeState()
		{
			SetUiEnabled(false);

			//インベントリからブロックリストにデータを交換させる
			_generalParameter.housingMenu.blockListMenu.CreateListFromInventory(_generalParameter.aHousingInventoryItem);

			//現在選択しているブロックをセットさせる
			_generalParameter.housingMenu.blockListMenu.SetCurrentSelectData(_generalParameter.selectedBlockData);

			//選択中のブロックデータがある時は、そのカテゴリに
			//なければブロックタブを表示
			HousingObjectCategory category = HousingObjectCategory.Block;
			// With no selection the Block tab is used; otherwise blockItemData and objData are
			// read without null checks.
			if (_generalParameter.selectedBlockData != null)
			{
				category = _generalParameter.selectedBlockData.blockItemData.objData.category;
			}

			_generalParameter.housingMenu.blockListMenu.SetTabType(category);
			_generalParameter.housingMenu.blockListMenu.Open();
		}

		public override void Update()
		{
			// Cancel is tested first, so if both are pushed in one frame the selection stays
			// unchanged.
			if (KeyConfig.ActionBackDown() ||
				_generalParameter.housingMenu.blockListMenu.GetPushedCancel())
			{
				SetUiEnabled(true);
				_generalParameter.housingMenu.blockListMenu.Close();
				SoundManager.PlaySE(1001);
				_stateOwner.ChangeState(HousingStateManager.EditStateId.Idle);
			}
			else if (_generalParameter.housingMenu.blockListMenu.GetPushedDecision())
			{
				_generalParameter.selectedBlockData = _generalParameter.housingMenu.blockListMenu.GetSelectedBlock();
				SetUiEnabled(true);
				_generalParameter.housingMenu.blockListMenu.Close();
				SoundManager.PlaySE(1004);

				// A newly picked block starts unrotated rather than keeping the previous block's
				// rotation.
				_generalParameter.blockRotationY = 0;

				_stateOwner.ChangeState(HousingStateManager.EditStateId.Idle);
			}

			// The menu still updates on the frame it was closed and the state changed.
			_generalParameter.housingMenu.blockListMenu.Update();
		}

		public override void FinishState()
		{
			// The block is reassigned only on decision, so after a cancel this shows the earlier
			// selection, which may be null.
			_generalParameter.housingMenu.currentBlockButton.SetBlockData(_generalParameter.selectedBlockData);
		}

		public override void SelectGrid(HousingGridPosition input_pos)
		{
		}
	}
}
