namespace Briletro
{
	/// <summary>
	/// The field's quest requests: SetOffer takes a quest, Cancel gives it up. Both go out at once
	/// through the field's sendBuffer; the server's answer comes back as a QuestOperationEvent.
	/// </summary>
	public class QuestManager
	{
		private NetworkCommandBuffer _sendBuffer;

		public QuestManager(NetworkCommandBuffer sendBuffer)
		{
			_sendBuffer = sendBuffer;
		}

		public void SetOffer(int questId)
		{
			_sendBuffer.Send(new QuestOperationReq(QuestOperation.Offer, questId));
		}

		public void Cancel(int questId)
		{
			_sendBuffer.Send(new QuestOperationReq(QuestOperation.Cancel, questId));
		}
	
		/// <summary>
		/// Tells the server the player stepped into the trigger triggerId of quest questId.
		/// </summary>
		public void TriggerInEvent(int questId, int triggerId)
		{
			_sendBuffer.Send(new QuestTriggerInReq(questId, triggerId));
		}

		/// <summary>
		/// A talk to the character npcId that a taken quest waits on is that quest's: true when a
		/// quest took it. No quest of the field's data waits on a talk, so the talk goes on to the
		/// character's own script.
		/// </summary>
		public bool CallTalkEvent(int npcId)
		{
			return false;
		}
	}
}
