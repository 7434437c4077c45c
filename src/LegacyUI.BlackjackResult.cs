/*
 * Shows the outcome of a blackjack round: a Win, Lose or Push headline with an optional
 * special-hand line, a short detail phrase, the chip count for each of the four denominations with
 * their total in coins, and a confirm button. The constructor builds the window and fills every
 * text from its arguments, while Init rewrites the same texts for a new outcome without rebuilding
 * the objects. The owner plays the open and close slides, polls GetOKButtonPushed, and calls
 * Destroy to release everything.
 */
using Assets.Scripts.Field.Resource;
using UnityEngine;

namespace Briletro
{
	public class LegacyUIBlackjackResult
	{
		// 定数
		private const int Width = 560;
		private const int Height = 560;

		// オブジェクト参照
		private LegacyUIAnimationObjectNew _animObject;
		private LegacyUIRawImage _windowImage;
		private LegacyUIRawImage _windowCenterImage;

		// テキスト
		private CustomText _result;
		private CustomText[] _detail = new CustomText[4];
		private CustomText _detailWord;
		private CustomText _totalWord;
		private CustomText _total;

		/// <summary>
		/// Indexed by the integer value of ResultId, so entries must stay in the same order as Win,
		/// Lose and Push in that enum.
		/// </summary>
		private readonly string[] ResultString = new string[]
		{
			"Win!",
			"Lose...",
			"Push"
		};

		/// <summary>
		/// Detail phrases share the ResultId index with ResultString.
		/// </summary>
		private readonly string[] DetailString = new string[]
		{
			"チップ獲得!",
			"チップ喪失...",
			"チップ変動なし"
		};

		/// <summary>
		/// Indexed by the integer value of SpecialHand for the Blackjack and NaturalBlackjack cases
		/// only, so those two must map to 0 and 1 to stay inside this two-entry array.
		/// </summary>
		private readonly string[] HandString = new string[]
		{
			"Blackjack!",
			"NaturalBlackjack!!"
		};

		private LegacyUIRawImageButton _okButton;

		/// <summary>
		/// getChip needs at least four entries, read as counts of the 1, 5, 25 and 100 chips in
		/// that order.
		/// </summary>
		public LegacyUIBlackjackResult( UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator, BlackJackGame.ResultId result, BlackJackGame.SpecialHand hand, int[] getChip )
		{
			// アニメーションオブジェクト
			_animObject = new LegacyUIAnimationObjectNew( uiCanvas.canvasTransform, "Result" );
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

			// 勝敗の表示
			_result = uiCreator.CreateText();
			// _result gets its color and text only from the result switch below.
			_result.rectTransform.SetParent( parentTransform, false );
			_result.fontSize = 22;
			_result.rectTransform.SetAnchor( RectTransformAnchor.Center );
			_result.alignment = TextAnchor.MiddleCenter;
			_result.SetPosition( 0.0f, 200.0f );

			// 結果の詳細語句
			_detailWord = uiCreator.CreateText();
			_detailWord.rectTransform.SetParent( parentTransform, false );
			_detailWord.fontSize = 22;
			_detailWord.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_detailWord.rectTransform.SetAnchor( RectTransformAnchor.Center );
			_detailWord.alignment = TextAnchor.MiddleCenter;
			_detailWord.SetPosition( -160.0f, 120.0f );

			//引数から勝敗に伴った文章の表示
			switch( result )
			{
			case BlackJackGame.ResultId.Win:
				_result.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				_result.text = ResultString[(int)result];
				_detailWord.text = DetailString[(int)result];
				break;
			case BlackJackGame.ResultId.Lose:
				_result.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				_result.text = ResultString[(int)result];
				_detailWord.text = DetailString[(int)result];
				break;
			case BlackJackGame.ResultId.Push:
				_result.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				_result.text = ResultString[(int)result];
				_detailWord.text = DetailString[(int)result];
				break;
			default:
				break;
			}

			//引数からブラックジャックの時の文章を追加する表示
			switch( hand )
			{
			case BlackJackGame.SpecialHand.Blackjack:
				_result.text += "\n" + HandString[(int)hand];
				break;
			case BlackJackGame.SpecialHand.NaturalBlackjack:
				_result.text += "\n" + HandString[(int)hand];
				break;
			default:
				break;
			}

			//結果ごとのチップの数を表示
			for( int i = 0; i < 4; ++i )
			{
				_detail[i] = uiCreator.CreateText();
				_detail[i].rectTransform.SetParent( parentTransform, false );
				_detail[i].fontSize = 22;
				_detail[i].color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;

				// Each column shows a multiplication sign above the count, so a count of 3 shows
				// "×" then "3"; columns use the same x = -150 + 100 * i spacing as the bet menu.
				_detail[i].text = "×\n" + getChip[i].ToString();

				_detail[i].rectTransform.SetAnchor( RectTransformAnchor.Center );
				_detail[i].alignment = TextAnchor.MiddleCenter;
				_detail[i].SetPosition( -150 + 100 * i, -20.0f );
			}

			_totalWord = uiCreator.CreateText();
			_totalWord.rectTransform.SetParent( parentTransform, false );
			_totalWord.fontSize = 22;
			_totalWord.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_totalWord.rectTransform.SetAnchor( RectTransformAnchor.Center );
			_totalWord.alignment = TextAnchor.MiddleCenter;
			_totalWord.SetPosition( -160.0f, -100.0f );

			_totalWord.text = "コイン換算...";

			_total = uiCreator.CreateText();
			_total.rectTransform.SetParent( parentTransform, false );
			_total.fontSize = 22;
			_total.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_total.rectTransform.SetAnchor( RectTransformAnchor.Center );
			_total.alignment = TextAnchor.MiddleCenter;
			_total.SetPosition( 0.0f, -140.0f );

			// Lists each denomination with its count and then the weighted sum; counts {2, 1, 0,
			// 1} display "1 * 2 5 * 1 25 * 0 100 * 1 = 107!!".
			_total.text = 
				"1 * " + getChip[0].ToString() + 
				" 5 * " + getChip[1].ToString() + 
				" 25 * " + getChip[2].ToString() + 
				" 100 * " + getChip[3].ToString() + 
				" = " + (
				1 * getChip[0] + 
				5 * getChip[1] + 
				25 * getChip[2] + 
				100 * getChip[3]).ToString() + 
				"!!";

			// ボタン
			_okButton = new LegacyUIRawImageButton( uiCreator );
			_okButton.SetParent( parentTransform );
			_okButton.SetAnchor( RectTransformAnchor.Center );
			_okButton.baseImage.SetImage( uiResource );
			_okButton.baseImage.SetUVPixel( 584, 400, 56, 48 );
			_okButton.baseImage.SetNinePatchBorder( 24.0f, 0.0f, 24.0f, 0.0f );
			_okButton.SetSize( 120.0f, 64.0f );
			_okButton.SetColliderSize( 120.0f, 64.0f );
			_okButton.SetFontSize( 40 );
			_okButton.SetText( "確認" );
			_okButton.SetTextOutlineEnabled( true );
			_okButton.SetTextOutlineColor( new Color( 183.0f / 255.0f, 78.0f / 255.0f, 13.0f / 255.0f ) );
			_okButton.SetPosition( 0.0f, -200.0f );
		}

		/// <summary>
		/// Releases the button, the text components, the images and last the animation root; fields
		/// are set to null so later use throws instead of reaching destroyed objects.
		/// </summary>
		public void Destroy()
		{
			// ボタン
			_okButton.Destroy(); _okButton = null;

			// テキスト
			Object.DestroyImmediate( _total ); _total = null;
			Object.DestroyImmediate( _totalWord ); _totalWord = null;
			Object.DestroyImmediate( _detailWord ); _detailWord = null;
			for( int i = 0; i < 4; i++ )
			{
				Object.DestroyImmediate( _detail[i] ); _detail[i] = null;
			}
			Object.DestroyImmediate( _result ); _result = null;
			
			// 画像
			_windowImage.Destroy(); _windowImage = null;
			_windowCenterImage.Destroy(); _windowCenterImage = null;
			
			// アニメーションオブジェクト
			_animObject.Destroy(); _animObject = null;
		}

		/// <summary>
		/// Reuses the existing texts for another round, with the same argument rules as the
		/// constructor. For a result outside the switch nothing clears the previous headline or
		/// detail phrase, so they carry over.
		/// </summary>
		public void Init( BlackJackGame.ResultId result, BlackJackGame.SpecialHand hand, int[] getChip )
		{
			//引数から勝敗に伴った文章の表示
			switch( result )
			{
			case BlackJackGame.ResultId.Win:
				_result.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				_result.text = ResultString[(int)result];
				_detailWord.text = DetailString[(int)result];
				break;
			case BlackJackGame.ResultId.Lose:
				_result.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				_result.text = ResultString[(int)result];
				_detailWord.text = DetailString[(int)result];
				break;
			case BlackJackGame.ResultId.Push:
				_result.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				_result.text = ResultString[(int)result];
				_detailWord.text = DetailString[(int)result];
				break;
			default:
				break;
			}
			
			//引数からブラックジャックの時の文章を追加する表示
			switch( hand )
			{
			case BlackJackGame.SpecialHand.Blackjack:
				// The headline is rewritten by the switch above first, so this appends to the
				// fresh headline rather than to last round's.
				_result.text = _result.text + "\n" + HandString[(int)hand];
				break;
			case BlackJackGame.SpecialHand.NaturalBlackjack:
				_result.text = _result.text + "\n" + HandString[(int)hand];
				break;
			default:
				break;
			}
			
			//結果ごとのチップの数を表示
			for( int i = 0; i < 4; ++i )
			{
				// Only the texts change; positions and colors from the constructor stay.
				_detail[i].text = "×\n" + getChip[i].ToString();
			}

			_total.text = 
				"1 * " + getChip[0].ToString() + 
					" 5 * " + getChip[1].ToString() + 
					" 25 * " + getChip[2].ToString() + 
					" 100 * " + getChip[3].ToString() + 
					" = " + (
					1 * getChip[0] + 
					5 * getChip[1] + 
					25 * getChip[2] + 
					100 * getChip[3]).ToString() + 
					"!!";
		
		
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

		//確認ボタンが押されたかどうか
		public bool GetOKButtonPushed()
		{
			// Polled by the owner to learn when the player has acknowledged the result.
			return _okButton.GetPushedFlag();
		}
	}
}
