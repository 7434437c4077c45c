/*
 * Builds a window that slides in from the left, with a vertical scrolling list of four radio-style
 * entries for choosing the VR button type. The constructor first creates the animated container,
 * then the window and scroll area parented to it, then four reusable row views. UpdateItemList
 * reads the saved button type, fills four data entries with at most one marked selected, and shows
 * them. The scroll area binds data to rows through UpdateItem. Pointer-up events are hit-tested
 * against visible rows and passed to SelectItem, which marks the new entry, clears the old one and
 * fires the callbacks.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Briletro
{
    public class LegacyUIVRSelectList : IUIAnimationLoop, LegacyUITableViewListener
	{
		public const int Width = 488;
		public const int Height = 636;

		public const int ScrollAreaWidth = 448;
		public const int ScrollAreaHeight = 512;
		
		private LegacyUIMenuWindow _window = null;
		private FieldMessageResource _message;
		private LegacyUICreator _uiCreator;
		
		/// <summary>
		/// The allIndex of the selected entry, loaded from saved data in UpdateItemList; SelectItem
		/// may set it to -1, in which case the next selection clears no earlier entry.
		/// </summary>
		private int _selectedIndex;

		private LegacyUIListBase<UISimpleItemListData, LegacyUISimpleListItem> _scrollArea;

		private LegacyUIAnimationObjectNew _animObject;

		public delegate void OnPointerUpCallBack( UISimpleItemListData itemData, LegacyUISimpleListItem.PushedButtonType pushedButtonType );
		public OnPointerUpCallBack pointerUpCallBack;

		/// <summary>
		/// Called by SelectItem with the data of the entry that just became selected.
		/// </summary>
		public delegate void OnPointerUpSelectedCallBack( UISimpleItemListData itemData );
		public OnPointerUpSelectedCallBack pointerUpSelectedCallBack;

		/// <summary>
		/// Called with the previously selected data once its visible row is cleared; the bool is
		/// true when another entry took the selection.
		/// </summary>
		public delegate void OnPointerUpDeselectionCallBack( UISimpleItemListData itemData, bool selected );
		public OnPointerUpDeselectionCallBack pointerUpDeselectionCallBack;
		

		public LegacyUIVRSelectList(  UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator ) {
			_message = message;
			_uiCreator = uiCreator;

			// The animated object comes first because its transform is the parent of both the
			// window and the scroll area built below.
			_animObject = new LegacyUIAnimationObjectNew(  uiCanvas.canvasTransform, "VRSelectList" );
			_animObject.SetAnimationType( LegacyUIAnimationObjectNew.AnimationType.SlideInFromLeft );
			_animObject.SetAnchor( RectTransformAnchor.center );
			_animObject.SetActive( false );
			_animObject.SetLoopObject( this );
			
			RectTransform baseRect = _animObject.GetTransform();
			_window = new LegacyUIMenuWindow( baseRect, uiCreator );

			_scrollArea = new LegacyUIListBase<UISimpleItemListData, LegacyUISimpleListItem>( baseRect, "ScrollArea" );
			_scrollArea.CreateScrollAreaObject(
				LegacyUIScrollbar.ScrollDirection.Vertical, ScrollAreaWidth,
				70, ScrollAreaWidth, ScrollAreaHeight,
				this, uiCreator );
			
			// Rows are reused, so the scroll area must call UpdateItem to rebind a row whenever
			// the data shown in it changes.
			_scrollArea.updateItemCallBack = UpdateItem;
			
			// ラジオボタンなので…
			_scrollArea.SetReuse( true );
			
			// Four rows, one for each entry that UpdateItemList adds.
			CreateMenuItems( 4 );
			
			SetSize( Width, Height );
		}

		
		public void Destroy() {
			if( _scrollArea != null ) {
				_scrollArea.Destroy();
				_scrollArea = null;
			}
			if( _animObject != null ) {
				_animObject.Destroy();
				_animObject = null;
			}
		}

		
		/// <summary>
		/// Row 0 is built from scratch, and every later row is an instantiated copy of row 0's
		/// GameObject, so row 0 must exist before the loop clones it. With num = 4, one row is
		/// built and three are cloned.
		/// </summary>
		public void CreateMenuItems( int num ) {
			_scrollArea.CreateMenuItems( num );
			
			RectTransform scrollContentRect = _scrollArea.GetContentRectTransform();
			
			for( int i = 0 ; i < num ; ++i ) {
				LegacyUISimpleListItem item;
				if( i < 1 )
				{
					item = new LegacyUISimpleListItem( scrollContentRect, _message );
					item.CreateObjects( _uiCreator );
				}else {
					GameObject newItem = Object.Instantiate( _scrollArea.GetItem(0).gameObject );
					item = new LegacyUISimpleListItem( _message );
					item.Duplicate( scrollContentRect, newItem );
				}

				_scrollArea.AddScrollItem( item );
			}
		}

		public void Update() {
			_scrollArea.Update();
		}
		
		public bool IsAnimation() {
			return _animObject.IsAnimation();
		}
		

		public void SetSize( float width, float height ) {
			_animObject.SetSize( width, height );
			_window.SetSize( width, height );
		}

		public Vector2 GetSize() {
			return _animObject.GetSize();
		}

		public void SetPosition( float x, float y ) {
			_animObject.SetPosition( x, y );
		}

		
		public void ClearMenu() {
			_scrollArea.ClearData();
		}
		
		public void CreateList( LegacyUICreator uiCreator ) {
			_scrollArea.InitList();
			// The item menu's NONE text is passed as the empty-list message.
			_scrollArea.ShowEmptyText( _message.itemMenuMessage.GetMessage( ItemMenuMessageResource.strIndex.NONE ), uiCreator );
		}
		
		public void SetEnableControl( bool b ){
			_window.SetEnableControl( b );
			_scrollArea.SetEnableControl( b );
		}

		
		/// <summary>
		/// startIndex picks the row view and allIndex picks the data entry. The selected flag is
		/// reapplied on every bind so a reused row never keeps an earlier entry's state.
		/// </summary>
		public void UpdateItem( int startIndex, int allIndex )
		{
			LegacyUISimpleListItem item = _scrollArea.GetItem( startIndex );
			UISimpleItemListData itemData = _scrollArea.GetData( allIndex );

			// The tag mirrors the entry's position in the data list.
			item.tag = itemData.allIndex;
			item.itemData = itemData;
			
			item.SetItemName( itemData.name );
			item.SetSelected( itemData.selected );
		}

		public void UpdateItemList(LegacyUICreator uiCreator)
		{
			// The saved value is the data index: 0 left, 1 down, 2 right, 3 up. For example, a
			// saved 2 marks only the right entry. A value outside 0 to 3 marks none.
			_selectedIndex = (int)GlobalData.saveData.vrButtonType;

			// Data is cleared first so repeated calls do not add the entries twice.
			ClearMenu();
			UISimpleItemListData itemListData = new UISimpleItemListData( 0, _message.vrMenuMessage.GetMessage( VRMenuMessageResource.strIndex.BUTTON_TYPE_LEFT ), string.Empty );
			if( _selectedIndex == 0 )
			{
				itemListData.selected = true;
			}
			_scrollArea.AddData( itemListData );
			
			itemListData = new UISimpleItemListData( 1, _message.vrMenuMessage.GetMessage( VRMenuMessageResource.strIndex.BUTTON_TYPE_DOWN ), string.Empty );
			if( _selectedIndex == 1 )
			{
				itemListData.selected = true;
			}
			_scrollArea.AddData( itemListData );
			
			itemListData = new UISimpleItemListData( 2, _message.vrMenuMessage.GetMessage( VRMenuMessageResource.strIndex.BUTTON_TYPE_RIGHT ), string.Empty );
			if( _selectedIndex == 2 )
			{
				itemListData.selected = true;
			}
			_scrollArea.AddData( itemListData );
			
			itemListData = new UISimpleItemListData( 3, _message.vrMenuMessage.GetMessage( VRMenuMessageResource.strIndex.BUTTON_TYPE_UP ), string.Empty );
			if( _selectedIndex == 3 )
			{
				itemListData.selected = true;
			}
			_scrollArea.AddData( itemListData );
			
			CreateList( uiCreator );
			
			_window.SetTitle( _message.vrMenuMessage.GetMessage( VRMenuMessageResource.strIndex.BUTTON_TYPE ) );
		}

		
		/// <summary>
		/// Pressing the entry that is already selected returns here, with no sound and no
		/// callbacks.
		/// </summary>
		private void SelectItem( LegacyUISimpleListItem button )
		{
			if( button.itemData.selected )
			{
				return;
			}
			// Canvas上で直接設定するとボイスが出力されないので
			SoundManager.PlaySE(1004);
			
			int index = 0;
			if( _selectedIndex != button.itemData.allIndex )
			{
				button.itemData.selected = true;
				button.SetSelected( true );
				
				index = button.itemData.allIndex;

				if( pointerUpSelectedCallBack != null )
				{
					pointerUpSelectedCallBack( button.itemData );
				}
			}
			else
			{
				// This is reached when the pressed entry matches _selectedIndex but is not flagged
				// selected; -1 means nothing is selected after this call.
				index = -1;
			}
			
			// GetData(_selectedIndex) works because UpdateItemList adds entries in allIndex order,
			// so a data position equals its allIndex. Example: with 0 selected and entry 2
			// pressed, entry 2 is flagged, data 0 is unflagged, its row is unchecked, and the
			// deselection callback gets (data 0, true).
			if( _selectedIndex >= 0 )
			{
				UISimpleItemListData data = _scrollArea.GetData( _selectedIndex );
				data.selected = false;
				
				// Only active rows are searched. If the old entry is scrolled out of view, only
				// its data flag changes and the deselection callback is not fired.
				for( int i = 0; i < _scrollArea.GetItemCount(); i++)
				{
					if( !_scrollArea.GetItem( i ).IsActive() )
					{
						continue;
					}
					
					if( _scrollArea.GetItem( i ).itemData == data )
					{
						_scrollArea.GetItem( i ).SetSelected( false );
						
						if( pointerUpDeselectionCallBack != null )
						{
							pointerUpDeselectionCallBack( data, ( index >= 0 ) );
						}
						
						break;
					}
				}
			}
						
			_selectedIndex = index;
		}
		
		#region - テーブルビューデリゲート -
		
		// ◆押したとき
		public void OnPointerDown( PointerEventData e, int viewIndex ) {
		}
		
		// ◆離したとき
		public void OnPointerUp( PointerEventData e, int viewIndex ) {
			// The first visible row that reports its Base part as pressed gets the selection, and
			// the scan stops there.
			for( int i = 0 ; i < _scrollArea.GetItemCount() ; ++i ) {
				LegacyUISimpleListItem item = _scrollArea.GetItem( i );

				if( !item.gameObject.activeSelf ) {
					continue;
				}

				LegacyUISimpleListItem.PushedButtonType type = item.GetPushedButtonType( e );
				
				switch( type ) {
				case LegacyUISimpleListItem.PushedButtonType.Base:
					SelectItem( item );
					return;
				default:
					break;
				}
			}
		}

		#endregion
		
		#region - アニメーション -
		
		public void StartOpenAnimation() {
			_animObject.StartOpenAnimation();
			// Input is enabled when the window opens and disabled when it closes, so rows cannot
			// be pressed while the window is closed.
			SetEnableControl( true );
		}
		
		public void StartCloseAnimation() {
			_animObject.StartCloseAnimation();
			SetEnableControl( false );
		}
		
		public void UpdateLoopAnimation( float t ) {
			_scrollArea.UpdateLoopAnimation( t );
		}
		
		#endregion
	}

	/// <summary>
	/// Row data shared by reference: UpdateItem reads selected, and SelectItem changes it in place.
	/// allIndex doubles as the lookup key into the scroll area's data list.
	/// </summary>
	public class UISimpleItemListData
	{
		public int allIndex;
		public string name;
		public string explain;
		public bool selected;

		public UISimpleItemListData( int allIndex, string _name, string _explain )
		{
			name = _name;
			this.allIndex = allIndex;
			explain = _explain;
		}
	}
}
