namespace Briletro
{
	/// <summary>
	/// Saves the edited room: its id (0) and every block placed in it (1); answered by
	/// HousingFixEditRoomEvent.
	/// </summary>
	public class HousingFixEditRoomReq : RequestPacketBase
	{
		public int RoomId;
		public HousingEditObjectParameter[] ObjectDatas;

		public override RequestCode GetRequestCode()
		{
			return RequestCode.HousingFixEditRoom;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(2);
			writer.WriteParameterCode(0);
			writer.WritePackInt32(RoomId);
			writer.WriteParameterCode(1);
			writer.WriteParameterPacketArray(ObjectDatas, 0, ObjectDatas.Length);
		}
	}
}
