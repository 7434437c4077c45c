namespace Briletro
{
	/// <summary>
	/// A server event handed by the housing menu (HousingMenuMain) to the room book's operation
	/// under way (HousingRoomToolStandardOpe.OnPacketReceive).
	/// </summary>
	public class HousingRoomPacketEvent
	{
		public class EventArgs : System.EventArgs
		{
			public EventPacketBase Packet;

			public EventArgs(EventPacketBase packet)
			{
				Packet = packet;
			}
		}
	}
}
