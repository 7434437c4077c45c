namespace Briletro
{
	/// <summary>
	/// One entry of the present box (login, delivery box): its box id, the kind of bonus and what
	/// it gives.
	/// </summary>
	public class LoginBonusParameter : ParameterPacketBase
	{
		public long BoxId;
		public LoginBonusType BonusType;
		public LoginBonusCatalogParameter Contents = new LoginBonusCatalogParameter();

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0: BoxId = reader.ReadPackInt64(); break;
					case 1: BonusType = (LoginBonusType)reader.ReadByte(); break;
					case 2: Contents = reader.ReadParameterPacket<LoginBonusCatalogParameter>(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(3);
			writer.WriteParameterCode(0); writer.WritePackInt64(BoxId);
			writer.WriteParameterCode(1); writer.WriteByte((byte)BonusType);
			writer.WriteParameterCode(2); writer.WriteParameterPacket(Contents);
		}
	}
}
