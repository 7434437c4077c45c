namespace Briletro
{
	/// <summary>
	/// A skill deck as sent by the server: its name, the auto skill and the unique ids of the
	/// equipped skills (SkillDeck.FromPacket).
	/// </summary>
	public class SkillDeckPacket : ParameterPacketBase
	{
		public string name;

		public int autoSkillId;

		public int[] skillIds;

		public SkillDeckPacket()
		{
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int num = reader.ReadParameterCount();
			for (int i = 0; i < num; i++)
			{
				switch (reader.ReadParameterCode())
				{
				case 1:
					name = reader.ReadString();
					break;
				case 2:
					autoSkillId = reader.ReadPackInt32();
					break;
				case 3:
					skillIds = reader.ReadIntArray();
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
			writer.WriteParameterCount(3);
			writer.WriteParameterCode(1);
			writer.WriteString(name ?? "");
			writer.WriteParameterCode(2);
			writer.WritePackInt32(autoSkillId);
			if (skillIds == null) { skillIds = new int[0]; }
			writer.WriteParameterCode(3);
			writer.WriteIntArray(skillIds, 0, skillIds.Length);
		}
	}
}
