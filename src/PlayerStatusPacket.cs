namespace Briletro
{
	/// <summary>
	/// Status of one character of the player's party (StatusEvent): its id and name, job, level and
	/// experience, and what it has equipped (main, sub and avatar slots, item unique ids indexed by
	/// EquipsIndex, 0 = empty) and its look (HumanAvatarPacket, as NpcPcEvent carries it). SaveData.OnRecvStatusEvent
	/// keeps it as the party's CharacterData.
	/// Codes are numbered per packet, as in JobListParameter. Write sends an empty record.
	/// </summary>
	public class PlayerStatusPacket : ParameterPacketBase
	{
		public int characterId;
		public string name = string.Empty;
		public int jobId;
		public int baseLevel;
		public int baseExp;
		public long[] equips;
		public long[] subEquips;
		public long[] avatars;
		public HumanAvatarPacket humanAvatar;

		public PlayerStatusPacket() { }

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case ParameterCode.CharacterId: characterId = reader.ReadPackInt32(); break;
					case ParameterCode.CharacterName: name = reader.ReadString(); break;
					case ParameterCode.JobId: jobId = reader.ReadPackInt32(); break;
					case 1: baseLevel = reader.ReadPackInt32(); break;
					case 2: baseExp = reader.ReadPackInt32(); break;
					case 44: equips = reader.ReadLongArray(); break;
					case 45: subEquips = reader.ReadLongArray(); break;
					case 46: avatars = reader.ReadLongArray(); break;
					case ParameterCode.HumanAvatarPacket: humanAvatar = reader.ReadParameterPacket<HumanAvatarPacket>(); break;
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
