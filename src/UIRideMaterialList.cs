/*
 * Shows the material cost of a ride action as a short scrolling list of UIRideMaterialItem rows,
 * with a confirm button below it. The constructor builds the scroll area, the button and three
 * pooled row views. Each InitList overload clears the data, adds one row per cost, compares every
 * cost with the user's inventory and styles the button as ready or short. The scroll area calls
 * UpdateItem to bind data to whichever pooled view it is showing, and a button push is reported
 * only while the button's control is enabled.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro {
	public class UIRideMaterialList : LegacyUITableViewListener {

		public const int Width = 432;
		public const int Height = 108;

		/// <summary>
		/// The visible area is 108 high while rows are 72, so one and a half rows show at a time
		/// and longer lists scroll.
		/// </summary>
		private const int ScrollAreaWidth = 432;
		private const int ScrollAreaHeight = 108;

		RideMenuContext context;

		private LegacyUIListBase<UIRideMaterialData, UIRideMaterialItem> scrollArea;

		private LegacyUIRawImageButton uiConfirmButton;

		public UIRideMaterialList( RectTransform parentTransform, RideMenuContext inContext, LegacyUICreator uiCreator ) {
			this.context = inContext;

			scrollArea = new LegacyUIListBase<UIRideMaterialData,UIRideMaterialItem>( parentTransform, string.Empty );
			// Rows are 432×72 inside a 432×108 viewport, and this list is passed in as the
			// table-view listener.
			scrollArea.CreateScrollAreaObject( UIRideMaterialItem.Width, UIRideMaterialItem.Height, ScrollAreaWidth, ScrollAreaHeight, this, uiCreator );
			scrollArea.updateItemCallBack = UpdateItem;
			// With reuse on, the views made below are recycled while scrolling, and UpdateItem
			// rebinds them to new data.
			scrollArea.SetReuse( true );

			Object textureObject = UIResource.getResource( UIPreset.GetCommonTexture() );

			this.uiConfirmButton = new LegacyUIRawImageButton( uiCreator );
			uiConfirmButton.SetParent( parentTransform );
			uiConfirmButton.SetAnchor( RectTransformAnchor.Center );
			uiConfirmButton.SetFontSize( 40 );
			uiConfirmButton.SetTextOutlineEnabled( true );
			uiConfirmButton.baseImage.SetImage( textureObject );
			uiConfirmButton.baseImage.SetUVPixel( 584, 400, 56, 48 );
			uiConfirmButton.baseImage.SetNinePatchBorder( 24, 0, 24, 0 );
			uiConfirmButton.SetSizeAndColliderSize( 360f, 80f );

			// Three views cover any scroll offset, because a 108-high window can touch up to three
			// 72-high rows, for example rows 0–72, 72–144 and 144–216 when the window spans
			// 60–168.
			CreateMenuItems( 3, uiCreator );
		}

		/// <summary>
		/// The null checks make repeated calls do nothing after the first.
		/// </summary>
		public void Destroy() {
			if ( scrollArea != null ) {
				scrollArea.Destroy();
				scrollArea = null;
			}
			if ( uiConfirmButton != null ) {
				uiConfirmButton.Destroy();
				uiConfirmButton = null;
			}
		}

		/// <summary>
		/// Needs the list not yet destroyed, because Destroy sets scrollArea to null.
		/// </summary>
		public void Update() {
			scrollArea.Update();
		}

		// ------------------

		private void CreateMenuItems( int num, LegacyUICreator uiCreator ) {
			scrollArea.CreateMenuItems( num );

			RectTransform listContents = scrollArea.GetContentRectTransform();

			UIRideMaterialItem itemBase = null;
			for ( int i=0; i<num ; i++ ) {
				UIRideMaterialItem newItem;
				if ( i==0 ) {
					itemBase = newItem = new UIRideMaterialItem( listContents );
					newItem.CreateObjects( uiCreator );
				} else {
					GameObject newObject = Object.Instantiate( itemBase.gameObject ) as GameObject;
					newItem = new UIRideMaterialItem();
					newItem.Duplicate( listContents, newObject );
				}

				scrollArea.AddScrollItem( newItem );
			}
		}

		/// <summary>
		/// Single-row list for one ride. It shows one required item, and the button is enabled only
		/// if the bag holds at least itemCount of it; for example, 2 held against 3 needed disables
		/// it.
		/// </summary>
		public void InitList( RideCharacterData rideCharaData ) {
			scrollArea.ClearData();
			{
				bool enableButton = true;

				int haveCount = context.userData.inventory.bag.CheckExistCountByMstId( rideCharaData.itemId );
				if ( haveCount < rideCharaData.itemCount ) {
					enableButton = false;
				}

				ItemData itemData = context.masterDatas.masterItemData.GetById( rideCharaData.itemId );

				UIRideMaterialData uiRideData = new UIRideMaterialData();
				uiRideData.itemData = itemData;
				uiRideData.needNum = rideCharaData.itemCount;
				uiRideData.haveNum = haveCount;
				// itemIconType is resolved here, and the row reads it only when the item's
				// material category is None.
				uiRideData.itemIconType = LegacyUIUtil.GetItemIcon( itemData, context.masterDatas );

				scrollArea.AddData( uiRideData );

				scrollArea.InitList();
				scrollArea.SetActive( true );
				// The ready and short states differ in label, text colour, outline colour and the
				// texture region of the button base; the two enable calls after this follow the
				// same flag.
				if ( enableButton ) {
					uiConfirmButton.SetText( context.messageResource.rideMessage.GetMessage( 305 ) );
					uiConfirmButton.SetTextColor( new Color32( 255, 255, 255, 255 ) );
					uiConfirmButton.SetTextOutlineColor( new Color32( 183, 78, 13, 255 ) );
					uiConfirmButton.baseImage.SetUVPixel( 584, 400, 56, 48 );
				} else {
					uiConfirmButton.SetText( context.messageResource.rideMessage.GetMessage( 308 ) );
					uiConfirmButton.SetTextColor( UIGlobal.DISABLED_COLOR );
					uiConfirmButton.SetTextOutlineColor( new Color32( 0, 0, 0, 255 ) );
					uiConfirmButton.baseImage.SetUVPixel( 752, 400, 56, 48 );
				}
				uiConfirmButton.SetEnableControlColor( enableButton );
				uiConfirmButton.SetEnableControlReserve( enableButton );
			}
		}

		/// <summary>
		/// Limit-break cost: an optional Zell row first, then one row per item cost in array order.
		/// A single shortfall anywhere disables the button; for example, money 1000 against 800
		/// gold disables it even when every item is covered.
		/// </summary>
		public void InitList( RideLimitBreakLevelData rideLimitBreakLevelData ) {
			scrollArea.ClearData();
			{
				bool enableButton = true;

				// Zell
				if ( rideLimitBreakLevelData.money > 0 ) {
					int haveCount = context.userData.inventory.gold.money;
					if ( haveCount < rideLimitBreakLevelData.money ) {
						enableButton = false;
					}

					UIRideMaterialData uiRideData = new UIRideMaterialData();
					// Zell rows get no itemData or itemIconType; UIRideMaterialItem.SetData checks
					// isZell first and does not read them on that path.
					uiRideData.isZell = true;
					uiRideData.needNum = rideLimitBreakLevelData.money;
					uiRideData.haveNum = haveCount;

					scrollArea.AddData( uiRideData );
				}

				// Item
				for ( int i=0; i<rideLimitBreakLevelData.itemCosts.Length; i++ ) {
					RideLimitBreakItemCostData cost = rideLimitBreakLevelData.itemCosts[i];
					int haveCount = context.userData.inventory.bag.CheckExistCountByMstId( cost.itemId );
					if ( haveCount < cost.itemCount ) {
						enableButton = false;
					}

					ItemData itemData = context.masterDatas.masterItemData.GetById( cost.itemId );

					UIRideMaterialData uiRideData = new UIRideMaterialData();
					uiRideData.itemData = itemData;
					uiRideData.needNum = cost.itemCount;
					uiRideData.haveNum = haveCount;
					uiRideData.itemIconType = LegacyUIUtil.GetItemIcon( itemData, context.masterDatas );

					scrollArea.AddData( uiRideData );
				}
				scrollArea.InitList();
				scrollArea.SetActive( true );
				if ( enableButton ) {
					uiConfirmButton.SetText( context.messageResource.rideMessage.GetMessage( 306 ) );
					uiConfirmButton.SetTextColor( new Color32( 255, 255, 255, 255 ) );
					uiConfirmButton.SetTextOutlineColor( new Color32( 183, 78, 13, 255 ) );
					uiConfirmButton.baseImage.SetUVPixel( 584, 400, 56, 48 );
				} else {
					uiConfirmButton.SetText( context.messageResource.rideMessage.GetMessage( 308 ) );
					uiConfirmButton.SetTextColor( UIGlobal.DISABLED_COLOR );
					uiConfirmButton.SetTextOutlineColor( new Color32( 0, 0, 0, 255 ) );
					uiConfirmButton.baseImage.SetUVPixel( 752, 400, 56, 48 );
				}
				uiConfirmButton.SetEnableControlColor( enableButton );
				uiConfirmButton.SetEnableControlReserve( enableButton );
			}
		}

		/// <summary>
		/// Look-unlock cost follows the same single-item flow as the ride overload and differs only
		/// in the ready-state label message.
		/// </summary>
		public void InitList( RideOpenLookData rideLookData ) {
			scrollArea.ClearData();
			{
				bool enableButton = true;

				int haveCount = context.userData.inventory.bag.CheckExistCountByMstId( rideLookData.itemId );
				if ( haveCount < rideLookData.itemCount ) {
					enableButton = false;
				}

				ItemData itemData = context.masterDatas.masterItemData.GetById( rideLookData.itemId );

				UIRideMaterialData uiRideData = new UIRideMaterialData();
				uiRideData.itemData = itemData;
				uiRideData.needNum = rideLookData.itemCount;
				uiRideData.haveNum = haveCount;
				uiRideData.itemIconType = LegacyUIUtil.GetItemIcon( itemData, context.masterDatas );

				scrollArea.AddData( uiRideData );

				scrollArea.InitList();
				scrollArea.SetActive( true );
				if ( enableButton ) {
					uiConfirmButton.SetText( context.messageResource.rideMessage.GetMessage( 307 ) );
					uiConfirmButton.SetTextColor( new Color32( 255, 255, 255, 255 ) );
					uiConfirmButton.SetTextOutlineColor( new Color32( 183, 78, 13, 255 ) );
					uiConfirmButton.baseImage.SetUVPixel( 584, 400, 56, 48 );
				} else {
					uiConfirmButton.SetText( context.messageResource.rideMessage.GetMessage( 308 ) );
					uiConfirmButton.SetTextColor( UIGlobal.DISABLED_COLOR );
					uiConfirmButton.SetTextOutlineColor( new Color32( 0, 0, 0, 255 ) );
					uiConfirmButton.baseImage.SetUVPixel( 752, 400, 56, 48 );
				}
				uiConfirmButton.SetEnableControlColor( enableButton );
				uiConfirmButton.SetEnableControlReserve( enableButton );
			}
		}

		// ------------

		public void SetAnchor( RectTransformAnchor anchor ) {
			scrollArea.SetAnchor( anchor );
			uiConfirmButton.SetAnchor( anchor );
		}

		public void SetPosition( float x, float y ) {
			scrollArea.SetPosition( x, y );
			// The button is placed 106 units below the list's position, so moving the list moves
			// both together.
			uiConfirmButton.SetPosition( x, y - 106f );
		}

		public void SetActive( bool b ) {
			scrollArea.SetActive( b );
			uiConfirmButton.SetActive( b );
		}

		public bool IsActive() {
			return scrollArea.IsActive();
		}

		/// <summary>
		/// Applies one enable flag to both the list and the confirm button.
		/// </summary>
		public void TotalizedEnableStatedChanged( bool b ) {
			scrollArea.SetEnableControl( b );
			uiConfirmButton.SetEnableControl( b );
		}

		/// <summary>
		/// Returns false whenever the button's control is disabled, even if a push flag is set.
		/// </summary>
		public bool GetPushedFlagConfirmButton() {
			if ( uiConfirmButton.GetEnableControl() ) {
				return uiConfirmButton.GetPushedFlag();
			}
			return false;
		}

		/// <summary>
		/// Called by the scroll area: itemIndex picks a pooled view and dataIndex picks the row it
		/// should now show. With reuse, the same view receives different data as the list scrolls.
		/// </summary>
		public void UpdateItem( int itemIndex, int dataIndex ) {
			UIRideMaterialItem item = scrollArea.GetItem( itemIndex );
			UIRideMaterialData itemData = scrollArea.GetData( dataIndex );

			item.SetData( itemData, context.messageResource );
		}

		// ==================

		public void OnPointerDown( PointerEventData e, int viewIndex ) {
		}

		public void OnPointerUp( PointerEventData e, int viewIndex ) {
		}

		// --------------

		public void UpdateLoopAnimation( float t ) {
			// Passes the loop-animation time through to the scroll area.
			scrollArea.UpdateLoopAnimation( t );
		}

	}

}
