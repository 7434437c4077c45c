/*
 * Manages one reusable yes/no popup and one reusable OK popup for the job change menu. The first
 * AlertYesNo or AlertOK call creates its popup and registers it with the UI manager. Later calls
 * only change the text and resume the same window. The Try methods check the chosen result and
 * suspend the popup when it matches. Release destroys whichever popups exist.
 */
using UnityEngine;

namespace Briletro
{
	public class UIJobChangeMenuAlert
	{
		private UIPopupWindow _alertYesNo = null;
		private UIPopupWindow _alertOK = null;
		private Message _commonMessage;

		/// <summary>
		/// Button labels come from this message source, so it must be non-null before either alert
		/// is shown.
		/// </summary>
		public UIJobChangeMenuAlert(Message commonMessage)
		{
			_commonMessage = commonMessage;
		}

		public void Release()
		{
			if (this._alertYesNo != null)
			{
				_alertYesNo.setDestroyImmediately();
				_alertYesNo = null;
			}
			if (this._alertOK != null)
			{
				_alertOK.setDestroyImmediately();
				_alertOK = null;
			}
		}

		public void AlertYesNo(string text)
		{
			if (this._alertYesNo == null)
			{
				// Button labels are looked up by message ids 103 and 102, in the order this
				// factory takes them.
				this._alertYesNo = UIPopupWindow.createNewPopupWindowWithNoYes(string.Empty, text, _commonMessage.GetMessage(103), _commonMessage.GetMessage(102));
				UIGlobal.uiManager.instantiateAndAdd(this._alertYesNo);
			}
			else
			{
				this._alertYesNo.setText(text);
				this._alertYesNo.resume();
			}
			// The title is cleared on both paths, so a reused popup also shows no title.
			this._alertYesNo.setTitle(string.Empty);
		}

		public void AlertOK(string text)
		{
			if (this._alertOK == null)
			{
				this._alertOK = UIPopupWindow.createNewPopupWindowWithOK(string.Empty, text, _commonMessage.GetMessage(101));
				UIGlobal.uiManager.instantiateAndAdd(this._alertOK);
			}
			else
			{
				this._alertOK.setText(text);
				this._alertOK.resume();
			}
			this._alertOK.setTitle(string.Empty);
		}

		public bool TryYes()
		{
			if (this._alertYesNo == null)
			{
				return false;
			}
			// Returns false while no popup exists or another answer is chosen. On Yes the popup is
			// only suspended, not destroyed, so AlertYesNo can resume it later.
			if (this._alertYesNo.getResult() == UIPopupSelect.Yes)
			{
				this._alertYesNo.setSuspendImmediately();
				return true;
			}
			return false;
		}

		public bool TryNo()
		{
			if (this._alertYesNo == null)
			{
				return false;
			}
			if (this._alertYesNo.getResult() == UIPopupSelect.No)
			{
				this._alertYesNo.setSuspendImmediately();
				return true;
			}
			return false;
		}

		public bool TryOK()
		{
			if (this._alertOK == null)
			{
				return false;
			}
			if (this._alertOK.getResult() == UIPopupSelect.OK)
			{
				this._alertOK.setSuspendImmediately();
				return true;
			}
			return false;
		}
	}
}
