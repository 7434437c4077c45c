namespace Briletro
{
	/// <summary>
	/// Runs the room book of the housing menu (HousingMenuMain): one operation at a time
	/// (HousingRoomToolStandardOpe, e.g. RoomingOpeStartEditing), its requests, its alerts
	/// (Popup), the lock of the menu title's back button while it waits, and the room layout
	/// editor (LegacyUIRoomingEditMain) it opens.
	/// </summary>
	public class RoomingEditController
	{
		/// <summary>
		/// The room book's alerts: one OK popup at a time.
		/// </summary>
		public class RoomingPopup
		{
			FieldMessageResource _message;
			UIPopupWindow _window;

			public RoomingPopup(FieldMessageResource message)
			{
				_message = message;
			}

			/// <summary>
			/// The rooms of the house could not be read (no reply in time).
			/// </summary>
			public void ShowAlert_HousingRoomsDataEvent()
			{
				Show(_message.housingNpcuiMessage.GetMessage(2), "部屋の情報を取得できませんでした");
			}

			void Show(string title, string text)
			{
				Close();
				_window = UIPopupWindow.createNewPopupWindowWithOK(title, text, _message.commonMessage.GetMessage(101));
				_window.setEnableAlertBack(true);
				UIGlobal.uiManager.instantiateAndAdd(_window);
				_window.setDefaultPosition();
			}

			/// <summary>
			/// -1 while the popup is open (or none was shown: 0); else the button pressed, and the
			/// popup is closed.
			/// </summary>
			public int ObserveConfirm()
			{
				if (_window == null)
				{
					return 0;
				}
				int result = _window.getResult();
				if (result != -1)
				{
					Close();
				}
				return result;
			}

			public void Close()
			{
				if (_window != null)
				{
					_window.setDestroyImmediately();
					_window = null;
				}
			}
		}

		FieldContext _context;
		FieldMessageResource _message;
		LegacyUICreator _uiCreator;
		MasterDatas _masterDatas;
		UIFieldMenuTitle _menuTitle;
		HousingRoomToolOpe _ope;
		LegacyUIRoomingEditMain _editor;

		public RoomingPopup Popup;

		/// <summary>
		/// How many more rooms the house may grow by (the room book shows as many free rows); no
		/// event of the files tells it yet, so it stays 0.
		/// </summary>
		public int RoomExpandCount;

		public RoomingEditController(FieldContext context, UIFieldMenuTitle menuTitle, LegacyUICreator uiCreator, MasterDatas masterDatas)
		{
			_context = context;
			_message = context.messageResource;
			_menuTitle = menuTitle;
			_uiCreator = uiCreator;
			_masterDatas = masterDatas;
			Popup = new RoomingPopup(_message);
		}

		public LegacyUIRoomingEditMain Editor
		{
			get { return _editor; }
		}

		/// <summary>
		/// Starts ope; it runs until its Operate answers true.
		/// </summary>
		public void StartOperation(HousingRoomToolOpe ope)
		{
			_ope = ope;
		}

		public bool IsOperating()
		{
			return _ope != null;
		}

		public void Update()
		{
			if (_ope != null && _ope.Operate(this))
			{
				_ope = null;
			}
			if (_editor != null)
			{
				_editor.Update();
			}
		}

		/// <summary>
		/// Hands a server event to the operation under way; true if it took it.
		/// </summary>
		public bool OnPacketReceive(object sender, HousingRoomPacketEvent.EventArgs args)
		{
			return _ope != null && _ope.OnPacketReceive(sender, args);
		}

		public void LockMenuTitleButton()
		{
			_menuTitle.getBackButton().setEnableControl(false);
		}

		public void UnlockMenuTitleButton()
		{
			_menuTitle.getBackButton().setEnableControl(true);
		}

		public void RequestRoomsData()
		{
			_context.sendBuffer.Send(new HousingRoomsDataReq());
		}

		/// <summary>
		/// Opens the room layout editor on the rooms of the house.
		/// </summary>
		public void StartupRoomingEditor(int roomExpandCount, HousingEditRoomParameter[] rooms)
		{
			if (_editor != null)
			{
				_editor.Destroy();
			}
			_editor = new LegacyUIRoomingEditMain(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.UIFIELDMENU), _message, _uiCreator, _masterDatas);
			_editor.Open(roomExpandCount, rooms);
		}

		public void Destroy()
		{
			if (_ope != null)
			{
				// The operation ends at its exit phase, which gives the title button back.
				_ope.Cancel();
				_ope.Operate(this);
				_ope = null;
			}
			Popup.Close();
			if (_editor != null)
			{
				_editor.Destroy();
				_editor = null;
			}
		}
	}
}
