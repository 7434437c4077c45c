/*
 * Serializes a friend's ids, state and name as four tagged parameters with codes 1 to 4. Code 0 is
 * not used, so a stream that carries it falls through to SkipParameter in Read.
 */
namespace Briletro
{
	public class FriendBaseParameter : ParameterPacketBase
	{
		public int FriendId;

		public int PartnerId;

		public FriendState State;

		public string Name;

		public FriendBaseParameter()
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
					FriendId = reader.ReadPackInt32();
					break;
				case 2:
					PartnerId = reader.ReadPackInt32();
					break;
				case 3:
					// State travels as one byte: Write casts the enum down and Read casts it back.
					// A FriendState value outside 0 to 255 is therefore truncated by the cast in
					// Write.
					State = (FriendState)reader.ReadByte();
					break;
				case 4:
					Name = reader.ReadString();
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
			writer.WriteParameterCode(1);
			writer.WriteInt(FriendId);
			writer.WriteParameterCode(2);
			writer.WriteInt(PartnerId);
			writer.WriteParameterCode(3);
			writer.WriteByte((byte)State);
			writer.WriteParameterCode(4);
			writer.WriteString(Name);
		}
	}
}
