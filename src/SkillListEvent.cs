namespace Briletro
{
	/// <summary>
	/// 習得スキルとスキルデッキ: one character's learned skills (HaveSkillPacket), its skill decks
	/// (SkillDeckPacket), the deck in use and how many skills a deck holds. SaveData keeps them in
	/// the character's StatusSkill (the skill menu shows them).
	/// </summary>
	public class SkillListEvent : EventPacketBase
	{
		public int CharacterId;
		public HaveSkillPacket[] HaveSkills;
		public SkillDeckPacket[] SkillDecks;
		public int CurrentSkillDeckIndex;
		public int MaxSkillSetNum;

		public override EventCode GetEventCode()
		{
			return EventCode.SkillList;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case ParameterCode.CharacterId: CharacterId = reader.ReadPackInt32(); break;
					case 0: HaveSkills = reader.ReadParameterPacketArray<HaveSkillPacket>(); break;
					case 1: SkillDecks = reader.ReadParameterPacketArray<SkillDeckPacket>(); break;
					case 2: CurrentSkillDeckIndex = reader.ReadPackInt32(); break;
					case ParameterCode.MaxSkillSetNum: MaxSkillSetNum = reader.ReadPackInt32(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
