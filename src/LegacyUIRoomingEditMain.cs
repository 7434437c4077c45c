using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The room book's layout editor: the rooms of the house on the layout grid (a card each, at
	/// its floor's row and its number's column, with as many free rows as the house may still
	/// grow by) and the settings window of the room picked on it. The settings window's OK
	/// closes the editor (IsClosed).
	/// </summary>
	public class LegacyUIRoomingEditMain
	{
		struct measure
		{
			public const float cell = 96.0f;
			public const float settingWidth = 400.0f;
			public const float settingHeight = 420.0f;
		}

		UICanvas _canvas;
		FieldMessageResource _message;
		LegacyUICreator _uiCreator;
		MasterDatas _masterDatas;
		LegacyUIRoomingLayoutPanel _layout;
		LegacyUIRoomingEditSetting _setting;
		HousingEditRoomParameter[] _rooms = new HousingEditRoomParameter[0];
		bool _closed;

		/// <summary>
		/// The settings row last pressed (LegacyUIRoomingEditSetting.SettingId), -1 for none.
		/// </summary>
		public int selectedSettingId = -1;

		public LegacyUIRoomingEditMain(UICanvas canvas, FieldMessageResource message, LegacyUICreator uiCreator, MasterDatas masterDatas)
		{
			_canvas = canvas;
			_message = message;
			_uiCreator = uiCreator;
			_masterDatas = masterDatas;
		}

		public void Open(int roomExpandCount, HousingEditRoomParameter[] rooms)
		{
			_rooms = rooms ?? new HousingEditRoomParameter[0];
			_layout = new LegacyUIRoomingLayoutPanel(_canvas.canvasTransform, measure.cell, measure.cell, 360f, 360f, _uiCreator);

			int columns = 1;
			int rows = 1;
			for (int i = 0; i < _rooms.Length; i++)
			{
				HousingEditRoomParameter room = _rooms[i];
				if (room.Number < 0 || room.Number >= _layout.GridColmn || room.Floor < 0 || room.Floor >= _layout.GridRow)
				{
					continue;
				}
				var card = new LegacyUIRoomingViewItemMisc.ContentItem(_layout.GridView.GetContentRectTransform(), measure.cell, measure.cell, _uiCreator);
				card.SetTitle(room.RoomName);
				card.SetName(string.Empty);
				card.SetExplain(string.Empty);
				card.itemId = i;
				card.pointerUpSelectedCallBack = OnPointerUpRoom;
				_layout.AddGridItem(room.Number, room.Floor, card);
				columns = Mathf.Max(columns, room.Number + 1);
				rows = Mathf.Max(rows, room.Floor + 1);
			}
			rows = Mathf.Min(rows + Mathf.Max(roomExpandCount, 0), _layout.GridRow);
			_layout.SetGridViewScrollSize(_layout.CalcScrollAreaSize(columns, rows));

			if (_rooms.Length > 0)
			{
				SelectRoom(_rooms[0]);
			}
		}

		void OnPointerUpRoom(object sender, LegacyUIRoomingViewItem item)
		{
			SelectRoom(_rooms[item.itemId]);
		}

		void SelectRoom(HousingEditRoomParameter room)
		{
			if (_setting == null)
			{
				_setting = new LegacyUIRoomingEditSetting(this, measure.settingWidth, measure.settingHeight, _canvas, _message, _uiCreator);
			}
			_setting.ApplyToUI(new RoomingEditData(room), _masterDatas);
		}

		public void OnPointerUpContentItemFromSetting(object sender, LegacyUIRoomingViewItem item)
		{
			selectedSettingId = item.itemId;
		}

		public void OnPointerUpFromSetting(object sender, HousingRoomPointerEvent.EventArgs args)
		{
			if (args.ButtonId == HousingRoomPointerEvent.WindowButtonId.Ok)
			{
				_closed = true;
			}
		}

		public bool IsClosed()
		{
			return _closed;
		}

		public void Update()
		{
			if (_layout != null)
			{
				_layout.Update();
			}
			if (_setting != null)
			{
				_setting.Update();
			}
		}

		public void Destroy()
		{
			if (_setting != null)
			{
				_setting.Destroy();
				_setting = null;
			}
			if (_layout != null)
			{
				_layout.Destroy();
				_layout = null;
			}
		}
	}
}
