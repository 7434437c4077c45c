/*
 * Manages at most one yes/no popup and one OK popup for the bond accept flow. An Alert method
 * creates its popup on first use; later calls reuse it by changing the text and resuming it. The
 * Try methods poll the popup result and suspend the popup when the awaited button was pressed.
 * Release destroys both popups, so the next Alert call builds new ones.
 */
using UnityEngine;

namespace Briletro
{
	public class UIBondAcceptInviteAlert
	{
		private UIPopupWindow		_alertYesNo;
		private UIPopupWindow		_alertOK;
		private Message		        _commonMessage;

		public UIBondAcceptInviteAlert(Message commonMessage)
		{
			this._commonMessage		= commonMessage;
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
				// The button labels come from common message ids 103 and 102. The title is reset
				// to empty below on both the create and the reuse path.
				_alertYesNo = UIPopupWindow.createNewPopupWindowWithNoYes(string.Empty, text, _commonMessage.GetMessage(103), _commonMessage.GetMessage(102));
				UIGlobal.uiManager.instantiateAndAdd(_alertYesNo);
			}
			else
			{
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
			
			// A result of 1 counts as Yes here, and 0 counts as No in TryNo. The popup is
			// suspended rather than destroyed, so a later AlertYesNo can resume it.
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
