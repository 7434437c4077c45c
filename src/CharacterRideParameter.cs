namespace Briletro
{
	/// <summary>
	/// One ride the user holds (CharacterRideEvent's ride list, LevelUpEvent's ride after a level
	/// up). Unknown codes are stepped over to keep the reader aligned; Write sends an empty record.
	/// </summary>
	public class CharacterRideParameter : ParameterPacketBase
	{
		public int RideMasterId;
		public int Level;
		public int Exp;
		public int LimitBreakCount;
		public int NowLookId;
		public bool RideActive;
		public int[] OpenLookIds;

		public CharacterRideParameter() { }

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0: RideMasterId = reader.ReadPackInt32(); break;
					case 1: Level = reader.ReadPackInt32(); break;
					case 2: Exp = reader.ReadPackInt32(); break;
					case 3: LimitBreakCount = reader.ReadPackInt32(); break;
					case 4: NowLookId = reader.ReadPackInt32(); break;
					case 5: RideActive = reader.ReadBool(); break;
					case 6: OpenLookIds = reader.ReadIntArray(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(0);
		}
	}
}
