namespace Briletro
{
	/// <summary>
	/// A press on a button of a room book window (LegacyUIRoomingEditSetting): the window calls
	/// its OnPointerUpCallBack with the button that was pressed.
	/// </summary>
	public class HousingRoomPointerEvent
	{
		public enum WindowButtonId
		{
			Ok,
		}

		public delegate void OnPointerUpCallBack(object sender, EventArgs args);

		public class EventArgs : System.EventArgs
		{
			public WindowButtonId ButtonId;

			public EventArgs(WindowButtonId buttonId)
			{
				ButtonId = buttonId;
			}
		}
	}
}
