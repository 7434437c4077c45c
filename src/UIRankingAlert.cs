/*
 * Keeps a single OK-only popup for ranking alerts, creating it on first use and afterwards
 * resuming it with new text; TryOK polls it for a zero result.
 */
using UnityEngine;

namespace Briletro
{
	public class UIRankingAlert
	{
		private UIPopupWindow _alertOK;
		private Message _commonMessage;

		public UIRankingAlert(Message commonMessage)
		{
			this._commonMessage = commonMessage;
		}

		public void Release()
		{
			if(_alertOK != null)
			{
				_alertOK.setDestroyImmediately();
				_alertOK = null;
			}
		}

		public void AlertOK(string text)
		{
			if(_alertOK == null){
				_alertOK = UIPopupWindow.createNewPopupWindowWithOK(string.Empty, text, _commonMessage.GetMessage(101));
				UIGlobal.uiManager.instantiateAndAdd(_alertOK);
			} else {
				_alertOK.setText(text);
				_alertOK.resume();
			}
			_alertOK.setTitle (string.Empty);
		}

		public bool TryOK()
		{
			if(_alertOK == null){
				return false;
			}

			// A result of 0 counts as the OK press; the popup is suspended rather than destroyed
			// so AlertOK can resume it.
			if (_alertOK.getResult () == 0) {
				_alertOK.setSuspendImmediately ();
				return true;
			}
			return false;
		}
	}
}
