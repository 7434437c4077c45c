namespace Briletro
{
	/// <summary>
	/// One message of a notice board: who wrote it, the text, and whether the player wrote it. A field that is not sent keeps its default.
	/// </summary>
	public class NoticeBoardTextParameter : ParameterPacketBase
	{
		public string Name;
		public string Text;
		public bool WrittenByMe;

		public NoticeBoardTextParameter() { }

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0: Name = reader.ReadString(); break;
					case 1: Text = reader.ReadString(); break;
					case 2: WrittenByMe = reader.ReadBool(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(3);
			writer.WriteParameterCode(0);
			writer.WriteString(Name ?? string.Empty);
			writer.WriteParameterCode(1);
			writer.WriteString(Text ?? string.Empty);
			writer.WriteParameterCode(2);
			writer.WriteBool(WrittenByMe);
		}
	}
}
