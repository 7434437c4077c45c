namespace Briletro
{
	/// <summary>
	/// A chat line: its kind (ParameterCode.Type), the text (ParameterCode.Message) and the one
	/// spoken to (ParameterCode.ObjectId, 0: everyone near).
	/// </summary>
	public class ChatReq : RequestPacketBase
	{
		public ChatType chatType;
		public string message;
		public int targetId;

		public ChatReq(ChatType chatType, string message, int targetId)
		{
			this.chatType = chatType;
			this.message = message;
			this.targetId = targetId;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.Chat;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(3);
			writer.WriteParameterCode(ParameterCode.Type);
			writer.WritePackInt32((int)chatType);
			writer.WriteParameterCode(ParameterCode.Message);
			writer.WriteString(message);
			writer.WriteParameterCode(ParameterCode.ObjectId);
			writer.WritePackInt32(targetId);
		}
	}
}
