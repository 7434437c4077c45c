namespace Briletro
{
	/// <summary>
	/// One raid in the raid ranking: its id, when it was created, how many joined, whether it was destroyed (0 or 1) and the reward status. A field that is not sent keeps its default.
	/// </summary>
	public class RaidRankingParameter : ParameterPacketBase
	{
		public int RaidId;
		public DateTimePacket CreatedAt;
		public int JoinCount;
		public int IsDestroy;
		public RaidRewardParameter[] RewardStatus;

		public RaidRankingParameter() { }

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0: RaidId = reader.ReadPackInt32(); break;
					case 1: CreatedAt = reader.ReadParameterPacket<DateTimePacket>(); break;
					case 2: JoinCount = reader.ReadPackInt32(); break;
					case 3: IsDestroy = reader.ReadPackInt32(); break;
					case 4: RewardStatus = reader.ReadParameterPacketArray<RaidRewardParameter>(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}

		/// <summary>
		/// Records left null are not written.
		/// </summary>
		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(3 + (CreatedAt != null ? 1 : 0) + (RewardStatus != null ? 1 : 0));
			writer.WriteParameterCode(0);
			writer.WritePackInt32(RaidId);
			if (CreatedAt != null)
			{
				writer.WriteParameterCode(1);
				writer.WriteParameterPacket(CreatedAt);
			}
			writer.WriteParameterCode(2);
			writer.WritePackInt32(JoinCount);
			writer.WriteParameterCode(3);
			writer.WritePackInt32(IsDestroy);
			if (RewardStatus != null)
			{
				writer.WriteParameterCode(4);
				writer.WriteParameterPacketArray(RewardStatus, 0, RewardStatus.Length);
			}
		}
	}
}
