namespace Briletro
{
	/// <summary>
	/// Asks for the rooms of the player's house; answered by HousingRoomsDataEvent.
	/// </summary>
	public class HousingRoomsDataReq : RequestPacketBase
	{
		public override RequestCode GetRequestCode()
		{
			return RequestCode.HousingRoomsData;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(0);
		}
	}
}
