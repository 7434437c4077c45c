/*
 * Decodes the EquipTemplate event into the character id (code 30) and that character's template
 * array (code 1); the parameters may come in either order, and other codes are skipped.
 */
namespace Briletro
{
	/// <summary>
	/// 装備テンプレート一覧 (EventCode.EquipTemplate): the presets the server keeps for a character.
	/// </summary>
	public class EquipTemplateEvent : EventPacketBase
	{
		public int characterId;
		public EquipTemplate[] templates;

		public override EventCode GetEventCode()
		{
			return EventCode.EquipTemplate;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
				case 30:
					characterId = reader.ReadPackInt32();
					break;
				case 1:
					// Each element is read as its own parameter packet.
					templates = reader.ReadParameterPacketArray<EquipTemplate>();
					break;
				default:
					reader.SkipParameter();
					break;
				}
			}
		}
	}
}
