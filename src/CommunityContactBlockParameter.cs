/*
 * Carries one blocked contact as a parameter record. Read fills the id and the name from codes 1
 * and 2, and Write sends exactly those two codes.
 */
namespace Briletro
{
	/// <summary>
	/// One blocked player of the block list: the character id and its name.
	/// </summary>
	public class CommunityContactBlockParameter : ParameterPacketBase
	{
		public int characterId;

		public string characterName;

		public CommunityContactBlockParameter()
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
					characterId = reader.ReadPackInt32();
					break;
				case 2:
					characterName = reader.ReadString();
					break;
				default:
					// Unknown codes are skipped so that a record with extra parameters still
					// reads. A field that was not sent keeps its previous value.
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
			writer.WriteInt(characterId);
			writer.WriteParameterCode(2);
			writer.WriteString(characterName);
		}
	}
}
