namespace Briletro
{
	/// <summary>
	/// 一言の変更: answered by MyMoodEvent (the text kept) or FriendRefusalEvent.
	/// </summary>
	public class MoodChangeReq : RequestPacketBase
	{
		public string message;

		public MoodChangeReq(string message)
		{
			this.message = message;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.MoodChange;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(1);
			writer.WriteParameterCode(ParameterCode.UserLocalMood);
			writer.WriteString(message);
		}
	}
}
