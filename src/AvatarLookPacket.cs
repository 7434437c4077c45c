namespace Briletro
{
	/// <summary>
	/// How an entrant looks: a preset avatar, a human avatar or a monster (by avatarType), and its party member id. A field that is not sent keeps its default.
	/// </summary>
	public class AvatarLookPacket : ParameterPacketBase
	{
		public EntrantAvatarType avatarType;
		public int presetAvatarId;
		public HumanAvatarPacket humanAvatar;
		public MonsterAvatarPacket monster;
		public int partyMemberId;

		public AvatarLookPacket() { }

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0: avatarType = (EntrantAvatarType)reader.ReadByte(); break;
					case 1: presetAvatarId = reader.ReadPackInt32(); break;
					case 2: humanAvatar = reader.ReadParameterPacket<HumanAvatarPacket>(); break;
					case 3: monster = reader.ReadParameterPacket<MonsterAvatarPacket>(); break;
					case 4: partyMemberId = reader.ReadPackInt32(); break;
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
			writer.WriteParameterCount(3 + (humanAvatar != null ? 1 : 0) + (monster != null ? 1 : 0));
			writer.WriteParameterCode(0);
			writer.WriteByte((byte)avatarType);
			writer.WriteParameterCode(1);
			writer.WritePackInt32(presetAvatarId);
			if (humanAvatar != null)
			{
				writer.WriteParameterCode(2);
				writer.WriteParameterPacket(humanAvatar);
			}
			if (monster != null)
			{
				writer.WriteParameterCode(3);
				writer.WriteParameterPacket(monster);
			}
			writer.WriteParameterCode(4);
			writer.WritePackInt32(partyMemberId);
		}
	}
}
