/*
 * Serializes one chat message (id, text, read state and timestamp) under codes 20, 10, 19 and 11,
 * and deserializes it by the same codes in any order.
 */
namespace Briletro
{
	public class FriendTalkParam : ParameterPacketBase
	{
		/// <summary>
		/// Stored on the wire as a byte, so IsSpeaker is 0, IsUnRead is 1 and IsAlreadyRead is 2.
		/// </summary>
		public enum ReadState
		{
			IsSpeaker,
			IsUnRead,
			IsAlreadyRead
		}

		public long TalkId;

		public string Message;

		public ReadState readState;

		public DateTimePacket TalkTime;

		public FriendTalkParam()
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
				case 20:
					TalkId = reader.ReadLong();
					break;
				case 10:
					Message = reader.ReadString();
					break;
				case 19:
					// The read side casts without validation, so a byte of 3 or more becomes an
					// unnamed ReadState.
					readState = (ReadState)reader.ReadByte();
					break;
				case 11:
					TalkTime = reader.ReadParameterPacket<DateTimePacket>();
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
			writer.WriteParameterCount(4);
			writer.WriteParameterCode(20);
			writer.WriteLong(TalkId);
			writer.WriteParameterCode(10);
			writer.WriteString(Message);
			writer.WriteParameterCode(19);
			writer.WriteByte((byte)readState);
			writer.WriteParameterCode(11);
			writer.WriteParameterPacket(TalkTime);
		}
	}
}
