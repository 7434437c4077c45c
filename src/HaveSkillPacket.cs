/*
 * Decodes a skill id and level from codes 37 and 36, in whichever order they arrive, and skips any
 * other code. Write emits only a header and a count of 2.
 */
namespace Briletro
{
	public class HaveSkillPacket : ParameterPacketBase
	{
		public int skillId;

		public int skillLevel;

		public HaveSkillPacket()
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
				case 37:
					skillId = reader.ReadPackInt32();
					break;
				case 36:
					skillLevel = reader.ReadPackInt32();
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
		}
	}
}
