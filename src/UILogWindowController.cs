namespace Briletro
{
	/// <summary>
	/// The field's chat log: the lines said, announced and reported by the system, kept oldest
	/// first in messageList for the log window to show. Past LOG_MAX lines the oldest drop out.
	/// </summary>
	public class UILogWindowController
	{
		//! What the chat input bar is showing.
		public enum ChangingChatStatus
		{
			ShowingKeyboard,
			Stamp,
			Emotion,
		}

		//! State of the chat area under the log.
		public enum CHATAREA_STATE
		{
			SHOWING_INPUTAREA,
		}

		//! Most lines the log keeps.
		public const int LOG_MAX = 100;

		public ChatMessageList messageList = new ChatMessageList();

		//! Adds a line at the end of the log; the oldest lines drop out past LOG_MAX.
		public void AddMessage(long msgId, string message, ChatType speakType, ChatCategory category, bool isStamp, int stampId, float talkTime)
		{
			messageList.records.Add(new LogWindowMessage(msgId, message, speakType, category, isStamp, stampId, talkTime));
			while (messageList.records.Count > LOG_MAX) {
				messageList.records.RemoveAt(0);
			}
		}

		//! Adds a system line of the given category.
		public void AddSystemLogMessage(ChatCategory category, string message)
		{
			AddMessage(0, message, ChatType.System, category, false, 0, 0.0f);
		}
	}
}
