using UnityEngine;

namespace Briletro {
	/// <summary>
	/// Recruit noticeboard help view.
	/// </summary>
	public class NoticeBoardRecruitBondHelpView : UIControllableObserverListner {
		/// <summary>
		/// Close event delegators.
		/// </summary>
		public delegate void OnCloseEventDelegate();
		/// <summary>
		/// The Web view.
		/// </summary>
		private UIWebView webView = null;
		/// <summary>
		/// The field context.
		/// </summary>
		private FieldContext fieldContext;
		/// <summary>
		/// The close event.
		/// </summary>
		private OnCloseEventDelegate onCloseEvent = null;

		/// <summary>
		/// Show the specified contents and events.
		/// </summary>
		/// <param name="_manager">UI manager.</param>
		/// <param name="_fieldContext">Field context.</param>
		/// <param name="_url">URL.</param>
		/// <param name="_closeEvent">Close event.</param>
		public void Show(UIManager _manager, FieldContext _fieldContext, string _url, OnCloseEventDelegate _closeEvent) {
			fieldContext = _fieldContext;

			// The web view is created once and then reused; later calls resume it instead of
			// adding another view to the manager.
			if (webView == null) {
				webView = new UIWebView(UICanvasManager.getInstance().getCanvas(UICanvasType.NOTICE_BOARD));
				webView.setVisible(true);
				_manager.instantiateAndAdd(webView);
			}
			else {
				webView.resume();
			}
			webView.loadURL(_url);
			// Network-error checks stay off while the page is shown and are turned back on only
			// when the close button is pressed.
			fieldContext.networkErrorCheckDisabled = true;
			onCloseEvent = _closeEvent;
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		public void Update() {
			if (webView != null) {
				if (webView.getPushedCloseButton() == true) {
					webView.hideAndBlank();
					fieldContext.networkErrorCheckDisabled = false;
					if (onCloseEvent != null) {
						// Copy the delegate and clear the field before invoking it, so the close
						// action runs only once even if it calls Show again or the close button
						// still reads as pushed on the next frame.
						OnCloseEventDelegate copyOnCloseEvent = onCloseEvent;
						onCloseEvent = null;
						copyOnCloseEvent();
					}
				}
			}
		}

		/// <summary>
		/// Destroy this instance.
		/// </summary>
		public void Destroy() {
			if (webView != null) {
				webView.setDestroyImmediately();
				webView = null;
			}
			// After Destroy, Update skips its work because webView is null.
			fieldContext = null;
			onCloseEvent = null;
		}

		/// <summary>
		/// Calleds the changed screen size.
		/// </summary>
		public void CalledChangedScreenSize() {
		}

		/// <summary>
		/// Totalizeds the enable stated changed.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		public void TotalizedEnableStatedChanged(bool enable) {
		}
	}
}
