/*
 * Builds a talk window from UI parts chosen by window type. Every type gets a nine-patch
 * background and a ruby text body. EVENT adds a name plate, name text and a bobbing key prompt,
 * and EVENT and LOGIN_BONUS add a button. createObjects builds the parts and ends with
 * locateObjects, which lays them out from the screen's bottom centre and runs again on a screen
 * size change and when setNameText resizes the plate. Callers then set text with setNameText and
 * setContentText and poll getPushedButton.
 */
using UnityEngine;

namespace Briletro {
/// <summary>
/// TalkWindowクラス
/// </summary>
public class UITalkWindow : UIBase {

	/// <summary>
	/// TalkWindowタイプ
	/// </summary>
	public enum WINDOW_TYPE {
		/// <summary>イベント関連</summary>
		EVENT,	
		/// <summary>市場</summary>
		MARKET,
		/// <summary>ログインボーナス</summary>
		LOGIN_BONUS,
	}


	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="_uiCanvas">_uiCanvas</param>
	public UITalkWindow(UICanvas _uiCanvas, UITalkWindow.WINDOW_TYPE windowType)
	:base(_uiCanvas) {
		// createObjects and locateObjects both branch on this stored type.
		this.windowType = windowType;
	}

	/// <summary>
	/// setSize
	/// </summary>
	/// <param name="_width">_width</param>
	/// <param name="_height">_height</param>
	public override void setSize(int _width, int _height) {
	    base.setSize(_width, _height);
		// Keeps the background the same size as the window.
		uiImageContentBG.setSize(_width, _height);
	}

	/// <summary>
	/// setPosition
	/// </summary>
	/// <param name="_x">_x</param>
	/// <param name="_y">_y</param>
	public override void setPosition(int _x, int _y) {
		base.setPosition(_x, _y);
		uiImageContentBG.setPosition(_x, _y);
	}

	/// <summary>
	/// setTextPosition
	/// </summary>
	/// <param name="_x">_x</param>
	/// <param name="_y">_y</param>
	public void setTextPosition(int _x, int _y) {
		// locateObjects overwrites this position on its next run unless disableAutoMove is set.
		uiTextContent.setPosition(_x, _y);
	}

	//##################################################################

	/// <summary>
	/// オブジェクトの生成
	/// </summary>
	protected override void createObjects() {
		uiImageContentBG = new UIWrapImage(uiCanvas, UICanvas.PARTS_TYPE.NINE_PATCH);
		addOptionalUIAndInstantiate(uiImageContentBG);
		uiImageContentBG.setImage(UIResource.getResource(UIResource.NUM.LOGO_RES_START));
		uiImageContentBG.setUVPixel(912, 760, 112, 200);
		uiImageContentBG.setSize(720, 200);
		// A 112x200 source region is stretched to 720 wide; the 52-pixel left and right borders
		// keep the edges from stretching, while the zero top and bottom borders leave the 200
		// height as it is.
		uiImageContentBG.setNinePatchBorder(52.0f, 0.0f, 52.0f, 0.0f);

		//Textの設定
		uiTextContent = new UIWrapText(uiCanvas, UICanvas.PARTS_TYPE.RUBY_TEXT);
		addOptionalUIAndInstantiate(uiTextContent);
		uiTextContent.setColor(new Color32(43, 31, 26, 255));
		uiTextContent.setFontSize(29);

		if (windowType == WINDOW_TYPE.EVENT) {
			uiImageNameBG = new UIWrapImage(uiCanvas, UICanvas.PARTS_TYPE.NINE_PATCH);
			addOptionalUIAndInstantiate(uiImageNameBG);
			uiImageNameBG.setOpenCloseAnimation(UIBase.OPEN_CLOSE_ANIMATION.FADE);
			uiImageNameBG.setImage(UIResource.getResource(UIResource.NUM.LOGO_RES_START));
			uiImageNameBG.setUVPixel(512, 896, 72, 64);
			uiImageNameBG.setNinePatchBorder(32.0f, 0.0f, 32.0f, 0.0f);
			uiImageNameBG.setIndependentResumeFlag(true);
			// The name plate and name text start hidden, and setNameText shows them only when a
			// name is given.
			uiImageNameBG.setSuspendImmediately();

			uiTextName = new UIWrapText(uiCanvas);
			addOptionalUIAndInstantiate(uiTextName);
			uiTextName.setOpenCloseAnimation(UIBase.OPEN_CLOSE_ANIMATION.FADE);
			uiTextName.setFontSize(29);
			uiTextName.setColor(new Color32(255, 255, 255, 255));
			uiTextName.setIndependentResumeFlag(true);
			uiTextName.setSuspendImmediately();

			uiImagePushKey = new UIWrapImage(uiCanvas);
			addOptionalUIAndInstantiate(uiImagePushKey);
			uiImagePushKey.setImage(UIResource.getResource(UIResource.NUM.LOGO_RES_START));
			uiImagePushKey.setUVPixel(584, 904, 40, 24);
			uiImagePushKey.setSize(40, 24);
			//上下移動モジュール
			optFuncMovablePushKey = new UIOptFuncMovableTimeBaseAlpha(uiImagePushKey);
			optFuncMovablePushKey.setAutoRepeat(true);
			optFuncMovablePushKey.setMoveSpeedTimeBase(1.0f);
			// The prompt moves back and forth between the two positions set in locateObjects,
			// repeating without end.
			uiImagePushKey.addOptionalfunction(optFuncMovablePushKey);
		}

		// MARKET windows create no button, so uiButton stays null for them.
		if (windowType == WINDOW_TYPE.EVENT || windowType == WINDOW_TYPE.LOGIN_BONUS) {
			//ボタンの設定
			uiButton = new UIWrapButton(uiCanvas);
			addOptionalUIAndInstantiate(uiButton);
		}

		locateObjects();
	}

	/// <summary>
	/// オブジェクトを生成か復帰させた後に呼び出されるコールバック
	/// </summary>
	/// <param name="instantiate">instantiate</param>
	protected override void afterInstantiateOrResume(bool instantiate) {
		base.afterInstantiateOrResume(instantiate);
	}

	/// <summary>
	/// スクリーンサイズ変更後コールバック
	/// </summary>
	public override void CalledChangedScreenSize() {
		locateObjects();
	}

	/// <summary>
	/// オブジェクトの位置合わせ
	/// </summary>
	private void locateObjects() {
		if (uiButton != null) {
			// The button covers the whole screen, so a press anywhere sets its flag.
			uiButton.setSize(UIGlobal.uiScreen.getWidth(), UIGlobal.uiScreen.getHeight());
		}

		int _centerX = UIGlobal.uiScreen.getCenterX();
		int _baselineBottomY = UIGlobal.uiScreen.getBottomY();

		if (windowType == WINDOW_TYPE.EVENT) {
			int _offset = (int)uiCanvas.getCoords().getBottomY();
			
			// For EVENT windows only, the baseline is shifted by the canvas's bottom coordinate.
			_baselineBottomY += _offset;
		}

		if (uiImageNameBG != null) {
			int _baseYName = _baselineBottomY - 296 - 32;
			// Adding half the width pins the plate's left edge at centerX - 360, the same left
			// edge as the 720-wide content background, whose centre lands on centerX.
			uiImageNameBG.setPosition(_centerX - 360 + uiImageNameBG.getWidth() / 2,  _baseYName + 32);
			uiTextName.setPosition(_centerX - 360 + uiImageNameBG.getWidth() / 2,  _baseYName + 32);
		}
		if (!disableAutoMove){
			// The background's centre is placed at baseline - 248 + height / 2, so with height 200
			// it sits at baseline - 148.
			uiImageContentBG.setPosition(_centerX - 360 + uiImageContentBG.getWidth() / 2,  _baselineBottomY - 248 + uiImageContentBG.getHeight() / 2);
			uiTextContent.setAnchor(UIAnchor.POSX.LEFT, UIAnchor.POSY.TOP);
			// With a top-left anchor the text starts 41 pixels in from the background's left edge
			// (360 - 319).
			uiTextContent.setPosition(_centerX - 319, _baselineBottomY - 203);
		}
		if (uiImagePushKey != null) {
			uiImagePushKey.setPosition(_centerX + 288 + uiImagePushKey.getWidth() / 2, _baselineBottomY - 80 + uiImagePushKey.getHeight() / 2);
			optFuncMovablePushKey.setAutoRepeatPosition(uiImagePushKey.getX(), uiImagePushKey.getY() - 8);
			// The prompt bobs 8 pixels each way around its laid-out point, and it is recomputed on
			// every layout so it follows screen resizes.
			optFuncMovablePushKey.setDestinationPosition(uiImagePushKey.getX(), uiImagePushKey.getY() + 8);
		}
	}

	/// <summary>
	/// 名前テキストの設定
	/// </summary>
	/// <param name="_str">_str</param>
	public void setNameText(string _str) {

		// A null or empty name hides both the plate and the name text.
		if (!string.IsNullOrEmpty(_str)) {
			uiTextName.setText(_str);
			uiTextName.resume();

			int _nameMargin = 40;
			//テキストのサイズが入らない場合てもサイズ変更
			int _width = uiTextName.getTextWidth() + _nameMargin * 2;
			if (_width < 254) {
				_width = 254;
			}

			//テキストのサイズによって枠の横幅を変更する
			uiImageNameBG.setSize(_width, 64);
			// The plate's x position depends on its width, so layout must run again after the
			// resize.
			locateObjects();

			uiImageNameBG.resume();
		}
		else {
			uiTextName.setSuspend();
			uiImageNameBG.setSuspend();
		}
	}

	/// <summary>
	/// コンテントテキストの設定
	/// </summary>
	/// <param name="_str">_text</param>
	public void setContentText(string _str) {
		uiTextContent.setText(_str);
	}

	/// <summary>
	/// ボタンが押された
	/// </summary>
	public bool getPushedButton() {
		//ボタンが押されたか、かつ決定ボタンが離された
		if (KeyConfig.ActionUp(KeyActionType.MenuDecide)) {
			// Releasing the MenuDecide key counts as a press even when the button was not touched.
			return true;
		}
		return uiButton.getPushedFlag();
	}

	/// <summary>
	/// NPC PC 名前を取得する
	/// </summary>
	/// <param name="callback"></param>
	public void setNpcPcNameCallback(LegacyUIText.NpcPcNameCallback callback) {
		// Passes the callback straight to the content text.
		uiTextContent.setNpcPcNameCallback(callback);
	}

	
	private UITalkWindow.WINDOW_TYPE windowType = default(UITalkWindow.WINDOW_TYPE);
	/// <summary>
	/// When true, locateObjects leaves the content background and text wherever callers last put
	/// them.
	/// </summary>
	public bool disableAutoMove;
	private UIWrapButton uiButton;
	private UIWrapText uiTextContent;
	private UIWrapImage uiImageContentBG;
	private UIWrapText uiTextName;
	private UIWrapImage uiImageNameBG;
	private UIWrapImage uiImagePushKey;
	private UIOptFuncMovableTimeBaseAlpha optFuncMovablePushKey;
}
}
