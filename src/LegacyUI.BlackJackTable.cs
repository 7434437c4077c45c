/*
 * Shows a blackjack table window that slides in from the right and lists the player's and dealer's
 * cards, actions and scores in four text labels. The constructor builds a hidden animation root,
 * parents the tiled center image and the nine-patch frame to it, and parents all four labels to
 * the center image. Callers clear the labels with TableInit, then append cards and actions line by
 * line and overwrite the scores as a round goes on. StartOpenAnimation and StartCloseAnimation
 * play the slide, and Destroy tears the objects down.
 */
using Assets.Scripts.Field.Resource;
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public class LegacyUIBlackJackTable
	{
		// 定数
		private const int Width = 560;
		private const int Height = 560;

		// オブジェクト参照
		private LegacyUIAnimationObjectNew _animObject;
		private LegacyUIRawImage _windowImage;
		private LegacyUIRawImage _windowCenterImage;

		// テキスト
		private CustomText _playerHand;
		private CustomText _playerScore;
		private CustomText _dealerHand;
		private CustomText _dealerScore;

		/// <summary>
		/// The 512 x 512 center tile sits inside the 560 x 560 frame, leaving 24 units of border on
		/// each side. The root starts inactive, and the labels start with captions and zero scores
		/// that TableInit later clears.
		/// </summary>
		public LegacyUIBlackJackTable( UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator )
		{
			// アニメーションオブジェクト
			_animObject = new LegacyUIAnimationObjectNew( uiCanvas.canvasTransform, "Table" );
			_animObject.SetAnimationType( LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight );
			_animObject.SetAnchor( RectTransformAnchor.Center );
			_animObject.SetPosition( 0.0f, 0.0f );
			_animObject.SetActive( false );
			_animObject.SetAnimationOffset( Vector2.right * 200 );
			_animObject.SetCloseAnimationDuration( 0.5f );
			RectTransform tf = _animObject.GetTransform();

			// テクスチャ
			UnityEngine.Object uiResource = UIResource.getResource( UIPreset.GetCommonTexture() );

			// 画像
			_windowCenterImage = new LegacyUIRawImage( LegacyUIRawImage.ImageType.Tile, uiCreator );
			_windowCenterImage.SetParent( tf );
			_windowCenterImage.SetImage( uiResource );
			_windowCenterImage.SetUVPixel( 624, 152, 64, 64 );
			_windowCenterImage.SetSize( 512.0f, 512.0f );
			_windowImage = new LegacyUIRawImage( LegacyUIRawImage.ImageType.NinePatch, uiCreator );
			_windowImage.SetParent( tf );
			_windowImage.SetImage( uiResource );
			_windowImage.SetUVPixel( 512, 512, 88, 88 );
			_windowImage.SetNinePatchBorder( 40, 40, 40, 40 );
			_windowImage.SetSize( 560.0f, 560.0f );

			// 矩形トランスフォーム
			RectTransform parentTransform = _windowCenterImage.GetRectTransform();

			// Labels are parented to the center image, so their SetPosition values are offsets
			// from its center: the columns at x = -200, -100, 50 and 150 all sit at y = 200.
			_playerHand = uiCreator.CreateText();
			_playerHand.rectTransform.SetParent( parentTransform, false );
			_playerHand.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_playerHand.fontSize = 22;
			_playerHand.rectTransform.SetAnchor( RectTransformAnchor.Center );
			// Upper-center alignment keeps the first line at the top of the label and lets
			// appended lines extend below it.
			_playerHand.alignment = TextAnchor.UpperCenter;
			_playerHand.SetPosition( -200.0f, 200.0f );
			_playerHand.text = "Player";

			_playerScore = uiCreator.CreateText();
			_playerScore.rectTransform.SetParent( parentTransform, false );
			_playerScore.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_playerScore.fontSize = 22;
			_playerScore.rectTransform.SetAnchor( RectTransformAnchor.Center );
			_playerScore.alignment = TextAnchor.UpperCenter;
			_playerScore.SetPosition( -100.0f, 200.0f );
			_playerScore.text = "0";

			_dealerHand = uiCreator.CreateText();
			_dealerHand.rectTransform.SetParent( parentTransform, false );
			_dealerHand.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_dealerHand.fontSize = 22;
			_dealerHand.rectTransform.SetAnchor( RectTransformAnchor.Center );
			_dealerHand.alignment = TextAnchor.UpperCenter;
			_dealerHand.SetPosition( 50.0f, 200.0f );
			_dealerHand.text = "Dealer";

			_dealerScore = uiCreator.CreateText();
			_dealerScore.rectTransform.SetParent( parentTransform, false );
			_dealerScore.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_dealerScore.fontSize = 22;
			_dealerScore.rectTransform.SetAnchor( RectTransformAnchor.Center );
			_dealerScore.alignment = TextAnchor.UpperCenter;
			_dealerScore.SetPosition( 150.0f, 200.0f );
			_dealerScore.text = "0";
		}

		/// <summary>
		/// Texts are destroyed through their GameObjects, then the two images, then the animation
		/// root. The image and root fields are set to null, so a later StartOpenAnimation or
		/// StartCloseAnimation throws a NullReferenceException.
		/// </summary>
		public void Destroy()
		{
			// テキスト
			Object.DestroyImmediate( _playerScore.gameObject );
			Object.DestroyImmediate( _dealerScore.gameObject );
			Object.DestroyImmediate( _playerHand.gameObject );
			Object.DestroyImmediate( _dealerHand.gameObject );

			// 画像
			_windowImage.Destroy(); _windowImage = null;
			_windowCenterImage.Destroy(); _windowCenterImage = null;

			// アニメーションオブジェクト
			_animObject.Destroy(); _animObject = null;
		}

		/// <summary>
		/// Empties all four labels, including the Player and Dealer captions from the constructor.
		/// Call it before a new round, because the Add methods only append to whatever text is
		/// already there.
		/// </summary>
		public void TableInit()
		{
			_playerHand.text = string.Empty;
			_playerScore.text = string.Empty;
			_dealerHand.text = string.Empty;
			_dealerScore.text = string.Empty;
		}

		/// <summary>
		/// Appends a newline before the card number, so after TableInit cards numbered 10 and 7
		/// give a newline then 10, a newline then 7, leaving an empty first line.
		/// </summary>
		public void AddPlayerHand( BlackJackGame.Card card )
		{
			_playerHand.text += "\n";
			_playerHand.text += card.number.ToString();
		}

		/// <summary>
		/// Actions go into the same label as the cards, so they interleave with them in call order.
		/// </summary>
		public void AddPlayerAction( string action )
		{
			_playerHand.text += "\n";
			_playerHand.text += action;
		}

		public void AddDealerHand( BlackJackGame.Card card )
		{
			_dealerHand.text += "\n";
			_dealerHand.text += card.number.ToString();
		}

		public void AddDealerAction( string action )
		{
			_dealerHand.text += "\n";
			_dealerHand.text += action;
		}

		/// <summary>
		/// Replaces, rather than appends to, the score label.
		/// </summary>
		public void SetPlayerScore( int score )
		{
			_playerScore.text = score.ToString();
		}
		
		/// <summary>
		/// Shows two alternative totals; SetPlayerScore(7, 17) displays "7 or 17".
		/// </summary>
		public void SetPlayerScore( int score1, int score2 )
		{
			_playerScore.text = score1.ToString() + " or " + score2.ToString();
		}

		/// <summary>
		/// Dealer counterparts of the player score setters, writing the dealer label in the same
		/// formats.
		/// </summary>
		public void SetDealerScore( int score )
		{
			_dealerScore.text = score.ToString();
		}

		public void SetDealerScore( int score1, int score2 )
		{
			_dealerScore.text = score1.ToString() + " or " + score2.ToString();
		}

		// アニメーションを開始する
		public void StartOpenAnimation()
		{
			// The slide uses the 200-unit rightward offset set in the constructor.
			_animObject.StartOpenAnimation();
		}
		
		// クローズアニメーションを開始する
		public void StartCloseAnimation()
		{
			// The close slide lasts 0.5, as set through SetCloseAnimationDuration in the
			// constructor.
			_animObject.StartCloseAnimation();
		}
	}
}
