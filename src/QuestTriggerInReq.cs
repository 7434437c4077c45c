namespace Briletro
{
	/// <summary>
	/// Tells the server the player stepped into a quest's trigger: the quest id (2) and the
	/// trigger id (3).
	/// </summary>
	public class QuestTriggerInReq : RequestPacketBase
	{
		public int questId;
		public int triggerId;

		public QuestTriggerInReq(int questId, int triggerId)
		{
			this.questId = questId;
			this.triggerId = triggerId;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.QuestTriggerIn;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(2);
			writer.WriteParameterCode(2);
			writer.WritePackInt32(questId);
			writer.WriteParameterCode(3);
			writer.WritePackInt32(triggerId);
		}
	}
}
