/*
 * Builds the blackjack action window once, in the constructor: an animated root placed off the
 * canvas center, a nine-patch window inside it, and two buttons on the window made by one helper.
 * Callers open and close it through the root's slide animation and poll the buttons' pushed flags
 * every frame. Destroy tears down the children before the root.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The action panel of a blackjack round: a Hit and a Stand button on a small window that
	/// slides in while the player chooses.
	/// </summary>
	public class LegacyUIBlackjackMainMenu
	{
		// オブジェクト参照
		private LegacyUIAnimationObjectNew _animObject;
		private LegacyUIRawImage _windowImage;

		// ボタン
		private LegacyUIRawImageButton _hitButton;
		private LegacyUIRawImageButton _standButton;

		public LegacyUIBlackjackMainMenu( UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator )
		{
			// アニメーションオブジェクト
			_animObject = new LegacyUIAnimationObjectNew( uiCanvas.canvasTransform, "MainMenu" );
			_animObject.SetAnimationType( LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight );
			_animObject.SetAnchor( RectTransformAnchor.Center );
			_animObject.SetPosition( 400.0f, -200.0f );
			// Starts hidden; StartOpenAnimation activates it.
			_animObject.SetActive( false );
			// Slides in from 200 units right of the rest spot; without this call, the slide
			// distance would be the root's width.
			_animObject.SetAnimationOffset( Vector2.right * 200 );
			// Closing takes 0.5 s, while opening keeps the 0.2 s default.
			_animObject.SetCloseAnimationDuration( 0.5f );
			RectTransform tf = _animObject.GetTransform();

			// テクスチャ
			UnityEngine.Object uiResource = UIResource.getResource( UIPreset.GetCommonTexture() );

			// 画像
			_windowImage = new LegacyUIRawImage( LegacyUIRawImage.ImageType.NinePatch, uiCreator );
			_windowImage.SetParent( tf );
			_windowImage.SetImage( uiResource );
			_windowImage.SetUVPixel( 512, 512, 88, 88 );
			_windowImage.SetNinePatchBorder( 40, 40, 40, 40 );
			_windowImage.SetSize( 360.0f, 160.0f );

			RectTransform parentTransform = _windowImage.GetRectTransform();

			// Button centers sit 80 units left and right of the window center, so the two 140-wide
			// buttons leave a 20-unit gap between them.
			_hitButton = CreateButton( uiCreator, uiResource, parentTransform, "Hit", -80.0f );
			_standButton = CreateButton( uiCreator, uiResource, parentTransform, "Stand", 80.0f );
		}

		private static LegacyUIRawImageButton CreateButton( LegacyUICreator uiCreator, UnityEngine.Object uiResource, RectTransform parent, string text, float x )
		{
			LegacyUIRawImageButton button = new LegacyUIRawImageButton( uiCreator );
			button.SetParent( parent );
			button.SetAnchor( RectTransformAnchor.Center );
			button.baseImage.SetImage( uiResource );
			button.baseImage.SetUVPixel( 584, 400, 56, 48 );
			button.baseImage.SetNinePatchBorder( 24.0f, 0.0f, 24.0f, 0.0f );
			button.SetSize( 140.0f, 64.0f );
			button.SetColliderSize( 140.0f, 64.0f );
			button.SetFontSize( 40 );
			button.SetText( text );
			button.SetTextOutlineEnabled( true );
			// The outline color is given as 0–255 components divided by 255.
			button.SetTextOutlineColor( new Color( 183.0f / 255.0f, 78.0f / 255.0f, 13.0f / 255.0f ) );
			button.SetPosition( x, 0.0f );
			return button;
		}

		public void Destroy()
		{
			// Children are destroyed before the root that holds them, and each reference is
			// cleared.
			_standButton.Destroy(); _standButton = null;
			_hitButton.Destroy(); _hitButton = null;
			_windowImage.Destroy(); _windowImage = null;
			_animObject.Destroy(); _animObject = null;
		}

		// アニメーションを開始する
		public void StartOpenAnimation()
		{
			_animObject.StartOpenAnimation();
		}

		// クローズアニメーションを開始する
		public void StartCloseAnimation()
		{
			_animObject.StartCloseAnimation();
		}

		//ヒットボタンが押されたかどうか
		public bool GetHitButtonPushedFlag()
		{
			return _hitButton.GetPushedFlag();
		}

		//スタンドボタンが押されたかどうか
		public bool GetStandButtonPushedFlag()
		{
			return _standButton.GetPushedFlag();
		}
	}
}
