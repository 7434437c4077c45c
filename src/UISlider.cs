/*
 * Implements a one- or two-axis slider: a nine-patch back image with a pointer image, each covered
 * by a button, plus optional labels at its four edges. The pointer position and the integer
 * horizontal and vertical values are kept in step in both directions. Dragging moves the pointer
 * and recomputes the values, while the set and add methods clamp a value and place the pointer at
 * the centre of its step. The pointer is stored relative to the slider centre, so setPosition
 * carries it along. The movable range is the slider size minus the pointer button size, and that
 * button is sized from the pointer image in createObjects.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public class UISlider : UIBase
	{
		private UIWrapImage uiImagePointer;
		private UIWrapImage uiImageBack;
		private UIWrapButton uiPointerButton;
		private UIWrapButton uiBackButton;

		/// <summary>
		/// There is one label per DIRECTION entry. MAX only sizes the array, so the loops cover
		/// LEFT, RIGHT, TOP and BOTTOM.
		/// </summary>
		private UIWrapText[] uiTextEachDirection = new UIWrapText[(int)DIRECTION.MAX];

		private enum DIRECTION
		{
			LEFT,
			RIGHT,
			TOP,
			BOTTOM,

			MAX
		}

		private bool enablehorizontalFlag;
		private bool enableVerticalFlag;
		private float horizontalValueMin;
		private float horizontalValueMax;
		private float verticalValueMin;
		private float verticalValueMax;
		private bool reverseVerticalFlag;

		private bool enablePushBackArea;

		private int horizontalValue;
		private int verticalValue;

		private int pointerRelativeX;
		private int pointerRelativeY;

		public UISlider( UICanvas _uiCanvas ) : base( _uiCanvas )
		{
			uiImagePointer = new UIWrapImage( uiCanvas );
			uiImageBack = new UIWrapImage( uiCanvas, UICanvas.PARTS_TYPE.NINE_PATCH );
			// The pointer button overlaps the back button, so the two are given different collider
			// priorities.
			uiPointerButton = new UIWrapButton( uiCanvas, true );
			uiPointerButton.setColliderPriority( UIWrapButton.COLLIDER_PRIORITY.HIGH );
			uiBackButton = new UIWrapButton( uiCanvas );
			uiBackButton.setColliderPriority( UIWrapButton.COLLIDER_PRIORITY.LOW );

			for( int i = 0 ; i < uiTextEachDirection.Length ; i ++ )
			{
				UIWrapText uiText = new UIWrapText( uiCanvas );
				uiText.setColor( new Color32( 156, 156, 156, 255 ) );
				uiTextEachDirection[i] = uiText;
			}

			// Both axes start with the range -1..1, which is three steps per axis, until
			// setHorizontalLevel or setVerticalLevel replaces it; the values themselves start at
			// 0.
			horizontalValueMin = -1;
			horizontalValueMax = 1;
			verticalValueMin = -1;
			verticalValueMax = 1;
		}

		public UIWrapImage getUIImageBack()
		{
			return uiImageBack;
		}

		public UIWrapImage getUIImagePointer()
		{
			return uiImagePointer;
		}

		protected override void createObjects()
		{
			// The background is added first, then the labels, the pointer and the buttons. The
			// pointer button is sized only after instantiation, and that size fixes the movable
			// area.
			addOptionalUIAndInstantiate( uiImageBack );
			for( int i = 0 ; i < uiTextEachDirection.Length ; i ++ )
			{
				addOptionalUIAndInstantiate( uiTextEachDirection[i] );
			}
			addOptionalUIAndInstantiate( uiImagePointer );
			addOptionalUIAndInstantiate( uiBackButton );
			addOptionalUIAndInstantiate( uiPointerButton );
			uiPointerButton.setSize( uiImagePointer.getWidth(), uiImagePointer.getHeight() );
		}

		/**
		 * @brief スライドするバーのサイズの変更
		 */
		public override void setSize( int _width, int _height )
		{
			// The width and height used below come from base.setSize. The labels are re-placed
			// because their positions depend on the size.
			base.setSize( _width, _height );
			uiImageBack.setSize( width, height );
			uiBackButton.setSize( width, height );

			setEachDirectionTextPosition();
		}

		private void setEachDirectionTextPosition()
		{
			// Each label is anchored on its own side and inset 10 from that edge. For example,
			// width 200 at x 0 puts the LEFT label at -90 and the RIGHT label at 90. TOP pairs
			// with y - height/2.
			for( int l = 0 ; l < uiTextEachDirection.Length ; l ++ )
			{
				int margin = 10;
				int tX, tY;
				tX = x;
				tY = y;
				UIWrapText uiText = uiTextEachDirection[l];

				switch( l )
				{
					case (int)DIRECTION.LEFT:
						uiText.setAnchor( UIAnchor.POSX.LEFT, UIAnchor.POSY.CENTER );
						tX = x - width / 2 + margin;
						tY = y;
						break;

					case (int)DIRECTION.RIGHT:
						uiText.setAnchor( UIAnchor.POSX.RIGHT, UIAnchor.POSY.CENTER );
						tX = x + width / 2 - margin;
						tY = y;
						break;

					case (int)DIRECTION.TOP:
						uiText.setAnchor( UIAnchor.POSX.CENTER, UIAnchor.POSY.TOP );
						tX = x;
						tY = y - height / 2 + margin;
						break;

					case (int)DIRECTION.BOTTOM:
						uiText.setAnchor( UIAnchor.POSX.CENTER, UIAnchor.POSY.BOTTOM );
						tX = x;
						tY = y + height / 2 - margin;
						break;
				}
				uiText.setPosition( tX, tY );
			}
		}

		/**
		 * @brief バーの位置の変更
		 */
		public override void setPosition( int _x, int _y )
		{
			// The pointer keeps its offset from the centre, so moving the slider moves the pointer
			// with it.
			base.setPosition( _x, _y );
			uiImageBack.setPosition( x, y );
			uiBackButton.setPosition( x, y );
			setPointerPosition( x + pointerRelativeX, y + pointerRelativeY );
		}

		public bool getDraggingFlag()
		{
			return uiPointerButton.getDraggingFlag();
		}

		protected override void updateNormal()
		{
			// Dragging takes priority over a tap on the back area. While dragging, the pointer
			// follows the touch on enabled axes, clamped to the movable area, and the values are
			// then derived from the new position.
			if( uiPointerButton.getDraggingFlag() )
			{
				// A disabled axis keeps the pointer on the slider's centre line.
				int tPosX = x;
				int tPosY = y;
				if( enablehorizontalFlag )
				{
					tPosX = uiPointerButton.getPointerX();
					tPosX = movePointerHorizontalPositionCheckingLimit( tPosX );
				}
				if( enableVerticalFlag )
				{
					tPosY = uiPointerButton.getPointerY();
					tPosY = movePointerVerticalPositionCheckingLimit( tPosY );
				}
				setPointerPosition( tPosX, tPosY );
				if( enablehorizontalFlag )
				{
					calculatehorizontalValueByPointerPosition();
				}
				if( enableVerticalFlag )
				{
					calculateVerticalValueByPointerPosition();
				}
			}
			else if( enablePushBackArea && uiBackButton.getPushedFlag() )
			{
				// The start point comes from the pointer button, which setPointerPosition keeps at
				// the same spot as the pointer image.
				int tPosX = uiPointerButton.getX();
				int tPosY = uiPointerButton.getY();

				// ポインタとタップした場所の相対距離を計算する
				int posX = uiBackButton.getPointerX();
				int posY = uiBackButton.getPointerY();

				// 相対距離を判定しポインタを移動する本数を決める
				int maxMove = 32; // ポインタの移動最大距離

				// 横方向に移動する
				if( enablehorizontalFlag )
				{
					int dir; // 移動する方向
					if( posX < uiImagePointer.getX() )
					{
						dir = -1;
					}
					else
					{
						dir = 1;
					}

					// Example: pointer at 100 and tap at 60 give dir -1 and len 40, well under the
					// 32 cap? No: 40 exceeds the cap of 32, so the pointer moves to 68 before
					// clamping.
					int len = MathHelper.Abs( uiImagePointer.getX() - posX ); // 相対距離

					if( len < maxMove )
					{
						tPosX += dir * len;
					}
					else
					{
						tPosX += dir * maxMove;
					}
					tPosX = movePointerHorizontalPositionCheckingLimit( tPosX );
				}

				// 縦方向に移動する
				if( enableVerticalFlag )
				{
					// Uses the same capped stepping as the horizontal branch, measured on y.
					int dir;
					if( posY < uiImagePointer.getY() )
					{
						dir = -1;
					}
					else
					{
						dir = 1;
					}

					int len = MathHelper.Abs( uiImagePointer.getY() - posY );

					if( len < maxMove )
					{
						tPosY += dir * len;
					}
					else
					{
						tPosY += dir * maxMove;
					}
					tPosY = movePointerVerticalPositionCheckingLimit( tPosY );
				}

				setPointerPosition( tPosX, tPosY );
			}
		}

		/**
		 * @brief 垂直方向の値の上下限を設定する
		 */
		public void setVerticalLevel( int min, int max )
		{
			// The limits are only stored. The current value is not re-clamped, and the pointer is
			// not re-placed until the next set or add call.
			verticalValueMin = min;
			verticalValueMax = max;
		}

		/**
		 * @brief 水平方向の値の上下限を設定する
		 */
		public void setHorizontalLevel( int min, int max )
		{
			horizontalValueMin = min;
			horizontalValueMax = max;
		}

		/**
		 * @brief 値の保持しているものによってポインタの位置を更新する
		 */
		private void setPointerPositionByValue()
		{
			// ポインタの位置を更新する
			float tX;
			float tY;

			int posAreaWidth = getMovableAreaWidth();
			// Each integer value owns one equal block of the movable area, and the pointer sits at
			// the block's centre. Example: movable width 300 and range -1..1 give 3 blocks of 100;
			// value 0 sits 150 from the left limit, which is x itself.
			float oneBlock = posAreaWidth / ( horizontalValueMax - horizontalValueMin + 1 );
			int tHPos = ( int )horizontalValue - ( int )horizontalValueMin;
			tX = oneBlock * tHPos;
			tX += oneBlock * 0.5f;
			int tazX = x - posAreaWidth / 2;
			tX = tazX + tX;

			int posAreaHeight = getMovableAreaHeight();
			oneBlock = posAreaHeight / ( verticalValueMax - verticalValueMin + 1 );
			int tVPos = ( int )verticalValue - ( int )verticalValueMin;
			tY = oneBlock * tVPos;
			tY += oneBlock * 0.5f;
			// When reversed, the minimum sits at the bottom (y + half height) and values grow
			// upward; otherwise the minimum is at y - half height.
			if( reverseVerticalFlag )
			{
				int tazy = y + posAreaHeight / 2;
				tY = tazy - tY;
			}
			else
			{
				int tazy = y - posAreaHeight / 2;
				tY = tazy + tY;
			}

			setPointerPosition( ( int )tX, ( int )tY );
		}

		/**
		 * @brief 水平方向のポジションを強制的に指定位置に移動する
		 */
		public void setHorizontalPositionAbsolutely( int _newPos )
		{
			// The value is clamped before the pointer is placed, so out-of-range input lands on
			// the nearest limit.
			horizontalValue = _newPos;
			checkhorizontalLimit();
			setPointerPositionByValue();
		}

		/**
		 * @brief 垂直方向のポジションを強制的に指定位置に移動する
		 */
		public void setVerticalPositionAbsolutely( int _newPos )
		{
			verticalValue = _newPos;
			checkVerticalLimit();
			setPointerPositionByValue();
		}

		/**
		 * @brief 水平方向のポジションの値を追加する
		 */
		public void addHorizontalValue( int addValue )
		{
			// For example, value 1 plus 5 with range -1..1 ends at 1.
			horizontalValue += addValue;
			checkhorizontalLimit();
			setPointerPositionByValue();
		}
		/**
		 * @brief 垂直方向のポジションの値を追加する
		 */
		public void addVerticalValue( int addValue )
		{
			verticalValue += addValue;
			checkVerticalLimit();
			setPointerPositionByValue();
		}

		/**
		 * @brief ドラッグできる方向を設定する
		 */
		public void setEnableDirections( bool horizontal, bool vertical )
		{
			// Only drag and back-tap movement consult these flags. The value setters place the
			// pointer on both axes regardless.
			enablehorizontalFlag = horizontal;
			enableVerticalFlag = vertical;
		}

		/**
		 * @brief 垂直方向に存在する文字列を変える
		 */
		public void setTextDownUp( string _textDown, string _textUp )
		{
			uiTextEachDirection[(int)DIRECTION.BOTTOM].setText( _textDown );
			uiTextEachDirection[(int)DIRECTION.TOP].setText( _textUp );
		}

		/**
		 * @brief 水平方向に存在する文字列を変える
		 */
		public void setTextLeftRight( string _textLeft, string _textRight )
		{
			uiTextEachDirection[(int)DIRECTION.LEFT].setText( _textLeft );
			uiTextEachDirection[(int)DIRECTION.RIGHT].setText( _textRight );
		}

		public float getCurrentHorizontalValue()
		{
			// The value is returned as a float but stored as an int, so it is always a whole
			// number.
			return horizontalValue;
		}

		public float getCurrentVerticalValue()
		{
			return verticalValue;
		}

		private void calculatehorizontalValueByPointerPosition()
		{
			// 現在のポインタの位置での値を計算する
			float value = uiImagePointer.getX() - ( x - getMovableAreaWidth() / 2 );
			value /= getMovableAreaWidth();
			float range = horizontalValueMax - horizontalValueMin;
			value = horizontalValueMin + value * range;
			horizontalValue = ( int )value;
		}

		private void calculateVerticalValueByPointerPosition()
		{
			// 現在のポインタの位置での値を計算する
			float value = uiImagePointer.getY() - ( y - getMovableAreaHeight() / 2 );
			value /= getMovableAreaHeight();
			float range = verticalValueMax - verticalValueMin;
			// When reversed, the top limit maps to verticalValueMax and values fall as the pointer
			// moves down.
			if( reverseVerticalFlag )
			{
				value = verticalValueMax - value * range;
			}
			else
			{
				value = verticalValueMin + value * range;
			}
			verticalValue = ( int )value;
		}

		/**
		 * @brief 垂直方向を逆にする(上が下に、下が上に)
		 */
		public void setReverseVertical( bool _flag )
		{
			reverseVerticalFlag = _flag;
		}

		private void setPointerPosition( int pointerX, int pointerY )
		{
			// The offsets from the centre are saved so that setPosition can restore the pointer.
			// The image and button move together, and the labels are re-placed on every call.
			pointerRelativeX = pointerX - x;
			pointerRelativeY = pointerY - y;
			uiImagePointer.setPosition( pointerX, pointerY );
			uiPointerButton.setPosition( pointerX, pointerY );

			setEachDirectionTextPosition();
		}

		/**
		 * @brief 新しいポインタの横位置を加味し移動可能なエリアをはみ出ないように調整する
		 */
		private int movePointerHorizontalPositionCheckingLimit( int newPointerX )
		{
			int resultX = newPointerX;
			// The limits lie half the movable width on each side of the centre. For example, x 0,
			// width 360 and a pointer button of 60 clamp the pointer to -150..150.
			int areaLimitHalfLeft = getX() - getMovableAreaWidth() / 2;
			int areaLimitHalfRight = getX() + getMovableAreaWidth() / 2;
			if( resultX < areaLimitHalfLeft )
			{
				resultX = areaLimitHalfLeft;
			}
			else if( resultX > areaLimitHalfRight )
			{
				resultX = areaLimitHalfRight;
			}
			return resultX;
		}

		/**
		 * @brief 新しいポインタの縦位置を加味し移動可能なエリアをはみ出ないように調整する
		 */
		private int movePointerVerticalPositionCheckingLimit( int newPointerY )
		{
			int resultY = newPointerY;
			int areaLimitHalfUp = getY() - getMovableAreaHeight() / 2;
			int areaLimitHalfDown = getY() + getMovableAreaHeight() / 2;
			if( resultY < areaLimitHalfUp )
			{
				resultY = areaLimitHalfUp;
			}
			else if( resultY > areaLimitHalfDown )
			{
				resultY = areaLimitHalfDown;
			}
			return resultY;
		}

		private void checkhorizontalLimit()
		{
			// The limits are stored as floats but set only from ints by the setters shown, so
			// these casts are exact.
			if( horizontalValue < horizontalValueMin )
			{
				horizontalValue = ( int )horizontalValueMin;
			}
			else if( horizontalValue > horizontalValueMax )
			{
				horizontalValue = ( int )horizontalValueMax;
			}
		}

		private void checkVerticalLimit()
		{
			if( verticalValue < verticalValueMin )
			{
				verticalValue = ( int )verticalValueMin;
			}
			else if( verticalValue > verticalValueMax )
			{
				verticalValue = ( int )verticalValueMax;
			}
		}

		private int getMovableAreaWidth()
		{
			// The pointer's centre travels over the slider size minus one pointer button, so its
			// edges never pass the back image's edges.
			int result = getWidth();
			result -= uiPointerButton.getWidth();
			return result;
		}

		private int getMovableAreaHeight()
		{
			int result = getHeight();
			result -= uiPointerButton.getHeight();
			return result;
		}

		private void setEnablePushBackArea( bool _flag )
		{
			enablePushBackArea = _flag;
		}
	}
}
