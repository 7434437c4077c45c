/*
 * Holds a friend list header, an operation code and a page number, which Write emits as codes 0
 * and 1 and Read accepts in any order.
 */
namespace Briletro
{
	public class FriendCollectionHeaderParameter : ParameterPacketBase
	{
		public FriendCollectionHeaderOperationCode Operation;

		public int PageNum;

		public FriendCollectionHeaderParameter()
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
				case 0:
					Operation = (FriendCollectionHeaderOperationCode)reader.ReadByte();
					break;
				case 1:
					// For example, a stream with count 2 that carries codes 1 and 9 sets PageNum
					// and skips code 9, leaving Operation at its prior value.
					PageNum = reader.ReadPackInt32();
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
			writer.WriteParameterCount(2);
			writer.WriteParameterCode(0);
			writer.WriteByte((byte)Operation);
			writer.WriteParameterCode(1);
			writer.WriteInt(PageNum);
		}
	}
}
