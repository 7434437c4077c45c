/*
 * Keeps at most one popup: opening a new one releases the old one first. A popup answered through
 * Try* is suspended, not destroyed, and stays until the next open or Release.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 確認のポップアップ(UIPopupWindow)を出して答えを受け取る. AlertOKかAlertYesNoで出し,
	/// TryOK/TryYes/TryNoがその答えの時に閉じてtrueを返す.
	/// </summary>
	public class UIAlert
	{
		private UICanvas canvas;
		private string okText;
		private string yesText;
		private string noText;
		private UIPopupWindow popup;

		public UIAlert(UICanvas _canvas)
		{
			canvas = _canvas;
			Message common = new Message("common");
			okText = common.GetMessage(101);
			yesText = common.GetMessage(102);
			noText = common.GetMessage(103);
		}

		/// <summary>
		/// Chains to the canvas constructor with the POPUP canvas, which loads the common texts
		/// itself; the given message's texts then replace them.
		/// </summary>
		public UIAlert(Message commonMessage) : this(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP))
		{
			okText = commonMessage.GetMessage(101);
			yesText = commonMessage.GetMessage(102);
			noText = commonMessage.GetMessage(103);
		}

		//! OKだけの確認を出す.
		public void AlertOK(string text)
		{
			open(UIPopupWindow.createNewPopupWindowWithOK(canvas, string.Empty, text, okText));
		}

		//! いいえ・はいの確認を出す.
		public void AlertYesNo(string text)
		{
			open(UIPopupWindow.createNewPopupWindowWithNoYes(canvas, string.Empty, text, noText, yesText));
		}

		private void open(UIPopupWindow window)
		{
			Release();
			popup = window;
			popup.setEnableAlertBack(true);
			UIGlobal.uiManager.instantiateAndAdd(popup);
		}

		//! OKが押されたら閉じてtrue.
		public bool TryOK()
		{
			// TryOK and TryNo test the same result value, 0.
			return tryResult(0);
		}

		//! はいが押されたら閉じてtrue.
		public bool TryYes()
		{
			return tryResult(1);
		}

		//! いいえが押されたら閉じてtrue.
		public bool TryNo()
		{
			return tryResult(0);
		}

		private bool tryResult(int result)
		{
			// Once tryResult has suspended the popup, later calls return false although getResult
			// still holds the same answer, so each answer is reported once.
			if (popup == null || popup.getSuspendFlag() || popup.getResult() != result) {
				return false;
			}
			popup.setSuspendImmediately();
			return true;
		}

		//! 確認が出ていない(閉じている)か.
		public bool getSuspendedFlag()
		{
			return popup == null || popup.getSuspendFlag();
		}

		public void Release()
		{
			if (popup != null) {
				popup.setDestroyImmediately();
				popup = null;
			}
		}
	}
}
