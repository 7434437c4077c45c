namespace Briletro
{
	/// <summary>
	/// Look of a monster entrant: its master id and its individual values. A field that is not sent keeps its default.
	/// </summary>
	public class MonsterAvatarPacket : ParameterPacketBase
	{
		public int monsterId;
		public int[] monsterIndividuals;

		public MonsterAvatarPacket() { }

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0: monsterId = reader.ReadPackInt32(); break;
					case 1: monsterIndividuals = reader.ReadIntArray(); break;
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
			writer.WriteParameterCount(1 + (monsterIndividuals != null ? 1 : 0));
			writer.WriteParameterCode(0);
			writer.WritePackInt32(monsterId);
			if (monsterIndividuals != null)
			{
				writer.WriteParameterCode(1);
				writer.WriteIntArray(monsterIndividuals, 0, monsterIndividuals.Length);
			}
		}
	}
}
