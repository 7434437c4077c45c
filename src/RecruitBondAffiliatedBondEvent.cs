namespace Briletro
{
	/// <summary>
	/// The bond this player belongs to (RecruitBondAffiliatedBondReq): the result (0 answered),
	/// the bond's id and name (0 and empty when the player belongs to none).
	/// </summary>
	public class RecruitBondAffiliatedBondEvent : EventPacketBase
	{
		public int result;
		public int bondId;
		public string bondName = string.Empty;

		public override EventCode GetEventCode()
		{
			return EventCode.RecruitBondAffiliatedBond;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			var parameterCount = reader.ReadParameterCount();
			for (var i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0: result = reader.ReadPackInt32(); break;
					case 1: bondId = reader.ReadPackInt32(); break;
					case 2: bondName = reader.ReadString(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
