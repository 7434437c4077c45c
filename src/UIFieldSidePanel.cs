namespace Briletro
{
	/// <summary>
	/// The system menu's side panel on the left of the field: the show button that opens it (the
	/// field enters SystemMenuMode) and the system menu (UIFieldSystemMenu) in it. The menu's title
	/// button closes it (StartClose) and the field walks again once the menu has slid out; choosing
	/// an item leaves the panel to that item's mode.
	/// </summary>
	public class UIFieldSidePanel : UIControllable
	{
		private enum Status
		{
			Closed,
			Opened,
			Closing,
		}

		private const int ShowButtonSize = 96;

		private FieldMain _field;
		private FieldMessageResource _message;
		private LegacyUICreator _uiCreator;
		private UIMenuButton _showButton;
		private UIFieldSystemMenu _systemMenu;
		private Status _status = Status.Closed;

		public UIFieldSidePanel(UICanvas uiCanvas, FieldMessageResource message, FieldMain field, LegacyUICreator uiCreator) : base(uiCanvas)
		{
			_field = field;
			_message = message;
			_uiCreator = uiCreator;
			_showButton = new UIMenuButton(uiCanvas);
		}

		protected override void createObjects()
		{
			addOptionalUIAndInstantiate(_showButton);
			_showButton.setText(_message.systemMenuMessage.GetMessage(1));
			_showButton.setSize(ShowButtonSize, ShowButtonSize);
			_showButton.setPosition(UIGlobal.uiScreen.getLeftX() + ShowButtonSize / 2 + 8, UIGlobal.uiScreen.getTopY() + ShowButtonSize / 2 + 8);
			_systemMenu = new UIFieldSystemMenu(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.SYSTEM_MENU), this, _message, _field, _uiCreator);
			addOptionalUIAndInstantiate(_systemMenu);
			_systemMenu.Close();
		}

		public UIFieldSystemMenu GetSystemMenu()
		{
			return _systemMenu;
		}

		public UIMenuButton getShowButton()
		{
			return _showButton;
		}

		/// <summary>
		/// Opens the panel on the system menu's main list.
		/// </summary>
		public void Open()
		{
			_systemMenu.OpenMenu(UIFieldSystemMenu.MenuId.SystemMenu);
			_status = Status.Opened;
		}

		/// <summary>
		/// Closes the panel at once.
		/// </summary>
		public void Close()
		{
			_systemMenu.Close();
			_status = Status.Closed;
		}

		/// <summary>
		/// Slides the system menu out; the panel is closed when it is out.
		/// </summary>
		public void StartClose()
		{
			SoundManager.PlaySE(1001);
			_systemMenu.StartCloseSideMenuAnimation();
			_status = Status.Closing;
		}

		public bool IsOpened()
		{
			return _status == Status.Opened;
		}

		public bool IsAnimationSystemMenu()
		{
			return _systemMenu.IsAnimation();
		}

		protected override void updateNormal()
		{
			switch (_status)
			{
			case Status.Closed:
				if (_showButton.getPushedFlag() && _field.IsUIFieldControlEnabled())
				{
					_field.sceneDirector.TransitionSystemMenuMode();
				}
				break;
			case Status.Opened:
				// An item of the menu was chosen: the field has gone on to its mode.
				if (_field.GetState() != FieldState.SystemMenuMode)
				{
					_status = Status.Closed;
				}
				break;
			case Status.Closing:
				if (!_systemMenu.IsAnimation())
				{
					Close();
					if (_field.GetState() == FieldState.SystemMenuMode)
					{
						_field.ReturnToWalk();
					}
				}
				break;
			}
		}
	}
}
