/*
 * Handles one OK popup the same way as the other bond alert helpers: it is created lazily, reused
 * afterwards and suspended on OK. alertOKWithTitle shows the popup and then replaces its empty
 * title.
 */
using UnityEngine;

namespace Briletro
{
	public class UIBondCreateMenuAlert
	{
		private UIPopupWindow		_alertOK;
		private Message		        _commonMessage;

		public UIBondCreateMenuAlert(Message commonMessage)
		{
			this._commonMessage		= commonMessage;
		}

		public void Release()
		{
			if(_alertOK != null)
			{ 
				_alertOK.setDestroyImmediately();
				_alertOK = null;
			}
		}

		/// <summary>
		/// OKアラート
		/// </summary>
		/// <param name="text">アラート本文</param>
		public void AlertOK(string text)
		{
			if (_alertOK == null)
			{
				_alertOK = UIPopupWindow.createNewPopupWindowWithOK(string.Empty, text, _commonMessage.GetMessage(101));
				UIGlobal.uiManager.instantiateAndAdd(_alertOK);
			}
			else
			{
				_alertOK.setText(text);
				_alertOK.resume();
			}
			_alertOK.setTitle(string.Empty);
		}
		public void alertOKWithTitle(string text,string title)
		{
			AlertOK(text);
			// AlertOK clears the title on both paths, so the custom title has to be set after it
			// returns, not before.
			_alertOK.setTitle(title);
		}
		/// <summary>
		/// OKアラートのOKボタンが押されていたらtrueを返す
		/// </summary>
		/// <returns></returns>
		public bool TryOK()
		{
			if (_alertOK == null)
			{
				return false;
			}
			
			// A result of 0 counts as OK. The popup is only suspended, so the next AlertOK resumes
			// it.
			if (_alertOK.getResult() == 0)
			{
				_alertOK.setSuspendImmediately();
				return true;
			}
			return false;
		}
	}
}
