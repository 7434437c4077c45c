/*
 * Builds and fills one 432×72 row of a material cost list: a nine-patch base, a separator line, an
 * icon and three texts for the name, the required count and the owned count. A row is either built
 * from scratch by CreateObjects or bound to a cloned GameObject by Duplicate. Duplicate finds the
 * parts by child index, so both paths must keep the same part order. SetData then writes one
 * UIRideMaterialData into the row, choosing a Zell or an item layout, and turns the required count
 * red when it exceeds the amount held.
 */
using UnityEngine;

using UnityEngine.UI;

namespace Briletro {
	public class UIRideMaterialItem : LegacyUITableViewItemBase {

		public const int Width = 432;
		public const int Height = 72;

		/// <summary>
		/// The data most recently bound by SetData.
		/// </summary>
		public UIRideMaterialData itemData;

		private LegacyUIRawImage uiBase;
		private LegacyUIRawImage uiLine;
		private LegacyUIRawImage uiIcon;
		private CustomText textName;
		private CustomText textNeedCount;
		private CustomText textHaveCount;

		public UIRideMaterialItem( RectTransform parentTransform ) : base( parentTransform ) {
			rectTransform.SetAnchor( RectTransformAnchor.TopLeft );
		}

		/// <summary>
		/// Creates an empty wrapper with no GameObject or parts; Duplicate must run before SetData,
		/// since it supplies the GameObject and every part.
		/// </summary>
		public UIRideMaterialItem() : base() {
		}

		/// <summary>
		/// Call once on a row made with the parent constructor. The parts are parented in a fixed
		/// order (base, line, icon, name, need, have), and Duplicate reads them back by that child
		/// index.
		/// </summary>
		public void CreateObjects( LegacyUICreator uiCreator ) {

			Object tex = UIResource.getResource( UIPreset.GetCommonTexture() );

			this.uiBase = new LegacyUIRawImage( LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator );
			this.uiBase.SetParent( rectTransform );
			uiBase.SetImage( tex );
			// Base and line are cut by pixel rectangle from the shared common texture; the 40-unit
			// left and right nine-patch borders keep the ends unstretched when the 72-wide region
			// is drawn 432 wide.
			uiBase.SetUVPixel( 600, 512, UIRideMaterialItem.Height, UIRideMaterialItem.Height );
			uiBase.SetNinePatchBorder( 40f, 0f, 40f, 0f );
			uiBase.SetSize( 432f, 72f );

			this.uiLine = new LegacyUIRawImage( LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator );
			this.uiLine.SetParent( rectTransform );
			uiLine.SetImage( tex );
			uiLine.SetUVPixel( 512, 496, 24, 8 );
			uiLine.SetNinePatchBorder( 8f, 0f, 8f, 0f );
			uiLine.SetSize( 336f, 8f );
			uiLine.SetPosition( 32f, 0f );

			this.uiIcon = new LegacyUIRawImage( LegacyUIRawImage.ImageType.ClipRect, uiCreator );
			this.uiIcon.SetParent( rectTransform );
			uiIcon.SetAnchor( RectTransformAnchor.Center );
			uiIcon.SetSize( 56f, 56f );
			// The 56-square icon is centred at x = -172 from the row centre, so it spans -200 to
			// -144, leaving 16 units to the row's left edge at -216.
			uiIcon.SetPosition( -172f, 0f );

			Vector2 uiSize;
			this.textName = uiCreator.CreateClipRectText();
			this.textName.transform.SetParent( rectTransform, false);
			textName.rectTransform.SetAnchor( RectTransformAnchor.Center );
			textName.alignment = TextAnchor.MiddleLeft;
			textName.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			textName.SetFontSize( 22 );
			uiSize = new Vector2( 330f, 22f );
			textName.rectTransform.sizeDelta = uiSize;
			// The anchored position is the rect centre. Adding half the width pins the left edge
			// at x = -136, which gives a centre of (29, 16) for the 330×22 box and puts the name
			// above the middle line.
			textName.rectTransform.anchoredPosition = new Vector2( -136f + uiSize.x * 0.5f, 5f + uiSize.y * 0.5f );

			this.textNeedCount = uiCreator.CreateClipRectText();
			this.textNeedCount.transform.SetParent( rectTransform, false);
			textNeedCount.rectTransform.SetAnchor( RectTransformAnchor.Center );
			textNeedCount.alignment = TextAnchor.MiddleRight;
			textNeedCount.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			textNeedCount.SetFontSize( 22 );
			uiSize = new Vector2( 330f, 22f );
			textNeedCount.rectTransform.sizeDelta = uiSize;
			// Same box as the name but right-aligned, so the required count shares the upper line
			// and reads from its right end.
			textNeedCount.rectTransform.anchoredPosition = new Vector2( -136f + uiSize.x * 0.5f, 5f + uiSize.y * 0.5f );

			this.textHaveCount = uiCreator.CreateClipRectText();
			this.textHaveCount.transform.SetParent( rectTransform, false);
			textHaveCount.rectTransform.SetAnchor( RectTransformAnchor.Center );
			textHaveCount.alignment = TextAnchor.MiddleRight;
			textHaveCount.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			textHaveCount.SetFontSize( 22 );
			uiSize = new Vector2( 330f, 22f );
			textHaveCount.rectTransform.sizeDelta = uiSize;
			// Mirrored vertically to y = -16, putting the owned count right-aligned on the lower
			// line.
			textHaveCount.rectTransform.anchoredPosition = new Vector2( -136f + uiSize.x * 0.5f, -( 5f + uiSize.y * 0.5f ) );

			SetSize( 432f, 72f );
		}

		/// <summary>
		/// Binds this wrapper to a clone of a row built by CreateObjects instead of creating parts.
		/// Each GetChild index assumes the clone's children are in creation order, so adding or
		/// reordering a part in CreateObjects needs the same change here.
		/// </summary>
		public void Duplicate( RectTransform parent, GameObject baseObject ) {
			_parent = parent;
			gameObject = baseObject;
			rectTransform = baseObject.GetComponent<RectTransform>();
			// With worldPositionStays false, the clone keeps its local layout under the new parent
			// rather than its world position.
			rectTransform.SetParent( parent, false );

			int baseChildCount = 0;
			Transform goTransform = baseObject.transform;
			
			this.uiBase = new LegacyUIRawImage( goTransform.GetChild( baseChildCount++ ).GetComponent<RawImage>() );

			this.uiLine = new LegacyUIRawImage( goTransform.GetChild( baseChildCount++ ).GetComponent<RawImage>() );

			this.uiIcon = new LegacyUIRawImage( LegacyUIRawImage.ImageType.ClipRect, goTransform.GetChild( baseChildCount++ ).GetComponent<RawImage>() );

			this.textName = goTransform.GetChild( baseChildCount++ ).GetComponent<CustomText>();
			this.textNeedCount = goTransform.GetChild( baseChildCount++ ).GetComponent<CustomText>();
			this.textHaveCount = goTransform.GetChild( baseChildCount++ ).GetComponent<CustomText>();
		}

		/// <summary>
		/// Zell rows take their name and icon from fixed message and texture entries. Item rows
		/// take the name from the master item and pick the icon by material category; when the
		/// category is None they fall back to the localized texture and the precomputed
		/// itemIconType.
		/// </summary>
		public void SetData( UIRideMaterialData inItemData, FieldMessageResource messageResource ) {
			this.itemData = inItemData;

			bool iconEnabled = false;
			if ( itemData.isZell ) {
				string messageFormatZell = messageResource.rideMessage.GetMessage( 303 );
				textName.text = messageResource.rideMessage.GetMessage( 302 );
				// Both counts go through the same format message, each substituting its own
				// number.
				textNeedCount.text = TextUtil.Replace( messageFormatZell, itemData.needNum.ToString() );
				textHaveCount.text = TextUtil.Replace( messageFormatZell, itemData.haveNum.ToString() );

				Object tex = UIResource.getResource( UIPreset.GetCommonTexture() );
				uiIcon.SetImage( tex );
				uiIcon.SetUVPixel( 968, 592, 56, 56 );
				iconEnabled = true;
			} else {
				string messageFormatItem = messageResource.rideMessage.GetMessage( 304 );
				textName.text = itemData.itemData.name;
				textNeedCount.text = TextUtil.Replace( messageFormatItem, itemData.needNum.ToString() );
				textHaveCount.text = TextUtil.Replace( messageFormatItem, itemData.haveNum.ToString() );

				if ( itemData.itemData.materialCategory != MaterialCategory.None ) {
					Object tex = UIResource.getResource( UIPreset.GetCommonTexture() );
					uiIcon.SetImage( tex );
					iconEnabled = LegacyUIUtil.SetItemIconByMaterialCategory( itemData.itemData.materialCategory, uiIcon );
				} else {
					Object tex = UIResource.getResource( UIPreset.GetLocalizeTexture() );
					uiIcon.SetImage( tex );
					iconEnabled = LegacyUIUtil.SetItemIcon( itemData.itemIconType, uiIcon );
				}
			}

			// Hides the icon whenever the chosen icon helper returns false; Zell rows always show
			// theirs.
			uiIcon.SetActive( iconEnabled );

			// A shortage marks the required count red: need 5 with 3 held turns it red, while need
			// 3 with 3 held takes the else branch. That branch restores white, so a reused row
			// does not keep an earlier red.
			if ( itemData.needNum > itemData.haveNum ) {
				textNeedCount.color = new Color32( 255, 58, 58, 255 );
			} else {
				textNeedCount.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			}
		}

	}

}
