/*
 * Wraps a FriendBaseParameter together with a server index, an in/out time, a mood, an unread
 * count and a last unread talk time. Nested packets go through WriteParameterPacket and
 * ReadParameterPacket, so each nested type handles its own header and count. The codes are not
 * contiguous (5, 6, 7, 100, 14, 11), and Write and Read use the same set.
 */
namespace Briletro
{
	public class FriendParameter : ParameterPacketBase
	{
		public FriendBaseParameter BaseParam;

		public sbyte ServerIndex;

		public DateTimePacket InOutTime;

		public string Mood;

		public int UnreadNumber;

		public DateTimePacket LastUnreadTalkTime;

		public FriendParameter()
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
				case 5:
					BaseParam = reader.ReadParameterPacket<FriendBaseParameter>();
					break;
				case 6:
					ServerIndex = reader.ReadSByte();
					break;
				case 7:
					InOutTime = reader.ReadParameterPacket<DateTimePacket>();
					break;
				case 100:
					Mood = reader.ReadString();
					break;
				case 14:
					UnreadNumber = reader.ReadPackInt32();
					break;
				case 11:
					LastUnreadTalkTime = reader.ReadParameterPacket<DateTimePacket>();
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
			// Six pairs follow, matching this count. Their order differs from numeric order, which
			// Read tolerates because it dispatches on each code.
			writer.WriteParameterCount(6);
			writer.WriteParameterCode(5);
			writer.WriteParameterPacket(BaseParam);
			writer.WriteParameterCode(6);
			writer.WriteSByte(ServerIndex);
			writer.WriteParameterCode(7);
			writer.WriteParameterPacket(InOutTime);
			writer.WriteParameterCode(100);
			writer.WriteString(Mood);
			writer.WriteParameterCode(14);
			writer.WriteInt(UnreadNumber);
			writer.WriteParameterCode(11);
			writer.WriteParameterPacket(LastUnreadTalkTime);
		}
	}
}
