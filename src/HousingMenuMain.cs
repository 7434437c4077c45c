namespace Briletro
{
	/// <summary>
	/// The housing menu (FieldState.HousingMenuMode): the room book of the player's house. It asks
	/// the server for the rooms (RoomingOpeStartEditing) and opens the layout editor on them; the
	/// server's events go to the room book's operation under way. Finished when the menu title's
	/// back button or the editor's OK is pressed.
	/// </summary>
	public class HousingMenuMain : IScene
	{
		UIFieldMenuTitle _menuTitle;
		RoomingEditController _controller;
		bool _finished;

		public void Start(FieldContext context, LegacyUICreator uiCreator, MasterDatas masterDatas)
		{
			_menuTitle = new UIFieldMenuTitle(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.UIFIELDMENU));
			UIGlobal.uiManager.instantiateAndAdd(_menuTitle);
			_menuTitle.setClosingButton(true);
			_menuTitle.setText(context.messageResource.housingNpcuiMessage.GetMessage(2));
			_controller = new RoomingEditController(context, _menuTitle, uiCreator, masterDatas);
			_controller.StartOperation(new RoomingOpeStartEditing());
		}

		public void Update()
		{
			_controller.Update();
			if (!_controller.IsOperating() && _controller.Editor == null)
			{
				// The rooms could not be read: the alert has been confirmed.
				_finished = true;
			}
			if (_controller.Editor != null && _controller.Editor.IsClosed())
			{
				_finished = true;
			}
			if (_menuTitle.getPushedBackButton())
			{
				_finished = true;
			}
		}

		public void OnRecvHousingRoomsDataEvent(HousingRoomsDataEvent packet)
		{
			_controller.OnPacketReceive(this, new HousingRoomPacketEvent.EventArgs(packet));
		}

		public bool IsFinished()
		{
			return _finished;
		}

		public void Destroy()
		{
			_controller.Destroy();
			_menuTitle.setDestroyImmediately();
		}
	}
}
