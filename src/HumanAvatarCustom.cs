/*
 * Pairs an equip index with an ItemCustomBase and passes them as codes 1 and 2; the nested base
 * data writes and reads itself.
 */
namespace Briletro
{
	public class HumanAvatarCustom : ParameterPacketBase
	{
		public int equipIndex;

		public ItemCustomBase BaseData;

		public HumanAvatarCustom()
		{
		}

		public HumanAvatarCustom(int equipIndex, ItemCustomBase baseData)
		{
			this.equipIndex = equipIndex;
			BaseData = baseData;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int num = reader.ReadParameterCount();
			for (int i = 0; i < num; i++)
			{
				// BaseData is replaced only when code 2 arrives. Without it, whatever value the
				// constructor was given stays in place.
				switch (reader.ReadParameterCode())
				{
				case 1:
					equipIndex = reader.ReadPackInt32();
					break;
				case 2:
					BaseData = reader.ReadParameterPacket<ItemCustomBase>();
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
			writer.WriteParameterCode(1);
			writer.WriteInt(equipIndex);
			writer.WriteParameterCode(2);
			writer.WriteParameterPacket(BaseData);
		}
	}
}
