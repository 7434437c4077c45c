/*
 * Draws a 432×112 framed panel that shows one of two contents: a title and a skin name under a
 * separator line, or a 352×66 block of free text. The constructor builds every part under the base
 * image's transform, so the anchor, position and visibility methods act on the base alone.
 * SetSkinInfo and SetOpenInfo switch between the two contents by toggling which parts are active.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro {
	public class UIRideOpenInfo {

		public const int Width = 432;
		public const int Height = 112;

		private LegacyUIRawImage uiBase;
		private LegacyUIRawImage uiLine;
		private CustomText textTitle;
		private CustomText textSkinInfo;
		private CustomText textOpenInfo;

		public UIRideOpenInfo( RectTransform parentTransform, FieldMessageResource messageResource, LegacyUICreator uiCreator ) {

			Object tex = UIResource.getResource( UIPreset.GetCommonTexture() );

			this.uiBase = new LegacyUIRawImage( LegacyUIRawImage.ImageType.NinePatch, uiCreator );
			this.uiBase.SetParent( parentTransform );
			this.uiBase.SetAnchor( RectTransformAnchor.Center );
			this.uiBase.SetImage( tex );
			// A 56-pixel region stretched with 24-unit borders on all four sides keeps the frame
			// corners intact at 432×112.
			this.uiBase.SetUVPixel( 512, 88, 56, 56 );
			this.uiBase.SetNinePatchBorder( 24f, 24f, 24f, 24f );
			this.uiBase.SetSize( UIRideOpenInfo.Width, UIRideOpenInfo.Height );

			RectTransform baseRectTransform = uiBase.GetRectTransform();

			this.uiLine = new LegacyUIRawImage( LegacyUIRawImage.ImageType.NinePatch, uiCreator );
			this.uiLine.SetParent( baseRectTransform );
			this.uiLine.SetAnchor( RectTransformAnchor.Top );
			this.uiLine.SetImage( tex );
			this.uiLine.SetUVPixel( 512 + 24, 496, 24, 8 );
			this.uiLine.SetNinePatchBorder( 8f, 0, 8f, 0f );
			// The line is 408 wide (432 - 24), anchored at the top and 45 down, just below the
			// title box, which ends at -41.
			this.uiLine.SetSize( UIRideOpenInfo.Width - 24, 8f );
			this.uiLine.SetPosition( 0f, -45f );

			Vector2 uiSize;
			this.textTitle = uiCreator.CreateText();
			this.textTitle.transform.SetParent( baseRectTransform, false );
			textTitle.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			textTitle.alignment = TextAnchor.UpperLeft;
			textTitle.color = UIPreset.GetNormalTextColor();
			textTitle.SetFontSize( 22 );
			uiSize = new Vector2( 264f, 22f );
			textTitle.rectTransform.sizeDelta = uiSize;
			// Centre from the top-left anchor: x = 42 + 132 = 174 and y = -19 - 11 = -30, so the
			// 264×22 box starts 42 in and 19 down.
			textTitle.rectTransform.anchoredPosition = new Vector2( 42f + uiSize.x * 0.5f, -19 -uiSize.y * 0.5f );
			textTitle.text = messageResource.rideMessage.GetMessage( 309 );

			this.textSkinInfo = uiCreator.CreateText();
			this.textSkinInfo.transform.SetParent( baseRectTransform, false );
			textSkinInfo.rectTransform.SetAnchor(RectTransformAnchor.Center);
			textSkinInfo.alignment = TextAnchor.MiddleCenter;
			textSkinInfo.color = UIPreset.GetNormalTextColor();
			textSkinInfo.SetFontSize( 22 );
			uiSize = new Vector2( 264f, 22f );
			textSkinInfo.rectTransform.sizeDelta = uiSize;
			textSkinInfo.rectTransform.anchoredPosition = new Vector2( 0, -20 );

			this.textOpenInfo = uiCreator.CreateText();
			this.textOpenInfo.transform.SetParent( baseRectTransform, false );
			textOpenInfo.rectTransform.SetAnchor(RectTransformAnchor.Center);
			textOpenInfo.alignment = TextAnchor.MiddleCenter;
			textOpenInfo.color = UIPreset.GetNormalTextColor();
			textOpenInfo.SetFontSize( 22 );
			// Three 22-unit lines tall and 352 wide, centred in the panel.
			uiSize = new Vector2( 352f, 22f*3 );
			textOpenInfo.rectTransform.sizeDelta = uiSize;
			textOpenInfo.rectTransform.anchoredPosition = new Vector2( 0, 0 );
		}

		/// <summary>
		/// Only the base is destroyed here; the line and the texts are parented under its
		/// transform.
		/// </summary>
		public void Destroy() {
			if ( uiBase != null ) {
				uiBase.Destroy();
				uiBase = null;
			}
		}

		/// <summary>
		/// Skin mode shows the line, title and skin name, and hides the free-text block.
		/// </summary>
		public void SetSkinInfo( RideOpenLookData rideLookData ) {
			textSkinInfo.text = rideLookData.name;

			uiLine.SetActive( true );
			textTitle.SetActive( true );
			textSkinInfo.SetActive( true );
			textOpenInfo.SetActive( false );
		}

		/// <summary>
		/// Text mode hides the title parts and also clears the skin name.
		/// </summary>
		public void SetOpenInfo( string openInfo ){
			textSkinInfo.text = "";
			textOpenInfo.text = openInfo;

			uiLine.SetActive( false );
			textTitle.SetActive( false );
			textSkinInfo.SetActive( false );
			textOpenInfo.SetActive( true );
		}

		public void SetAnchor( RectTransformAnchor anchor ) {
			uiBase.SetAnchor( anchor );
		}

		public void SetPosition( float x, float y ) {
			uiBase.SetPosition( x, y );
		}

		public void SetActive( bool b ) {
			uiBase.SetActive( b );
		}

		public bool IsActive() {
			return uiBase.IsActive();
		}

	}

}
