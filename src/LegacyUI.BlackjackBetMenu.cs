/*
 * Lets the player choose a bet as counts of four chip denominations worth 1, 5, 25 and 100 coins,
 * each with up and down buttons around a count label. The owner calls Update each frame, which
 * polls the up and down buttons and routes presses to BetUp and BetDown. These keep each count
 * between 0 and ChipBetMax, refresh its label and switch the confirm button between enabled and
 * grayed through SetConfirmButtonState. The owner then polls the confirm and cancel buttons, reads
 * the counts or their coin value, and calls BetMenuInit to reset before the next bet. Helpers
 * convert between chip counts and coin totals.
 */
using Assets.Scripts.Field.Resource;
using UnityEngine;

namespace Briletro
{
	public class LegacyUIBlackjackBetMenu : IUIAnimationLoop
	{
		// チップの種類
		public enum ChipType
		{
			Coin_1 = 0,
			Coin_5,
			Coin_25,
			Coin_100,

			num,
		}

		// ボタンの状態
		public enum ConfirmButtonState
		{
			Ok = 0,
			NoBet,
			LackCoin,
		}
		
		// 定数
		private const int Width = 560;
		private const int Height = 560;
		/// <summary>
		/// Caps each denomination separately, so the largest bet is 9 of every chip: 9 × (1 + 5 +
		/// 25 + 100) = 1179 coins.
		/// </summary>
		private const int ChipBetMax = 9;

		// 変数
		private ConfirmButtonState _confirmButtonState;
		
		// オブジェクト参照
		private LegacyUIAnimationObjectNew _animObject;
		private LegacyUIRawImage _windowImage;
		private LegacyUIRawImage _windowCenterImage;
		private LegacyUIRawImageButton _uiConfirmButton;
		private LegacyUIRawImageButton _uiCancelButton;
		private LegacyUIRawImageButton[] _betUpButton = new LegacyUIRawImageButton[4];
		private CustomText[] _betCoinText = new CustomText[4];
		private LegacyUIRawImageButton[] _betDownButton = new LegacyUIRawImageButton[4];
		
		// 賭けたチップの枚数
		private int[] _betChipNum = new int[4];
		
		/// <summary>
		/// Columns sit at x = -150 + i * 100, that is -150, -50, 50 and 150, with the up button at
		/// y = 100, the count at y = 0 and the down button at y = -100, all relative to the center
		/// image. Cancel and confirm sit below at y = -200 on the left and right.
		/// </summary>
		public LegacyUIBlackjackBetMenu( UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator, Inventory inventory )
		{
			// アニメーションオブジェクト
			_animObject = new LegacyUIAnimationObjectNew( uiCanvas.canvasTransform, "BetMenu" );
			_animObject.SetAnimationType( LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight );
			_animObject.SetAnchor( RectTransformAnchor.Center );
			_animObject.SetPosition( 0.0f, 0.0f );
			_animObject.SetActive( false );
			// Hands this object to the animation root as its IUIAnimationLoop, the interface that
			// UpdateLoopAnimation belongs to.
			_animObject.SetLoopObject( this );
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

			// 賭け枚数変更ボタン
			for( int i = 0; i < (int)ChipType.num; ++i )
			{
				// ボタンを作成
				_betUpButton[i] = new LegacyUIRawImageButton( uiCreator );
				_betUpButton[i].SetParent( parentTransform );
				_betUpButton[i].SetAnchor( RectTransformAnchor.Center );
				_betUpButton[i].baseImage.SetImage( uiResource );
				_betUpButton[i].baseImage.SetUVPixel( 584, 400, 56, 48 );
				_betUpButton[i].baseImage.SetNinePatchBorder( 24.0f, 0.0f, 24.0f, 0.0f );
				_betUpButton[i].SetSize( 64.0f, 64.0f );
				_betUpButton[i].SetColliderSize( 64.0f, 64.0f );
				_betUpButton[i].SetFontSize( 40 );
				_betUpButton[i].SetText( "↑" );
				_betUpButton[i].SetTextOutlineEnabled( true );
				_betUpButton[i].SetTextOutlineColor( new Color( 183.0f / 255.0f, 78.0f / 255.0f, 13.0f / 255.0f ) );
				_betUpButton[i].SetPosition( -150 + i * 100, 100.0f );

				// ボタンを作成
				_betDownButton[i] = new LegacyUIRawImageButton( uiCreator );
				_betDownButton[i].SetParent( parentTransform );
				_betDownButton[i].SetAnchor( RectTransformAnchor.Center );
				_betDownButton[i].baseImage.SetImage( uiResource );
				_betDownButton[i].baseImage.SetUVPixel( 584, 400, 56, 48 );
				_betDownButton[i].baseImage.SetNinePatchBorder( 24.0f, 0.0f, 24.0f, 0.0f );
				_betDownButton[i].SetSize( 64.0f, 64.0f );
				_betDownButton[i].SetColliderSize( 64.0f, 64.0f );
				_betDownButton[i].SetFontSize( 40 );
				_betDownButton[i].SetText( "↓" );
				_betDownButton[i].SetTextOutlineEnabled( true );
				_betDownButton[i].SetTextOutlineColor( new Color( 183.0f / 255.0f, 78.0f / 255.0f, 13.0f / 255.0f ) );
				_betDownButton[i].SetPosition( -150 + i * 100, -100.0f );

				// テキスト
				_betCoinText[i] = uiCreator.CreateText();
				_betCoinText[i].rectTransform.SetParent( parentTransform, false );
				_betCoinText[i].color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				_betCoinText[i].fontSize = 32;
				_betCoinText[i].rectTransform.SetAnchor( RectTransformAnchor.Center );
				_betCoinText[i].alignment = TextAnchor.MiddleCenter;
				_betCoinText[i].SetPosition( -150 + i * 100, 0.0f );
				_betCoinText[i].text = "0";

				// 初期化
				_betChipNum[i] = 0;
			}

			// ボタン
			_uiConfirmButton = new LegacyUIRawImageButton( uiCreator );
			_uiConfirmButton.SetParent( parentTransform );
			_uiConfirmButton.SetAnchor( RectTransformAnchor.Center );
			_uiConfirmButton.baseImage.SetImage( uiResource );
			_uiConfirmButton.baseImage.SetUVPixel( 584, 400, 56, 48 );
			_uiConfirmButton.baseImage.SetNinePatchBorder( 24.0f, 0.0f, 24.0f, 0.0f );
			_uiConfirmButton.SetSize( 160.0f, 64.0f );
			_uiConfirmButton.SetColliderSize( 160.0f, 64.0f );
			_uiConfirmButton.SetFontSize( 40 );
			_uiConfirmButton.SetText( "決定" );
			_uiConfirmButton.SetTextOutlineEnabled( true );
			_uiConfirmButton.SetTextOutlineColor( new Color( 183.0f / 255.0f, 78.0f / 255.0f, 13.0f / 255.0f ) );
			_uiConfirmButton.SetPosition( 150.0f, -200.0f );
			
			_uiCancelButton = new LegacyUIRawImageButton( uiCreator );
			_uiCancelButton.SetParent( parentTransform );
			_uiCancelButton.SetAnchor( RectTransformAnchor.Center );
			_uiCancelButton.baseImage.SetImage( uiResource );
			_uiCancelButton.baseImage.SetUVPixel( 584, 400, 56, 48 );
			_uiCancelButton.baseImage.SetNinePatchBorder( 24.0f, 0.0f, 24.0f, 0.0f );
			_uiCancelButton.SetSize( 160.0f, 64.0f );
			_uiCancelButton.SetColliderSize( 160.0f, 64.0f );
			_uiCancelButton.SetFontSize( 40 );
			_uiCancelButton.SetText( "戻る" );
			_uiCancelButton.SetTextOutlineEnabled( true );
			_uiCancelButton.SetTextOutlineColor( new Color( 183.0f / 255.0f, 78.0f / 255.0f, 13.0f / 255.0f ) );
			_uiCancelButton.SetPosition( -150.0f, -200.0f );

			// Runs after the confirm button exists, leaving it disabled and gray until a first
			// chip is added.
			SetConfirmButtonState( ConfirmButtonState.NoBet );
		}

		/// <summary>
		/// Releases the two buttons, each column's controls, the images and finally the animation
		/// root that parents them; count labels are destroyed through their GameObjects.
		/// </summary>
		public void Destroy()
		{
			// ボタン
			_uiConfirmButton.Destroy(); _uiConfirmButton = null;
			_uiCancelButton.Destroy(); _uiCancelButton = null;

			for( int i = 0; i < (int)ChipType.num; ++i )
			{
				// ボタン
				_betDownButton[i].Destroy(); _betDownButton[i] = null;
				Object.DestroyImmediate( _betCoinText[i].gameObject );
				_betUpButton[i].Destroy(); _betUpButton[i] = null;
			}

			// 画像
			_windowImage.Destroy(); _windowImage = null;
			_windowCenterImage.Destroy(); _windowCenterImage = null;

			// アニメーションオブジェクト
			_animObject.Destroy(); _animObject = null;
		}

		/// <summary>
		/// Must be called by the owner each frame for the chip buttons to respond. If up and down
		/// both report a push for the same column in one frame, the increment is applied before the
		/// decrement.
		/// </summary>
		public void Update()
		{
			for( int i = 0; i < (int)ChipType.num; ++i )
			{
				// 賭け枚数を増やす
				if( _betUpButton[i].GetPushedFlag() )
				{
					BetUp( (ChipType)i );
				}
				
				// 賭け枚数を減らす
				if( _betDownButton[i].GetPushedFlag() )
				{
					BetDown( (ChipType)i );
				}
			}
		}
		
		// ベットメニューの状態を初期化する
		public void BetMenuInit()
		{
			// Counts persist between rounds, so this reset is what returns every label to 0 and
			// disables confirm again.
			for( int i = 0; i < (int)ChipType.num; ++i )
			{
				// 賭けたチップの枚数初期化
				_betChipNum[i] = 0;
				_betCoinText[i].text = "0";
			}
			
			// ボタンの状態を設定
			SetConfirmButtonState( ConfirmButtonState.NoBet );
		}
		
		// ボタンの状態を設定する
		private void SetConfirmButtonState( ConfirmButtonState state )
		{
			// Ok enables the confirm button in white; NoBet and LackCoin both disable it and gray
			// it out, differing only in the stored state.
			switch( state )
			{
			case ConfirmButtonState.Ok:
				_uiConfirmButton.SetEnableControl( true );
				_uiConfirmButton.SetBaseColor( UIGlobal.IMAGE_COLOR_WHITE );
				break;
			case ConfirmButtonState.NoBet:
				_uiConfirmButton.SetEnableControl( false );
				_uiConfirmButton.SetBaseColor( UIGlobal.IMAGE_COLOR_GLAY );
				break;
			case ConfirmButtonState.LackCoin:
				_uiConfirmButton.SetEnableControl( false );
				_uiConfirmButton.SetBaseColor( UIGlobal.IMAGE_COLOR_GLAY );
				break;
			default:
				break;
			}
			
			// Stored even for an unlisted value, in which case the button is left unchanged.
			_confirmButtonState = state;
		}
		
		private void CheckLackCoin()
		{
		}
		
		// アニメーションループ時の処理
		public void UpdateLoopAnimation( float t )
		{
		}

		public int[] GetBetChips()
		{
			// Returns the internal array itself, so writes by the caller change the menu's counts
			// without updating the labels or the confirm state.
			return _betChipNum;
		}

		public int GetBetChips( ChipType type )
		{
			return _betChipNum[(int)type];
		}

		public int GetCoinsFromBettedChipConverted()
		{
			int coin = 0;
			// Weights each count by its denomination; counts {2, 1, 0, 1} give 2 + 5 + 0 + 100 =
			// 107 coins.
			coin = _betChipNum[0] * 1 + _betChipNum[1] * 5 + _betChipNum[2] * 25 + _betChipNum[3] * 100;

			return coin;
		}

		public int[] GetChipsFromCoinConverted( int coin )
		{
			// Splits a coin amount greedily from the largest chip down, dividing and keeping the
			// remainder at each step. For 137: 1 × 100 leaves 37, 1 × 25 leaves 12, 2 × 5 leaves
			// 2, so the result is {2, 2, 1, 1} in ChipType order. Counts are not capped at
			// ChipBetMax.
			int[] BettingChips = new int[(int)ChipType.num];

			BettingChips[3] = coin / 100;	coin = coin % 100;
			BettingChips[2] =  coin / 25;	coin = coin % 25;
			BettingChips[1]  = coin / 5;	coin = coin % 5;
			BettingChips[0] = coin;

			return BettingChips;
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

		//決定ボタンが押されたかどうか
		public bool GetConfirmButtonPushedFlag()
		{
			return _uiConfirmButton.GetPushedFlag();
		}

		//戻るボタンが押されたかどうか
		public bool GetCancelButtonPushedFlag()
		{
			return _uiCancelButton.GetPushedFlag();
		}

		//賭け金の調整
		private void BetUp( ChipType type )
		{
			// The sound plays before the cap check, so a press at ChipBetMax still sounds but
			// leaves the count at 9.
			SoundManager.PlaySE( 1004 );

			if( _betChipNum[(int)type] < ChipBetMax )
			{
				_betChipNum[(int)type]++;
				_betCoinText[(int)type].text = _betChipNum[(int)type].ToString();
			}
			
			// Only NoBet is promoted to Ok; a LackCoin state is left as it is.
			if( _confirmButtonState == ConfirmButtonState.NoBet )
			{
				SetConfirmButtonState( ConfirmButtonState.Ok );
			}

		}
		private void BetDown( ChipType type )
		{
			// Decrements only above zero, so a press at 0 plays the sound and changes nothing
			// else.
			if( 0 < _betChipNum[(int)type] )
			{
				_betChipNum[(int)type]--;
				_betCoinText[(int)type].text = _betChipNum[(int)type].ToString();
			}

			SoundManager.PlaySE( 1004 );

			// 全部のチップの枚数が0なら
			{
				// Scans every denomination, and only when all four counts are 0 does confirm
				// return to NoBet; otherwise the current state is kept, so {0, 1, 0, 0} after
				// lowering the 1-coin chip stays Ok.
				bool bNoBet = true;
				for( int i = 0; i < (int)ChipType.num; ++i)
				{
					if( _betChipNum[i] != 0)
					{
						bNoBet = false;
						break;
					}
				}

				if( bNoBet )
				{
					SetConfirmButtonState( ConfirmButtonState.NoBet );
				}
			}

		}
	}
}
