/*
 * Builds and fills one status row for a table view, made of a title drawn over a stretched banner
 * image, a vertical stack of value lines and a right-aligned change value. A row is either built
 * from scratch through the three-argument constructor or bound to an existing GameObject through
 * Duplicate. SetItemData then creates one text per value string, resizes the row to fit them and
 * repositions every child through LocateObjects. SetChangeValue shows or hides the change value by
 * its sign.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Briletro
{
	public class LegacyUIStatusItem : LegacyUITableViewItemBase
	{
		/// <summary>
		/// Height equals the 32-pixel title band plus one 22-pixel value line; SetItemData resizes
		/// the row from the actual value count.
		/// </summary>
		public const int Width = 265;
		public const int Height = 54;

		FieldMessageResource _message;

		public UIStatusItemListData itemData;

		LegacyUIRawImage _titleImage;

		CustomText _titleText;
		CustomText[] _valueTexts;
		CustomText _changeValueText;

		public LegacyUIStatusItem( FieldMessageResource message )
		{
			_message = message;
		}
		/// <summary>
		/// Anchors the row top-left and creates its fixed children, so value texts and data must be
		/// added afterwards through SetItemData.
		/// </summary>
		public LegacyUIStatusItem( RectTransform parent , FieldMessageResource message , LegacyUICreator uiCreator ) : base ( parent )
		{
			_message = message;
			rectTransform.SetAnchor( RectTransformAnchor.TOP_LEFT );

			CreateObjects( uiCreator );
		}

		void CreateObjects( LegacyUICreator uiCreator )
		{
			Object resource = UIResource.getResource( UIResource.NUM.LOGO_RES_START );

			_titleImage = new LegacyUIRawImage( LegacyUIRawImage.ImageType.NinePatchClipRect , uiCreator );
			_titleImage.SetParent( rectTransform );
			_titleImage.SetAnchor( RectTransformAnchor.TOP_LEFT );
			_titleImage.SetImage( resource );
			// Takes a 40x32 pixel region of the logo resource and stretches it to 164x32, keeping
			// 16 pixels at each left and right edge unscaled.
			_titleImage.SetUVPixel( 848 , 328 , 40 , 32 );
			_titleImage.SetNinePatchBorder( 16 , 0 , 16 , 0 );
			_titleImage.SetSize( 164 , 32 );
			
			_titleText = uiCreator.CreateClipRectText();
			_titleText.rectTransform.SetAnchor( RectTransformAnchor.TOP_LEFT );
			_titleText.alignment = TextAnchor.MiddleCenter;
			_titleText.transform.SetParent( rectTransform , false );
			_titleText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_titleText.SetFontSize( 22 );
			_titleText.rectTransform.sizeDelta = new Vector2( 0 , 22 );

			_changeValueText = uiCreator.CreateClipRectText();
			_changeValueText.rectTransform.SetAnchor( RectTransformAnchor.TOP_LEFT );
			_changeValueText.alignment = TextAnchor.MiddleRight;
			_changeValueText.transform.SetParent( rectTransform , false );
			_changeValueText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_changeValueText.SetFontSize( 22 );
			_changeValueText.rectTransform.sizeDelta = new Vector2( 0 , 22 );

			SetSize( Width , Height );
			LocateObjects();
		}

		/// <summary>
		/// Binds to an already built row by child order, so the GameObject's first three children
		/// must be the raw image, the title text and the change value text.
		/// </summary>
		public void Duplicate( RectTransform parent , GameObject res )
		{
			this._parent = parent;
			this.gameObject = res;
			this.rectTransform = res.GetComponent<RectTransform>();
			this.rectTransform.SetParent( parent , false );

			var index = 0;
			Transform children = res.transform;
			_titleImage = new LegacyUIRawImage( children.GetChild( index++ ).GetComponent<RawImage>() );
			_titleText = children.GetChild( index++ ).GetComponent<CustomText>();
			_changeValueText = children.GetChild( index++ ).GetComponent<CustomText>();
		}

		void LocateObjects()
		{
			_titleImage.SetPosition( 86 , -16 );
			_titleText.rectTransform.anchoredPosition = new Vector2( 86 , -16 );
			// Value texts exist only after CreateValueText, so the first layout pass from
			// CreateObjects skips them.
			if( _valueTexts != null )
			{
				for( var i = 0; i < _valueTexts.Length; i++ )
				{
					// Each 22-pixel line sits below the 32-pixel title band, so value 0 is centred
					// at y -43 and value 1 at y -65.
					_valueTexts[i].rectTransform.anchoredPosition = new Vector2( 37 , -32 - _valueTexts[i].rectTransform.sizeDelta.y / 2 - 22 * i );
				}
			}
			// Shares the first value line's row, at x 257 on the right edge of the 265-pixel row.
			_changeValueText.rectTransform.anchoredPosition = new Vector2( 257 , -32 - _changeValueText.rectTransform.sizeDelta.y / 2 );
		}

		public RectTransform GetTransform()
		{
			return rectTransform;
		}

		public Vector2 GetSize()
		{
			return rectTransform.sizeDelta;
		}

		public override void SetSize( float _width , float _height )
		{
			base.SetSize( _width , _height );
		}

		/// <summary>
		/// Replaces the array on every call and parents each new text to this row.
		/// </summary>
		public void CreateValueText( int num , LegacyUICreator uiCreator )
		{
			_valueTexts = new CustomText[num];
			for( var i = 0; i < _valueTexts.Length; i++ )
			{
				CustomText valueText = uiCreator.CreateClipRectText();
				_valueTexts[i] = valueText;
				valueText.rectTransform.SetAnchor( RectTransformAnchor.TOP_LEFT );
				valueText.alignment = TextAnchor.MiddleLeft;
				valueText.transform.SetParent( rectTransform , false );
				valueText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				valueText.SetFontSize( 22 );
				valueText.rectTransform.sizeDelta = new Vector2( 0 , 22 );
			}
		}

		public void SetChangeValue( int value )
		{
			// A positive change is passed through TextUtil.Replace with message 1137 and tinted
			// blue, while zero hides the text.
			if( value > 0 )
			{
				_changeValueText.text = TextUtil.Replace( _message.fieldMessage.GetMessage( 1137 ) , value.ToString() );
				_changeValueText.color = new Color32( 164 , 197 , 241 , 255 );
				_changeValueText.gameObject.SetActive( true );
			}
			else if( 0 > value )
			{
				// The minus sign comes from ToString itself, so no message is needed.
				_changeValueText.text= value.ToString();
				_changeValueText.color = new Color32( 241 , 164 , 164 , 255 );
				_changeValueText.gameObject.SetActive( true );
			}
			else
			{
				_changeValueText.gameObject.SetActive( false );
			}
		}

		/// <summary>
		/// Must run on a row built with its children, since it writes to the title text and lays
		/// out every child.
		/// </summary>
		public void SetItemData( UIStatusItemListData data , LegacyUICreator uiCreator )
		{
			_titleText.text = data.title;
			var height = 0;
			CreateValueText( data.values.Length , uiCreator );
			for( var i = 0 ; i < data.values.Length ; i++ )
			{
				_valueTexts[i].text = data.values[i];
				height += 22;
			}
			// Height grows by 22 per value, so two values give 265 by 76.
			SetSize( 265 , 32 + height );
			LocateObjects();

 			itemData = data;
		}
	}

	/// <summary>
	/// Holds the title and value lines for one status row, plus fields used by the change display.
	/// </summary>
	public class UIStatusItemListData
	{
		public LegacyUIStatusWindow.StatusType statusType;
		public bool isChangeStatus;
		public string title;
		public string[] values;
		
		//以下、増減表示用データ
		public int beforeValue;
		public int afterValue;
		public int posIndexX;
	}
}
