/*
 * Carries one ranking row (player id, total point, name and a player group flag) through codes 0
 * to 3. Write emits them in order, and Read accepts them in any order.
 */
namespace Briletro
{
	public class GroupBattleRankingParameter : ParameterPacketBase
	{
		public int PlayerId;

		public int TotalPoint;

		public string PlayerName;

		public bool IsPlayerGroup;

		public GroupBattleRankingParameter()
		{
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			// Each of the counted parameters is a code followed by its value. An unknown code is
			// consumed by SkipParameter so that the next code lines up.
			int num = reader.ReadParameterCount();
			for (int i = 0; i < num; i++)
			{
				switch (reader.ReadParameterCode())
				{
				case 0:
					PlayerId = reader.ReadPackInt32();
					break;
				case 1:
					TotalPoint = reader.ReadPackInt32();
					break;
				case 2:
					PlayerName = reader.ReadString();
					break;
				case 3:
					IsPlayerGroup = reader.ReadBool();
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
			writer.WriteParameterCode(0);
			writer.WriteInt(PlayerId);
			writer.WriteParameterCode(1);
			writer.WriteInt(TotalPoint);
			writer.WriteParameterCode(2);
			writer.WriteString(PlayerName);
			writer.WriteParameterCode(3);
			writer.WriteBool(IsPlayerGroup);
		}
	}
}
