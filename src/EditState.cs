using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// A state of the room editor (HousingStateManager): InitializeState when entered, Update
	/// each frame, FinishState when left; SelectGrid when the player picks a cell.
	/// </summary>
	public abstract class EditState
	{
		protected HousingStateManager _stateOwner;
		protected HousingGeneralParameter _generalParameter;

		protected EditState(HousingStateManager owner, HousingGeneralParameter param)
		{
			_stateOwner = owner;
			_generalParameter = param;
		}

		public abstract void InitializeState();

		public abstract void Update();

		public abstract void FinishState();

		public abstract void SelectGrid(HousingGridPosition input_pos);

		/// <summary>
		/// Shows or hides the player's character.
		/// </summary>
		protected void SetActiveCharacter(bool active)
		{
			if (!Character.IsNullOrDestroy(_generalParameter.character))
			{
				_generalParameter.character.selfTransform.gameObject.SetActive(active);
			}
		}

		/// <summary>
		/// Lets the editor's UI be operated or not.
		/// </summary>
		protected void SetUiEnabled(bool enabled)
		{
			if (_generalParameter.uiObserver != null)
			{
				_generalParameter.uiObserver.setEnableControl(enabled);
			}
		}

		/// <summary>
		/// Opens a No/Yes popup on the housing menu (its result: 0 No, 1 Yes).
		/// </summary>
		protected void CreatePopupNoYes(string title, string message)
		{
			UIPopupWindow popup = UIPopupWindow.createNewPopupWindowWithNoYes(title, message, "いいえ", "はい");
			UIGlobal.uiManager.instantiateAndAdd(popup);
			popup.setDefaultPosition();
			_generalParameter.housingMenu.popupWindow = popup;
		}

		/// <summary>
		/// The answer of the housing menu's popup once it is given (the popup goes), else -1.
		/// </summary>
		protected int TakePopupAnswer()
		{
			UIPopupWindow popupWindow = _generalParameter.housingMenu.popupWindow;
			if (popupWindow == null)
			{
				return -1;
			}
			int res = popupWindow.getResult();
			if (res == -1)
			{
				return -1;
			}
			popupWindow.setDestroyImmediately();
			_generalParameter.housingMenu.popupWindow = null;
			return res;
		}
	}
}
