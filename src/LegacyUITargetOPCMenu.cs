/*
 * Shows the menu for a targeted character: a button list titled with the character's name and a
 * profile panel. It also pushes itself onto the field's side panel so that panel's buttons can
 * close it. The list menu's pointer-up callback copies the chosen item's type and enable flag into
 * one shared UISystemMenuItemData. The caller polls GetButtonResult and resets it with
 * ClearPushedButtonData. Both side-panel callbacks only raise the close flag, which the caller
 * reads through GetIsCloseButtonPushed.
 */
using UnityEngine;

namespace Briletro
{
	public class LegacyUITargetOPCMenu : ISidePanelMenu
	{
		public enum ItemType
		{
			Trade,
			Like,
			Follow,
			InviteParty,
			InviteBond,
			InviteAlstCardBattle,

			Duel,
			Block,
		}

		/// <summary>
		/// Value of itemType while no list button has been released since the last clear.
		/// </summary>
		public const int NONE = -1;

		private FieldContext _fieldContext;
		private UICanvas _uiCanvas;
		private UISimpleButtonListMenu _listMenu;
		private LegacyUITargetOPCProfile _profile;
		private bool _isCloseButtonPushed;
		private UISystemMenuItemData _buttonData;
		private SidePanelData _sidePanelData;

		public LegacyUITargetOPCMenu( UICanvas uiCanvas, FieldContext fieldContext, LegacyUICreator uiCreator, TargetOPCData opcData, MasterJobData masterJobData )
		{
			_fieldContext = fieldContext;
			_uiCanvas = uiCanvas;

			_buttonData = new UISystemMenuItemData();
			_buttonData.itemType = NONE;

			// The side panel is pushed first, then the list and profile are created, and only then
			// positioned, because LocateObject uses both.
			CreateSidePanel();
			CreateObject( uiCreator, opcData, masterJobData );
			LocateObject();
		}

		public void Update()
		{
			_listMenu.Update();
		}

		public void Destroy()
		{
			if( _listMenu != null )
			{
				_listMenu.Destroy();
				_listMenu = null;
			}

			if( _profile != null )
			{
				_profile.Destroy();
				_profile = null;
			}
		}

		public void SetEnableControl( bool b )
		{
			_listMenu.TotalizedEnableStatedChanged( b );
		}

		public void SetIgnoreItemEnable( bool b )
		{
			_listMenu.SetIgnoreItemEnable( b );
		}

		public int GetButtonResult()
		{
			return _buttonData.itemType;
		}

		public UISystemMenuItemData GetButtonData()
		{
			return _buttonData;
		}

		public RectTransform GetButtonTransform( int type )
		{
			return _listMenu.GetButtonTransform( type );
		}

		public bool GetIsCloseButtonPushed()
		{
			return _isCloseButtonPushed;
		}

		public void ClearPushedButtonData()
		{
			_buttonData.itemType = NONE;
		}

		private void CreateObject( LegacyUICreator uiCreator, TargetOPCData opcData, MasterJobData masterJobData )
		{
			// The null checks keep an existing list or profile from being rebuilt or replaced.
			if( _listMenu == null )
			{
				_listMenu = new UISimpleButtonListMenu( _uiCanvas.canvasTransform, uiCreator );
				_listMenu.pointerUpCallBack = OnPointerUpCallBack;

				_listMenu.ClearData();
				_listMenu.SetWindowName( opcData.name );
			}

			if( _profile == null )
			{
				_profile = new LegacyUITargetOPCProfile( _uiCanvas, uiCreator, _fieldContext.messageResource, opcData, masterJobData );
			}
		}

		public void CreateList()
		{
			_listMenu.CreateList();
		}

		public void LocateObject()
		{
			float left = _uiCanvas.getCoords().getLeftX();
			float bottom = _uiCanvas.getCoords().getBottomY();
			// Sets the list's anchor x to 144 right of the canvas's left edge. The position then
			// adds half the list's size to both axes, so with a centered pivot the list's left
			// edge sits there and its bottom sits 2 below the canvas bottom.
			float x = left + 160 - 16;
			_listMenu.SetPosition( x + _listMenu.GetSize().x * 0.5f, bottom + _listMenu.GetSize().y * 0.5f - 2f );

			_profile.LocateObject();
		}

		public void AddCommand( int type, string name )
		{
			// Only records the entry in the list menu; building the visible list happens
			// separately in CreateList.
			_listMenu.AddData( type, name );
		}

		public void SetButtonEnableControl( int type, bool b )
		{
			_listMenu.SetEnableControlByType( type, b );
		}

		private void OnPointerUpCallBack( UISystemMenuItemData data )
		{
			// Copies only type and enable rather than keeping the callback's object, so the shared
			// record stays owned here.
			_buttonData.itemType = data.itemType;
			_buttonData.enable = data.enable;
		}

		private void CreateSidePanel()
		{
			_fieldContext.uiField.uiImproveSidePanel.SetActive( true );
			_sidePanelData = new SidePanelData( this );
			_fieldContext.uiField.uiImproveSidePanel.PushPanel( _sidePanelData );
		}

		public void SetSidePanelEnableControl( bool b )
		{
			// Toggles side-panel control only while this menu's panel is on top, so it never
			// affects a panel pushed later.
			if( _fieldContext.uiField.uiImproveSidePanel.IsCurrentPanel( _sidePanelData ) == true )
			{
				_fieldContext.uiField.uiImproveSidePanel.SetEnableControl( b );
			}
		}

		public void OnPointerUpMenuButton( ImproveUISidePanel panel, int tag )
		{
			_isCloseButtonPushed = true;
		}

		public void OnPointerUpMenuBackButton( bool close )
		{
			_isCloseButtonPushed = true;
		}

		public void Open()
		{
			_listMenu.StartOpenAnimation();
			_profile.Open();
		}

		public void Close()
		{
			_listMenu.StartCloseAnimation();
			_profile.Close();

			// Pops only when this menu's panel is still current, so a panel stacked above it is
			// left in place.
			if( _fieldContext.uiField.uiImproveSidePanel.IsCurrentPanel( _sidePanelData ) == true )
			{
				_fieldContext.uiField.uiImproveSidePanel.PopPanel();
			}
		}

		public bool IsAnimation()
		{
			// True while either the list or the profile is still animating, so callers can wait
			// for both.
			return _listMenu.IsAnimation() || _profile.IsAnimation();
		}
	}
}
