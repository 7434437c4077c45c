/*
 * Groups four page-arrow buttons into one pager that shows, hides, orders, positions and updates
 * them together. The buttons sit in an array indexed by the ButtonType value, so each per-button
 * method finds its button by casting the enum. Update forwards to the buttons only while the pager
 * is shown and while the observer reports controls enabled. Destroy must be the last call, because
 * it nulls the array that the other methods index.
 */
using UnityEngine;

namespace Briletro
{
	public class WarehousePager : UIControllableObserverListner
	{
		/// <summary>
		/// The declaration order fixes each array slot, from LeftWArrow in slot 0 to RightWArrow in
		/// slot 3. The base-plus-offset layout follows that same order.
		/// </summary>
		public enum ButtonType {
			LeftWArrow, LeftArrow, RightArrow, RightWArrow,
		}
		private const int MAX_BUTTON = 4;
		private WarehousePagerButton[] Buttons;
		private bool active;
		/// <summary>
		/// Starts true and is later set only by TotalizedEnableStatedChanged.
		/// </summary>
		private bool controlsEnabled = true;
						
		public WarehousePager( RectTransform _parent, LegacyUICreator _uiCreator ) {
			active = false;
			Buttons = new WarehousePagerButton[ MAX_BUTTON ];
			// Buttons are created in any order, but each one lands in the slot that matches its
			// enum value.
			Buttons[(int)ButtonType.RightArrow] = new WarehousePagerButton( WarehousePagerButton.IconType.RightArrow, _parent, _uiCreator );
			Buttons[(int)ButtonType.RightWArrow] = new WarehousePagerButton( WarehousePagerButton.IconType.RightWArrow, _parent, _uiCreator );
			Buttons[(int)ButtonType.LeftArrow] = new WarehousePagerButton( WarehousePagerButton.IconType.LeftArrow, _parent, _uiCreator );
			Buttons[(int)ButtonType.LeftWArrow] = new WarehousePagerButton( WarehousePagerButton.IconType.LeftWArrow, _parent, _uiCreator );
		}
		
		public void Show()
		{
			for( int i = 0; i < Buttons.Length; ++i )
			{
				Buttons[i].SetActive( true );
			}
			active = true;
		}
		
		public void Close()
		{
			for( int i = 0; i < Buttons.Length; ++i )
			{
				Buttons[i].SetActive( false );
			}
			active = false;
		}
		
		public void Update()
		{
			if( !active || !controlsEnabled )
			{
				return;
			}
			for( int i = 0; i < Buttons.Length; ++i )
			{
				Buttons[i].Update();
			}
		}
		
		public void Destroy()
		{
			for( int i = 0; i < Buttons.Length; ++i )
			{
				Buttons[i].Destroy();
				Buttons[i] = null;
			}
			Buttons = null;
			active = false;
		}
		
		public void SetOnButtonEvent( ButtonType _buttonType, WarehousePagerButton.OnButtonEventDelegate _event )
		{
			WarehousePagerButton button = Buttons[ (int)_buttonType ];
			if( button != null )
			{
				button.SetOnButtonEvent( _event );
			}
		}
		
		/// <summary>
		/// Changes one button's visibility without touching the pager's active flag, so Update
		/// still runs for every button.
		/// </summary>
		public void SetVisible( ButtonType _buttonType, bool _enable )
		{
			WarehousePagerButton button = Buttons[ (int)_buttonType ];
			if( button != null )
			{
				button.SetActive( _enable );
			}
		}
		
		/// <summary>
		/// Each button moves to the front in turn, so the four end up first among their siblings in
		/// reverse array order; SetAsLastSibling keeps array order at the end.
		/// </summary>
		public void SetAsFirstSibling()
		{
			for( int i = 0; i < Buttons.Length; ++i ) {
				WarehousePagerButton button = Buttons[i];
				if( button != null ) {
					button.GetTransform().SetAsFirstSibling();
				}
			}
		}
		
		public void SetAsLastSibling()
		{
			for( int i = 0; i < Buttons.Length; ++i ) {
				WarehousePagerButton button = Buttons[i];
				if( button != null ) {
					button.GetTransform().SetAsLastSibling();
				}
			}
		}
		
		public void SetPosition( ButtonType _buttonType, Vector2 _position )
		{
			WarehousePagerButton button = Buttons[ (int)_buttonType ];
			if( button != null )
			{
				button.SetPosition( _position );
			}
		}
		
		public void SetPosition( ButtonType _buttonType, float _positionX, float _positionY )
		{
			WarehousePagerButton button = Buttons[ (int)_buttonType ];
			if( button != null )
			{
				button.SetPosition( _positionX, _positionY );
			}
		}
		
		/// <summary>
		/// Button i is placed at base + offset * i. For example, base (100, 0) and offset (50, 0)
		/// put LeftWArrow at 100, LeftArrow at 150, RightArrow at 200 and RightWArrow at 250.
		/// </summary>
		public void SetPosition( Vector2 _basePosition, Vector2 _offset ) 
		{
			for( int i = 0; i < Buttons.Length; ++i ) {
				WarehousePagerButton button = Buttons[i];
				if( button != null ) {
					button.SetPosition( _basePosition + _offset * i );
				}
			}
		}
		
		public void SetPosition( float _basePositionX, float _basePositionY, float _offsetX, float _offsetY ) 
		{
			for( int i = 0; i < Buttons.Length; ++i ) {
				WarehousePagerButton button = Buttons[i];
				if( button != null ) {
					button.SetPosition( _basePositionX + _offsetX * i, _basePositionY + _offsetY * i );
				}
			}
		}
		
		//===========================================================================
		// UIControllableObserverListner
		//===========================================================================
		public void CalledChangedScreenSize() {}
		/// <summary>
		/// The flag is stored and checked on each Update call.
		/// </summary>
		public void TotalizedEnableStatedChanged( bool enable )
		{
			controlsEnabled = enable;
		}
	}
}
