namespace Briletro
{
	/// <summary>
	/// Status of one player (StatusEvent). The files read none of its values yet, so Read steps over every parameter and keeps
	/// the reader aligned; Write sends an empty record.
	/// </summary>
	public class PlayerStatusPacket : ParameterPacketBase
	{
		public PlayerStatusPacket() { }

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				reader.ReadParameterCode();
				reader.SkipParameter();
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(0);
		}
	}
}
