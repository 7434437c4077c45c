namespace Briletro
{
	/// <summary>
	/// Asks the server to offer (take) or cancel a quest; answered by a QuestOperationEvent with
	/// the same quest id (2) and operation (4) codes.
	/// </summary>
	public class QuestOperationReq : RequestPacketBase
	{
		public QuestOperation opCode;
		public int questId;

		public QuestOperationReq(QuestOperation opCode, int questId)
		{
			this.opCode = opCode;
			this.questId = questId;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.QuestOperation;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(2);
			writer.WriteParameterCode(2);
			writer.WritePackInt32(questId);
			writer.WriteParameterCode(4);
			writer.WriteByte((byte)opCode);
		}
	}
}
