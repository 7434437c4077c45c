/*
 * Hands the stored action event data and the field to any character entering the volume;
 * SetActionEventData must run before entry, or the character receives null.
 */
namespace Briletro
{
	/// <summary>
	/// キャラクターアクションevent用マップギミック
	/// </summary>
	public class CharacterActionEventTrigger : TriggerVolume
	{
		MapActionEventData _actionEventData;
		FieldMain _field;

		public CharacterActionEventTrigger( FieldMain field ) : base( MapTriggerType.CharacterActionEvent )
		{
			_field = field;
		}

		public void SetActionEventData( MapActionEventData data)
		{
			_actionEventData = data;
		}

		public override bool OnTriggerBegin(Character chara)
		{
			chara.SetCharacterActionEvent(_actionEventData, _field);
			return true;
		}
	}
}
