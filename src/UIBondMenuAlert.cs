/*
 * Provides the same yes/no and OK popup handling as the accept-invite alert helper, plus
 * getSuspendedFlag, which reports whether no existing popup is still showing. Popups are created
 * on the first Alert call and reused afterwards. The Try methods suspend them on a matching
 * result, and Release destroys them.
 */
using UnityEngine;

namespace Briletro
{
	public class UIBondMenuAlert
	{
		private UIPopupWindow		_alertYesNo;
		private UIPopupWindow		_alertOK;
		private Message		        _commonMessage;

		public UIBondMenuAlert(Message commonMessage)
		{
			this._commonMessage		= commonMessage;
		}

		/// <summary>
		/// Returns false as soon as any existing popup reports it is not suspended. Popups that
		/// were never created, or were released, count as suspended, so with both fields null the
		/// result is true.
		/// </summary>
		public bool getSuspendedFlag()
		{
			if (_alertYesNo != null && _alertYesNo.getSuspendedFlagWithOutClosing() == false) {
				return false;
			}
			if (_alertOK != null && _alertOK.getSuspendedFlagWithOutClosing() == false) {
				return false;
			}
			return true;
		}

		public void Release()
		{
			if(_alertYesNo != null)
			{ 
				_alertYesNo.setDestroyImmediately();
				_alertYesNo = null;
			}
			if(_alertOK != null)
			{ 
				_alertOK.setDestroyImmediately();
				_alertOK = null;
			}
		}
		/// <summary>
		/// YesNoアラート
		/// </summary>
		/// <param name="text">アラート本文</param>
		public void AlertYesNo(string text)
		{
			if (_alertYesNo == null)
			{
				_alertYesNo = UIPopupWindow.createNewPopupWindowWithNoYes(string.Empty, text, _commonMessage.GetMessage(103), _commonMessage.GetMessage(102));
				UIGlobal.uiManager.instantiateAndAdd(_alertYesNo);
			}
			else
			{
				// On reuse only the text changes and the popup resumes; the button labels set at
				// creation stay as they were.
				_alertYesNo.setText(text);
				_alertYesNo.resume();
			}
			_alertYesNo.setTitle(string.Empty);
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

		/// <summary>
		/// YesNoアラートのYesボタンが押されていたらtrueを返す
		/// </summary>
		/// <returns></returns>
		public bool TryYes()
		{
			if (_alertYesNo == null)
			{
				return false;
			}
			
			// 1 means Yes here and 0 means No in TryNo, so both can be polled each frame against
			// the same popup.
			if (_alertYesNo.getResult() == 1)
			{
				_alertYesNo.setSuspendImmediately();
				return true;
			}
			return false;
		}
		/// <summary>
		/// YesNoアラートのNoボタンが押されていたらtrueを返す
		/// </summary>
		/// <returns></returns>
		public bool TryNo()
		{
			if (_alertYesNo == null)
			{
				return false;
			}
			
			if (_alertYesNo.getResult() == 0)
			{
				_alertYesNo.setSuspendImmediately();
				return true;
			}
			return false;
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
			
			if (_alertOK.getResult() == 0)
			{
				_alertOK.setSuspendImmediately();
				return true;
			}
			return false;
		}
	}
}
