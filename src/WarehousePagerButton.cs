/*
 * Builds one hidden arrow button, which the pager positions and shows. The pager calls Update
 * every frame, and a push fires the delegate with this button's icon type. Destroy releases both
 * the button and the delegate, so no other call may follow it.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// One page arrow of the warehouse pager: a small button with an arrow text that calls its
	/// listener with its icon type when pushed (polled in Update).
	/// </summary>
	public class WarehousePagerButton
	{
		public enum IconType {
			/// <summary>
			/// Order matters: each value's int indexes IconText, so LeftWArrow shows "&lt;&lt;" and
			/// RightWArrow shows "&gt;&gt;".
			/// </summary>
			LeftWArrow, LeftArrow, RightArrow, RightWArrow,
		}

		public delegate void OnButtonEventDelegate( IconType _iconType );

		private static readonly string[] IconText = { "<<", "<", ">", ">>" };

		private IconType iconType;
		private LegacyUIRawImageButton button;
		private OnButtonEventDelegate onButtonEvent;

		public WarehousePagerButton( IconType _iconType, RectTransform _parent, LegacyUICreator _uiCreator )
		{
			iconType = _iconType;
			button = new LegacyUIRawImageButton( _uiCreator );
			button.SetParent( _parent );
			button.SetAnchor( RectTransformAnchor.Center );
			button.baseImage.SetImage( UIResource.getResource( UIPreset.GetCommonTexture() ) );
			button.baseImage.SetUVPixel( 584, 400, 56, 48 );
			// The nine-patch borders let the 56x48 texture area stretch to the 64x64 button
			// without scaling its edge pieces.
			button.baseImage.SetNinePatchBorder( 24.0f, 0.0f, 24.0f, 0.0f );
			button.SetSize( 64.0f, 64.0f );
			// The collider matches the visible size, so the whole button takes touches.
			button.SetColliderSize( 64.0f, 64.0f );
			button.SetFontSize( 32 );
			button.SetText( IconText[(int)_iconType] );
			button.SetActive( false );
		}

		public void SetActive( bool _active )
		{
			button.SetActive( _active );
		}

		public void Update()
		{
			// With no delegate set, a push is simply dropped rather than kept for later.
			if( button.GetPushedFlag() && onButtonEvent != null )
			{
				onButtonEvent( iconType );
			}
		}

		public void Destroy()
		{
			button.Destroy();
			button = null;
			// Clearing the delegate drops this button's reference to its listener.
			onButtonEvent = null;
		}

		public void SetOnButtonEvent( OnButtonEventDelegate _event )
		{
			onButtonEvent = _event;
		}

		public RectTransform GetTransform()
		{
			return button.GetTransform();
		}

		public void SetPosition( Vector2 _position )
		{
			button.SetPosition( _position.x, _position.y );
		}

		public void SetPosition( float _positionX, float _positionY )
		{
			button.SetPosition( _positionX, _positionY );
		}
	}
}
