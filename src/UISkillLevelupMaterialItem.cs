/*
 * One row of the level-up cost list. It contains a dark backing plate, tinted plates for the held
 * and needed counts, an icon plate with an icon, and five text labels. A row is made in one of two
 * ways: the three-argument constructor builds every child through CreateObjects, while the
 * one-argument constructor followed by Duplicate wraps an instantiated copy of such a row by
 * finding its children by index. SetLevelUpData fills the labels and icon from one list entry and
 * colors the needed count red when too few are held.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro {
	public class UISkillLevelupMaterialItem : LegacyUITableViewItemBase {
		public const int	Width	= 480;
		public const int	Height	= 124;

		private FieldMessageResource _message;
		
		private LegacyUIRawImage _baseImage;
		private LegacyUIRawImage _haveNumBaseImage;
		private LegacyUIRawImage _needNumBaseImage;
		private LegacyUIRawImage _iconBaseImage;
		private LegacyUIRawImage _iconImage;
		
		private CustomText _nameText;
		private CustomText _haveNumTitleText;
		private CustomText _haveNumText;
		private CustomText _needNumTitleText;
		private CustomText _needNumText;

		/**
		 * コンストラクタ
		 * プレファブ生成用なのでここでPanelWindowの参照はしない
		 */
		public UISkillLevelupMaterialItem (FieldMessageResource message) {
			_message = message;
		}

		public UISkillLevelupMaterialItem(RectTransform parent,FieldMessageResource message, LegacyUICreator uiCreator) : base ( parent ) {
			_message = message;
			
			rectTransform.SetAnchor( RectTransformAnchor.TopLeft );

			CreateObjects(uiCreator);
		}
		/// <summary>
		/// Children are parented in this order: the five raw images (base, held plate, needed
		/// plate, icon plate, icon), then the name, needed title, needed count, held title and held
		/// count texts. Duplicate reads them back by child index in this same order, so any change
		/// to the order here must be repeated there.
		/// </summary>
		private void CreateObjects(LegacyUICreator uiCreator){
			Object res = UIResource.getResource( UIResource.NUM.TITLE_ILLUST_ALPHA );
			Object res2 = UIResource.getResource ( UIResource.NUM.LOGO_RES_START );
			
			_baseImage = LegacyUIUtil.CreateBaseImage( LegacyUIRawImage.ImageType.NinePatchClipRect , res ,uiCreator);
			_baseImage.SetParent( rectTransform );
			_baseImage.SetColor(UnityEngine.Color.black);
			_baseImage.SetAlphaColor( 0.5f );
			// The backing plate is 116 high inside a 124-high row, which leaves 8 of the row
			// uncovered.
			_baseImage.SetSize( Width , Height - 8 );
			
			_haveNumBaseImage = LegacyUIUtil.CreateBaseImage( LegacyUIRawImage.ImageType.NinePatchClipRect , res ,uiCreator);
			_haveNumBaseImage.SetParent( rectTransform );
			_haveNumBaseImage.SetColor( UIGlobal.TAG_COLOR );
			_haveNumBaseImage.SetAlphaColor( 0.25f );
			_haveNumBaseImage.SetPosition( -40 , -20 );
			_haveNumBaseImage.SetSize( 164 , 42 );
			
			_needNumBaseImage = LegacyUIUtil.CreateBaseImage( LegacyUIRawImage.ImageType.NinePatchClipRect , res ,uiCreator);
			_needNumBaseImage.SetParent( rectTransform );
			_needNumBaseImage.SetColor( UIGlobal.TAG_COLOR );
			_needNumBaseImage.SetAlphaColor( 0.25f );
			_needNumBaseImage.SetPosition( 142 , -20 );
			_needNumBaseImage.SetSize( 164 , 42 );
			
			_iconBaseImage  = LegacyUIUtil.CreateBaseImage( LegacyUIRawImage.ImageType.NinePatchClipRect , res ,uiCreator);
			_iconBaseImage.SetParent( rectTransform );
			_iconBaseImage.SetColor( UIGlobal.TAG_COLOR );
			_iconBaseImage.SetAlphaColor( 0.25f );
			_iconBaseImage.SetPosition( -182 ,0 );
			_iconBaseImage.SetSize( 96, 96 );
			
			// The icon is built directly on res2 rather than through CreateBaseImage.
			// SetLevelUpData later shows a 56-pixel region of it with SetUVPixel.
			_iconImage  = new LegacyUIRawImage( LegacyUIRawImage.ImageType.NinePatchClipRect ,uiCreator);
			_iconImage.SetParent( rectTransform );
			_iconImage.SetImage( res2 );
			_iconImage.SetAnchor( RectTransformAnchor.Center );
			_iconImage.SetPosition( -182 ,0 );
			_iconImage.SetSize( 96, 96 );

			_nameText = uiCreator.CreateClipRectText( );
			_nameText.rectTransform.SetAnchor( RectTransformAnchor.Center );
			_nameText.alignment = TextAnchor.MiddleLeft;
			_nameText.transform.SetParent( rectTransform , false );
			_nameText.color = UIGlobal.IMAGE_COLOR_WHITE;
			_nameText.SetFontSize( 20 );
			_nameText.SetPosition( -120 , 34 );
			_nameText.rectTransform.sizeDelta = new Vector2(0,20);
			
			_needNumTitleText = uiCreator.CreateClipRectText( );
			_needNumTitleText.rectTransform.SetAnchor( RectTransformAnchor.Center );
			_needNumTitleText.alignment = TextAnchor.MiddleLeft;
			_needNumTitleText.transform.SetParent( rectTransform , false );
			_needNumTitleText.color = UIGlobal.IMAGE_COLOR_WHITE;
			_needNumTitleText.SetFontSize( 20 );
			_needNumTitleText.SetPosition( 74 , -21);
			_needNumTitleText.rectTransform.sizeDelta = new Vector2(0,20);
			_needNumTitleText.text = "消費";
			
			_needNumText = uiCreator.CreateClipRectText( );
			_needNumText.rectTransform.SetAnchor( RectTransformAnchor.Center );
			_needNumText.alignment = TextAnchor.MiddleRight;
			_needNumText.transform.SetParent( rectTransform , false );
			_needNumText.color = UIGlobal.IMAGE_COLOR_WHITE;
			_needNumText.SetFontSize( 20 );
			_needNumText.SetPosition( 210 , -21);
			_needNumText.rectTransform.sizeDelta = new Vector2(0,20);

			_haveNumTitleText = uiCreator.CreateClipRectText( );
			_haveNumTitleText.rectTransform.SetAnchor( RectTransformAnchor.Center );
			_haveNumTitleText.alignment = TextAnchor.MiddleLeft;
			_haveNumTitleText.transform.SetParent( rectTransform , false );
			_haveNumTitleText.color = UIGlobal.IMAGE_COLOR_WHITE;
			_haveNumTitleText.SetFontSize( 20 );
			_haveNumTitleText.SetPosition( -106 , -21 );
			_haveNumTitleText.rectTransform.sizeDelta = new Vector2(0,20);
			_haveNumTitleText.text = "所持";
			
			_haveNumText = uiCreator.CreateClipRectText( );
			_haveNumText.rectTransform.SetAnchor( RectTransformAnchor.Center );
			_haveNumText.alignment = TextAnchor.MiddleRight;
			_haveNumText.transform.SetParent( rectTransform , false );
			_haveNumText.color = UIGlobal.IMAGE_COLOR_WHITE;
			_haveNumText.SetFontSize( 20 );
			_haveNumText.SetPosition( 28 , -21 );
			_haveNumText.rectTransform.sizeDelta = new Vector2(0,20);

			SetSize( Width , Height );
		}
		/// <summary>
		/// Adopts a cloned row by setting the base class's parent, game object and rect transform,
		/// then reparenting the clone under the list content without keeping world position. Each
		/// field is rebound to the child at the index CreateObjects gave it. A clone with fewer
		/// children makes GetChild fail.
		/// </summary>
		public void Duplicate ( RectTransform parent , GameObject res ) {
			_parent = parent;
			gameObject = res;
			rectTransform = res.GetComponent<RectTransform>( );
			rectTransform.SetParent( parent, false );
			
			int i = 0;
			Transform t = res.transform;
			_baseImage = new LegacyUIRawImage( t.GetChild(i++).GetComponent<RawImage>( ) );
			_haveNumBaseImage = new LegacyUIRawImage( t.GetChild(i++).GetComponent<RawImage>( ) );
			_needNumBaseImage = new LegacyUIRawImage( t.GetChild(i++).GetComponent<RawImage>( ) );
			_iconBaseImage = new LegacyUIRawImage( t.GetChild(i++).GetComponent<RawImage>( ) );
			_iconImage = new LegacyUIRawImage( t.GetChild(i++).GetComponent<RawImage>( ) );
			
			_nameText = t.GetChild(i++).GetComponent<CustomText>( );
			_needNumTitleText = t.GetChild(i++).GetComponent<CustomText>( );
			_needNumText = t.GetChild(i++).GetComponent<CustomText>( );
			_haveNumTitleText = t.GetChild(i++).GetComponent<CustomText>( );
			_haveNumText = t.GetChild(i++).GetComponent<CustomText>( );

		}
		public RectTransform GetTransform() {
			return rectTransform;
		}
		public override void SetSize ( float _width , float _height ) {
			base.SetSize ( _width , _height );
		}
		/// <summary>
		/// Every field is rewritten on each call because rows are reused for different entries as
		/// the list scrolls.
		/// </summary>
		public void SetLevelUpData( UISkillLevelUpMaterialData data ) {
			if ( data.isZell ) {
				// Money entries take their name from message 4001 and a fixed icon region. The
				// icon is re-enabled in case an earlier item entry hid it.
				_nameText.text = _message.skillMenuMessage.GetMessage(4001);
				_needNumText.text = data.needNum.ToString( );
				_haveNumText.text = data.haveNum.ToString( );
				_iconImage.SetUVPixel( 968, 592, 56, 56 );
				_iconImage.SetActive( true );
			} else {
				_nameText.text = data.itemData.name;
				_needNumText.text = data.needNum.ToString( );
				_haveNumText.text = data.haveNum.ToString( );
				// Item entries whose category is not None pick a 56-pixel cell from a grid six
				// cells wide.
				if ( data.itemData.materialCategory != MaterialCategory.None ) {
					int category = (int) data.itemData.materialCategory;
					// For example, category 8 gives (8-1)%6 = 1 and (8-1)/6 = 1, so x is 744 and y
					// is 704. Category 1 gives the first cell, at 688, 648.
					int x = 688 + ( (category - 1) % 6 ) * 56;
					int y = 648 + ( (category - 1) / 6 ) * 56;
					_iconImage.SetUVPixel( x, y, 56, 56 );
					_iconImage.SetActive( true );
				} else {
					// Only the icon is hidden here; the icon plate stays visible.
					_iconImage.SetActive( false );
				}
			}
			// Only a shortfall turns the needed count red, for example need 5 with 3 held. Equal
			// counts use the normal color. The color is set on both branches so a reused row never
			// keeps a previous red.
			if ( data.needNum > data.haveNum ) {
				_needNumText.color = new Color32 ( 255, 58, 58, 255 );
			} else {
				_needNumText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			}
		}
	}
}
