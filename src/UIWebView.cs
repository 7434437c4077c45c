/*
 * Stores the title, the address and the switches in fields, and every setter calls apply. apply
 * shows or suspends each part and lays all of them out from the current screen size. It does
 * nothing before createObjects or while the view is suspended, so afterInstantiateOrResume calls
 * it again to bring the parts up to date. The address is drawn as the page text.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 枠と題名と閉じるボタンの中にウェブのページを出す窓. この機械には端末のブラウザが無いので,
	/// ページの中身の代わりに開いたアドレスを文字で出す.
	/// </summary>
	public class UIWebView : UIControllable
	{
		private const int MARGIN = 48;
		private const int TITLE_HEIGHT = 72;

		private UIWrapImage uiImageBack;
		private UIWrapImage uiImageWindow;
		private UIWrapText uiTextTitle;
		private UIWrapText uiTextPage;
		private UIWrapButton uiCloseButton;
		private UIWrapText uiTextClose;
		private string title = string.Empty;
		private string url = string.Empty;
		/// <summary>
		/// The close button starts shown, and the dark backing starts off.
		/// </summary>
		private bool enableCloseButton = true;
		private bool enableAlertBack;
		private bool visible = true;

		public UIWebView(UICanvas _uiCanvas) : base(_uiCanvas)
		{
		}

		protected override void createObjects()
		{
			Object resource = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);
			uiImageBack = new UIWrapImage(uiCanvas);
			addOptionalUIAndInstantiate(uiImageBack);
			uiImageBack.setAlphaColor(0.5f);
			uiImageWindow = new UIWrapImage(uiCanvas, UICanvas.PARTS_TYPE.NINE_PATCH);
			addOptionalUIAndInstantiate(uiImageWindow);
			uiImageWindow.setImage(resource);
			uiImageWindow.setUVPixel(0, 0, 56, 56);
			uiImageWindow.setNinePatchBorder(27, 27, 27, 27);
			uiTextTitle = new UIWrapText(uiCanvas);
			addOptionalUIAndInstantiate(uiTextTitle);
			uiTextTitle.setFontSize(28);
			uiTextPage = new UIWrapText(uiCanvas);
			addOptionalUIAndInstantiate(uiTextPage);
			uiTextPage.setFontSize(22);
			uiCloseButton = new UIWrapButton(uiCanvas);
			uiCloseButton.setName("WebViewCloseButton");
			addOptionalUIAndInstantiate(uiCloseButton);
			uiTextClose = new UIWrapText(uiCanvas);
			addOptionalUIAndInstantiate(uiTextClose);
			uiTextClose.setText("×");
			// Lays out the parts just created using the stored state.
			apply();
		}

		public void setTitle(string _title)
		{
			title = _title;
			apply();
		}

		public void setEnableCloseButton(bool enable)
		{
			enableCloseButton = enable;
			apply();
		}

		//! 後ろを暗くする.
		public void setEnableAlertBack(bool enable)
		{
			enableAlertBack = enable;
			apply();
		}

		//! 窓を出すか(隠れていても閉じたことにはならない).
		public void setVisible(bool _visible)
		{
			visible = _visible;
			apply();
		}

		public void loadURL(string _url)
		{
			url = _url ?? string.Empty;
			apply();
		}

		//! 送るデータを付けてページを開く.
		public void postURL(string _url, byte[] postData)
		{
			loadURL(_url);
		}

		public bool getPushedCloseButton()
		{
			// A disabled close button never reports a press.
			return enableCloseButton && uiCloseButton != null && uiCloseButton.getPushedFlag();
		}

		//! 隠して, ページを空にする.
		public void hideAndBlank()
		{
			// The address is cleared before suspending because apply does nothing once the view is
			// suspended.
			url = string.Empty;
			apply();
			setSuspendImmediately();
		}

		protected override void afterInstantiateOrResume(bool instantiate)
		{
			base.afterInstantiateOrResume(instantiate);
			apply();
		}

		private void apply()
		{
			// uiTextPage is null until createObjects runs.
			if (uiTextPage == null || getSuspendFlag()) {
				return;
			}
			showPart(uiImageBack, visible && enableAlertBack);
			showPart(uiImageWindow, visible);
			showPart(uiTextTitle, visible);
			showPart(uiTextPage, visible);
			showPart(uiCloseButton, visible && enableCloseButton);
			showPart(uiTextClose, visible && enableCloseButton);
			uiTextTitle.setText(title);
			uiTextPage.setText(url);

			// With a 1280 by 720 screen, the window is 1184 by 624, centred at 640, 360.
			int width = UIGlobal.uiScreen.getWidth() - MARGIN * 2;
			int height = UIGlobal.uiScreen.getHeight() - MARGIN * 2;
			int cx = UIGlobal.uiScreen.getCenterX();
			int cy = UIGlobal.uiScreen.getCenterY();
			// The backing uses the sizes with the outside margin, so it covers past the screen
			// edges.
			uiImageBack.setSize(UIGlobal.uiScreen.getWidthPlus(), UIGlobal.uiScreen.getHeightPlus());
			uiImageBack.setPosition(cx, cy);
			uiImageWindow.setSize(width, height);
			uiImageWindow.setPosition(cx, cy);
			uiTextTitle.setSize(width - TITLE_HEIGHT * 2, TITLE_HEIGHT);
			// The title band is TITLE_HEIGHT tall at the window's top: 360 - 312 + 36 gives y 84.
			uiTextTitle.setPosition(cx, cy - height / 2 + TITLE_HEIGHT / 2);
			uiTextPage.setSize(width - MARGIN, height - TITLE_HEIGHT - MARGIN);
			// The page text sits half a title band below the centre, under the title band.
			uiTextPage.setPosition(cx, cy + TITLE_HEIGHT / 2);
			uiCloseButton.setSize(TITLE_HEIGHT, TITLE_HEIGHT);
			// The close button is a square in the window's top right corner: 640 + 592 - 36 gives
			// x 1196. The × text shares its centre.
			uiCloseButton.setPosition(cx + width / 2 - TITLE_HEIGHT / 2, cy - height / 2 + TITLE_HEIGHT / 2);
			uiTextClose.setPosition(cx + width / 2 - TITLE_HEIGHT / 2, cy - height / 2 + TITLE_HEIGHT / 2);
		}

		private static void showPart(UIBase part, bool show)
		{
			if (show) {
				part.resume();
			} else {
				part.setSuspendImmediately();
			}
		}

		// shop: the course shop stops its scrolling while a page is shown over it.
		public bool IsShowingBackGroundImage
		{
			// True while the view is up and visible, whether or not the backing is dark.
			get { return !getSuspendFlag() && visible; }
		}
	}
}
