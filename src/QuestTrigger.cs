/*
 * Reports entry to the quest manager with this volume's trigger id and the quest id from
 * SetQuestId, which is 0 until set.
 */
namespace Briletro
{
	public class QuestTrigger : TriggerVolume
	{
		int _questId;
		QuestManager _questManager;

		public QuestTrigger( QuestManager questManager) : base( MapTriggerType.Quest )
		{
			_questManager = questManager;
		}

		public void SetQuestId( int id )
		{
			_questId = id;
		}

		public override bool OnTriggerBegin(Character chara)
		{
			_questManager.TriggerInEvent( _questId, GetTriggerId() );
			return true;
		}
	}
}
