namespace Briletro
{
	/// <summary>
	/// One line of the chat log. msgId is the server's id of the line; 0 marks a line added
	/// locally, not yet confirmed by the server. talkTime is when it was said.
	/// </summary>
	public class LogWindowMessage
	{
		public long msgId;
		public string message;
		public ChatType speakType;
		public ChatCategory category;
		public bool isStamp;
		public int stampId;
		public float talkTime;

		public LogWindowMessage(long msgId, string message, ChatType speakType, ChatCategory category, bool isStamp, int stampId, float talkTime)
		{
			this.msgId = msgId;
			this.message = message;
			this.speakType = speakType;
			this.category = category;
			this.isStamp = isStamp;
			this.stampId = stampId;
			this.talkTime = talkTime;
		}
	}
}
