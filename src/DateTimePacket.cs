namespace Briletro
{
	/// <summary>
	/// A point in time as a parameter record: the ticks (100 ns since 0001-01-01) of the UTC time.
	/// A new DateTimePacket is tick 0.
	/// </summary>
	public class DateTimePacket : ParameterPacketBase
	{
		public long ticksOfUniversalTime;

		public DateTimePacket() { }

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0:
						this.ticksOfUniversalTime = reader.ReadPackInt64();
						break;
					default:
						reader.SkipParameter();
						break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(1);
			writer.WriteParameterCode(0);
			writer.WriteLong(this.ticksOfUniversalTime);
		}
	}
}
