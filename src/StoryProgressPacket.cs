namespace Briletro
{
	/// <summary>
	/// Progress of the story (StoryProgressEvent): the global flags it has set (code 0, their
	/// numbers, GlobalFlag), which SaveData keeps. Read steps over the other parameters and keeps
	/// the reader aligned; Write sends an empty record.
	/// </summary>
	public class StoryProgressPacket : ParameterPacketBase
	{
		//! chest: the numbers of the global flags set (GlobalFlag), or null.
		public int[] globalFlags;

		public StoryProgressPacket() { }

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				if (reader.ReadParameterCode() == 0)
				{
					globalFlags = reader.ReadIntArray();
					continue;
				}
				reader.SkipParameter();
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(0);
		}
	}
}
