/*
 * Owns the panels of the ride menu. The ride list, the skin list and the ride information panel
 * are built together in Init, while two popups and a trade window are made on first request and
 * resumed afterwards. Init must run before TotalizedEnableStatedChanged or LocateObjects, which
 * call into the three panels without null checks. LocateObjects places the panels from the canvas
 * edges, and Destroy tears everything down, using setDestroyImmediately for the popup-style
 * windows.
 */
using UnityEngine;

namespace Briletro {

	public class UIRideMenu {

		public UIRideDataList rideDataList;
		public UIRideListMenu uiRideList;

		public UIRideSkinDataList rideSkinDataList;
		public UIRideSkinListMenu uiRideSkinList;

		public UIRideInformation uiRideInfo;
		public UIPopupWindow uiPopupNoYes;
		public UIPopupWindow uiPopupOk;
		public UIFieldTrade uiTrade;

		private RideMenuContext context;
		private UICanvas uiCanvas;
		private LegacyUICreator uiCreator;

		public UIRideMenu( UICanvas inUICanvas, RideMenuContext inContext, LegacyUICreator inUICreator ) {
			this.context = inContext;
			this.uiCanvas = inUICanvas;
			this.uiCreator = inUICreator;
		}

		public void Init() {
			// The information panel receives the popup canvas as well as the menu canvas.
			UICanvas uiCanvasPopup = UICanvasManager.getInstance().getCanvas( (int)UICanvasManager.CanvasType.POPUP_WINDOW );

			rideDataList = new UIRideDataList();
			uiRideList = new UIRideListMenu( uiCanvas, context, uiCreator );

			rideSkinDataList = new UIRideSkinDataList();
			uiRideSkinList = new UIRideSkinListMenu( uiCanvas, context, uiCreator );

			uiRideInfo = new UIRideInformation(uiCanvas, uiCanvasPopup, context, uiCreator );
		}

		public void Destroy() {

			if ( uiRideList != null ) {
				uiRideList.Destroy();
				uiRideList = null;
			}

			if ( uiRideSkinList != null ) {
				uiRideSkinList.Destroy();
				uiRideSkinList = null;
			}

			if ( uiRideInfo != null ) {
				uiRideInfo.Destroy();
				uiRideInfo = null;
			}

			if( uiPopupNoYes != null ) {
				uiPopupNoYes.setDestroyImmediately();
				uiPopupNoYes = null;
			}

			if ( uiPopupOk != null ) {
				uiPopupOk.setDestroyImmediately();
				uiPopupOk = null;
			}

			if ( uiTrade != null ){
				uiTrade.setDestroyImmediately();
				uiTrade = null;
			}
		}

		/// <summary>
		/// One No/Yes popup is kept for the menu's life. The first call creates and registers it;
		/// later calls rewrite the title and text, reset its position and resume it.
		/// </summary>
		public void CreatePopupNoYes( string title, string message ) {
			if ( uiPopupNoYes == null ) {
				uiPopupNoYes = UIPopupWindow.createNewPopupWindowWithNoYes( title, message,
					context.messageResource.commonMessage.GetMessage( 103 ), context.messageResource.commonMessage.GetMessage( 102 ) );
				uiPopupNoYes.setEnableAlertBack( true );
				
				UIGlobal.uiManager.instantiateAndAdd( uiPopupNoYes );
			} else {
				uiPopupNoYes.setTitle( title );
				uiPopupNoYes.setText( message );
				uiPopupNoYes.setDefaultPosition();
				uiPopupNoYes.resume();
			}
		}

		/// <summary>
		/// Same create-once, resume-later pattern, with a single OK button.
		/// </summary>
		public void CreatePopupOk( string title, string message ) {
			if ( uiPopupOk == null ) {
				uiPopupOk = UIPopupWindow.createNewPopupWindowWithOK( title, message, context.messageResource.commonMessage.GetMessage( 101 ) );
				uiPopupOk.setEnableAlertBack( true );
				UIGlobal.uiManager.instantiateAndAdd( uiPopupOk );
			} else {
				uiPopupOk.setTitle( title );
				uiPopupOk.setText( message );
				uiPopupOk.setDefaultPosition();
				uiPopupOk.resume();
			}
		}

		/// <summary>
		/// The trade window goes on the second menu-list canvas; on reuse it is only resumed, with
		/// no state reset here.
		/// </summary>
		public void CreateTrade() {
			if ( uiTrade == null ){
				UICanvas canvasMenuList2 = UICanvasManager.getInstance().getCanvas( (int)UICanvasManager.CanvasType.MENU_LIST2 );
				uiTrade = new UIFieldTrade(canvasMenuList2, context.messageResource, context.masterDatas);
				uiTrade.setEnableAlertBack(true);
				UIGlobal.uiManager.instantiateAndAdd( uiTrade );
			} else {
				uiTrade.resume();
			}
		}

		public void TotalizedEnableStatedChanged( bool b ) {
			uiRideList.TotalizedEnableStatedChanged( b );
			uiRideSkinList.TotalizedEnableStatedChanged( b );
			uiRideInfo.TotalizedEnableStatedChanged( b );
		}

		public void SetEnableControlSidePanelWithColor( bool enable ) {
			context.fieldContext.uiField.uiImproveSidePanel.SetEnableControl( enable );
		}

		public void LocateObjects() {

			float leftX = uiCanvas.getCoords().getLeftX();
			float topY = -uiCanvas.getCoords().getTopY();
			float rightX = -uiCanvas.getCoords().getRightX();
			float bottomY = uiCanvas.getCoords().getBottomY();

			// Both list panels share one spot, 420 right of the left edge and 314 above the bottom
			// value, so they overlap.
			uiRideList.SetPosition( leftX + 420f, bottomY + 314f );
			uiRideSkinList.SetPosition( leftX + 420f, bottomY + 314f );

			float itemInfoBaseHeight;
			if ( Hardware.IsLandscape() ) {
				float height = uiCanvas.getCoords().getHeight();

				// Landscape places the info panel relative to the bottom edge: with height 720 and
				// bottomY 0, its y is -720 + 0 + 356 = -364. Portrait instead uses 360 below the
				// negated top.
				itemInfoBaseHeight = -height + bottomY + 356;
			} else {
				itemInfoBaseHeight = topY - 360;
			}

			uiRideInfo.SetPosition( rightX - 280f, itemInfoBaseHeight );
		}

	}

}
