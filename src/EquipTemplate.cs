/*
 * Decodes an equipment template from a tagged parameter stream. Read discards the leading event
 * code, then switches on each counted parameter's code to fill the name, the three id arrays and
 * the three nested EquipTemplate2Parameter arrays; each nested element decodes itself. Write emits
 * only the request header and a zero count, so none of these fields are serialized.
 */
namespace Briletro
{
	public class EquipTemplate : ParameterPacketBase
	{
		public string TemplateName;

		public long[] MainEquips;

		public long[] SubEquips;

		public long[] AvatarEquips;

		public EquipTemplate2Parameter[] MainEquips2;

		public EquipTemplate2Parameter[] SubEquips2;

		public EquipTemplate2Parameter[] AvatarEquips2;

		public EquipTemplate()
		{
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			// Codes may arrive in any order. A repeated code overwrites the earlier value, and an
			// absent code leaves its field unchanged.
			int num = reader.ReadParameterCount();
			for (int i = 0; i < num; i++)
			{
				switch (reader.ReadParameterCode())
				{
				case 0:
					TemplateName = reader.ReadString();
					break;
				case 1:
					MainEquips = reader.ReadLongArray();
					break;
				case 2:
					SubEquips = reader.ReadLongArray();
					break;
				case 3:
					AvatarEquips = reader.ReadLongArray();
					break;
				case 4:
					MainEquips2 = reader.ReadParameterPacketArray<EquipTemplate2Parameter>();
					break;
				case 5:
					SubEquips2 = reader.ReadParameterPacketArray<EquipTemplate2Parameter>();
					break;
				case 6:
					AvatarEquips2 = reader.ReadParameterPacketArray<EquipTemplate2Parameter>();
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
			writer.WriteParameterCount(0);
		}

		private enum ParameterCode
		{
			TemplateName,
			MainEquips,
			SubEquips,
			AvatarEquips,
			MainEquips2,
			SubEquips2,
			AvatarEquips2
		}
	}
}
