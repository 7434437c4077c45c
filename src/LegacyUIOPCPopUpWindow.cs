/*
 * Builds a centered pop-up with a nine-patch frame, two top decorations, a close button, a
 * character line and a detail line, plus a two-column grid of buttons that the caller adds by id.
 * Every part is parented to one animation object's transform, and the frame and that object are
 * resized each time the button list changes. The caller polls GetIsCloseButtonPushed and GetResult
 * to learn what was pressed. GetResult reports the pressed button's id, with NONE meaning nothing
 * was pressed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Describes one menu entry. LegacyUITargetOPCMenu keeps one instance as its record of the last
	/// pushed item, with itemType set to NONE while nothing is pending; enable starts as true.
	/// </summary>
	public class UISystemMenuItemData
	{
		public int allIndex;
		public int itemType;
		public string title;
		public bool selected;
		public bool enable = true;
	}

	public class LegacyUIOPCPopUpWindow
	{
		/// <summary>
		/// Id that means "no button". AddButton refuses it, so GetResult can return it
		/// unambiguously when nothing is pushed.
		/// </summary>
		public const int NONE = -1;

		/// <summary>
		/// Frame size with no buttons; each button row adds ButtonSpaceHeight to the height.
		/// </summary>
		private const float BaseWindowWidth = 688;
		private const float BaseWindowHeight = 124;
		private const float ButtonHeightOffset = 60;
		private const float ButtonWidth = 304;
		private const float ButtonHeight = 56;
		private const float ButtonSpaceHeight = 80;

		/// <summary>
		/// Pairs a caller-chosen id with its label and the button built for it; GetResult maps a
		/// pushed button back to id through this.
		/// </summary>
		private class ButtonData
		{
			public int id;
			public string name;
			public LegacyUIRawImageButton button;

			public ButtonData( int id, string name )
			{
				this.id = id;
				this.name = name;
			}
		}

		private LegacyUICreator _uiCreator;
		private UICanvas _uiCanvas;
		private FieldMessageResource _message;
		private LegacyUIAnimationObjectNew _animationObject;
		private LegacyUIRawImage _window;
		private LegacyUIRawImage _windowTopDecoLeft;
		private LegacyUIRawImage _windowTopDecoRight;
		private LegacyUIRawImageButton _closeButton;
		private CustomText _charaInfomation;
		private CustomText _detailInfomation;
		private List<ButtonData> _buttonDataList = new List<ButtonData>();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LegacyUIOPCPopUpWindow( LegacyUICreator uiCreator, UICanvas uiCanvas, FieldMessageResource message )
		{
			// Every visual part below is parented to the animation object's transform, so
			// positioning, sizing or destroying that object applies to the whole pop-up.
			_uiCreator = uiCreator;
			_uiCanvas = uiCanvas;
			_message = message;
			_animationObject = new LegacyUIAnimationObjectNew( _uiCanvas.canvasTransform, string.Empty );
			_animationObject.SetAnchor( RectTransformAnchor.Center );
			_animationObject.SetPosition( 0, 0 );
			_animationObject.SetSize( BaseWindowWidth, BaseWindowHeight );
			RectTransform animationObjectTransform = _animationObject.GetTransform();
			UnityEngine.Object uiTexture = UIResource.getResource( UIPreset.GetCommonTexture() );

			_window = new LegacyUIRawImage( LegacyUIRawImage.ImageType.NinePatch, _uiCreator );
			_window.SetParent( animationObjectTransform );
			_window.SetAnchor( RectTransformAnchor.Center );

			_window.SetImage( uiTexture );
			_window.SetUVPixel( 512, 400, 72, 96 );
			_window.SetNinePatchBorder( 32, 48, 32, 48 );
			_window.SetSize( BaseWindowWidth, BaseWindowHeight );

			// The left and right decorations use the same texture region; the left one is flipped
			// horizontally with scale -1 and placed at -158 to mirror the right one at 158.
			_windowTopDecoLeft = new LegacyUIRawImage( LegacyUIRawImage.ImageType.Normal, _uiCreator );
			_windowTopDecoLeft.SetParent( animationObjectTransform );
			_windowTopDecoLeft.SetAnchor( RectTransformAnchor.Top );
			_windowTopDecoLeft.SetImage( uiTexture );
			_windowTopDecoLeft.SetUVPixel( 648, 720, 40, 24 );
			_windowTopDecoLeft.SetSize( 40, 24 );
			_windowTopDecoLeft.SetScale( -1, 1 );
			_windowTopDecoLeft.SetPosition( -158, -32 );

			_windowTopDecoRight = new LegacyUIRawImage( LegacyUIRawImage.ImageType.Normal, _uiCreator );
			_windowTopDecoRight.SetParent( animationObjectTransform );
			_windowTopDecoRight.SetAnchor( RectTransformAnchor.Top );
			_windowTopDecoRight.SetImage( uiTexture );
			_windowTopDecoRight.SetUVPixel( 648, 720, 40, 24 );
			_windowTopDecoRight.SetSize( 40, 24 );
			_windowTopDecoRight.SetPosition( 158, -32 );

			_closeButton = new LegacyUIRawImageButton( _uiCreator );
			_closeButton.SetParent( animationObjectTransform );
			_closeButton.SetAnchor( RectTransformAnchor.TopRight );
			_closeButton.baseImage.SetImage( uiTexture );
			_closeButton.baseImage.SetUVPixel( 768, 320, 32, 32 );
			_closeButton.SetSize( 32, 32 );
			_closeButton.SetColliderSize( 32, 32 );
			_closeButton.SetPosition( -28, -28 );
			// The close button shows only its image, so its text child is hidden.
			_closeButton.GetTextTransform().gameObject.SetActive( false );

			_charaInfomation = _uiCreator.CreateText();
			_charaInfomation.rectTransform.SetParent( animationObjectTransform, false );
			_charaInfomation.rectTransform.SetAnchor( RectTransformAnchor.Top );
			_charaInfomation.alignment = TextAnchor.UpperCenter;
			_charaInfomation.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_charaInfomation.SetPosition( 0, -16 );

			_detailInfomation = _uiCreator.CreateText();
			_detailInfomation.rectTransform.SetParent( animationObjectTransform, false );
			_detailInfomation.rectTransform.SetAnchor( RectTransformAnchor.Left );
			_detailInfomation.alignment = TextAnchor.UpperLeft;
			_detailInfomation.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			_detailInfomation.SetPosition( 32, -48 );
		}

		public void Destroy()
		{
			// The null check makes a second Destroy call do nothing.
			if( _animationObject != null )
			{
				_animationObject.Destroy();
				_animationObject = null;
			}
		}

		public void SetCharaInfomation( string job, string level, string name )
		{
			// Fills message 919 from the field message resource with job, level and name through
			// TextUtil.Replace; the short overload below uses a fixed label instead.
			_charaInfomation.text = TextUtil.Replace( _message.fieldMessage.GetMessage( 919 ), job, level, name );
		}

		public void SetCharaInfomation( string name )
		{
			_charaInfomation.text = "名前:" + name;
		}

		public void SetDetailInfomation( string bond, string mood )
		{
			_detailInfomation.text = TextUtil.Replace( _message.fieldMessage.GetMessage( 920 ), bond, mood );
		}

		public void SetDetailInfomation( string mood )
		{
			_detailInfomation.text = "自己紹介:" + mood;
		}

		public bool GetIsCloseButtonPushed()
		{
			return _closeButton.GetPushedFlag();
		}

		/// <summary>
		/// Ignores NONE and any id already present, so ids stay unique. A duplicate call keeps the
		/// first label, because the later name is dropped.
		/// </summary>
		public void AddButton( int buttonId, string buttonName )
		{
			if( buttonId == NONE )
			{
				return;
			}

			bool findId = false;
			for( int i = 0; i < _buttonDataList.Count; i++ )
			{
				if( _buttonDataList[i].id == buttonId )
				{
					findId = true;
					break;
				}
			}
			if( findId == true )
			{
				return;
			}

			ButtonData buttonData = new ButtonData( buttonId, buttonName );
			buttonData.button = CreateButton( buttonName );
			_buttonDataList.Add( buttonData );

			// サイズと位置を更新する
			RefleshPopUpWindowLocationAndSize();
		}

		public void ClearButtonData()
		{
			int numData = _buttonDataList.Count;
			// Walks backward so RemoveAt never shifts an index that is still to be visited; each
			// button is destroyed before its entry is dropped.
			for( int i = numData - 1; 0 <= i; i-- )
			{
				_buttonDataList[i].button.Destroy();
				_buttonDataList[i].button = null;
				_buttonDataList.RemoveAt( i );
			}

			// サイズと位置を更新する
			RefleshPopUpWindowLocationAndSize();
		}

		public int GetButtonCount()
		{
			return _buttonDataList.Count;
		}

		/// <summary>
		/// Returns the id of the first pushed button in insertion order, or NONE if the list is
		/// empty or no flag is set.
		/// </summary>
		public int GetResult()
		{
			int result = NONE;
			for( int i = 0; i < _buttonDataList.Count; i++ )
			{
				if( _buttonDataList[i].button.GetPushedFlag() )
				{
					result = _buttonDataList[i].id;
					break;
				}
			}
			return result;
		}

		public void SetButtonControlEnable( int buttonId, bool b )
		{
			for( int i = 0; i < _buttonDataList.Count; i++ )
			{
				// Changes only a button whose state differs from b and stops at the first id
				// match. An unknown id does nothing.
				if( _buttonDataList[i].id == buttonId && _buttonDataList[i].button.GetEnableControl() != b )
				{
					_buttonDataList[i].button.SetEnableControlAndColor( b );
					break;
				}
			}
		}

		private LegacyUIRawImageButton CreateButton( string buttonName )
		{
			UnityEngine.Object uiTexture = UIResource.getResource( UIPreset.GetCommonTexture() );
			LegacyUIRawImageButton button = new LegacyUIRawImageButton( LegacyUIRawImage.ImageType.NinePatch, _uiCreator );
			button.SetParent( _animationObject.GetTransform() );
			button.SetAnchor( RectTransformAnchor.Top );
			button.baseImage.SetImage( uiTexture );
			button.baseImage.SetUVPixel( 512, 352, 56, 48 );
			button.baseImage.SetNinePatchBorder( 24, 0, 24, 0 );
			button.SetSize( ButtonWidth, ButtonHeight );
			button.SetColliderSize( ButtonWidth, ButtonHeight );
			button.SetText( buttonName );
			button.SetTextColor( UIGlobal.NORMAL_TEXT_COLOR_BLACK );

			return button;
		}

		private void RefleshPopUpWindowLocationAndSize()
		{
			int numButton = _buttonDataList.Count;
			// Buttons fill two per row, so the frame grows by 80 per row, for example to 124 + 80
			// × 2 = 284 for two rows.
			int numRow = MathHelper.Ceil( numButton, 2 );
			_animationObject.SetSize( BaseWindowWidth, BaseWindowHeight + ButtonSpaceHeight * numRow );
			_window.SetSize( BaseWindowWidth, BaseWindowHeight + ButtonSpaceHeight * numRow );
			for( int i = 0; i < numButton; i++ )
			{
				// Even indices go in the left column at x = -160 and odd ones in the right column
				// at x = 160. Both buttons of a pair share row y, so row 1 sits at -60 - 80 = -140
				// below the top anchor.
				int y = MathHelper.Ceil( i + 1, 2 );
				if( ( i % 2 ) == 0 )
				{
					_buttonDataList[i].button.SetPosition( -160, -ButtonHeightOffset - ButtonSpaceHeight * y );
				}
				else
				{
					_buttonDataList[i].button.SetPosition( 160, -ButtonHeightOffset - ButtonSpaceHeight * y );
				}
			}
		}
	}
}
