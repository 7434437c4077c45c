namespace Briletro
{
	/// <summary>
	/// What a field trigger does when a character steps into it; the trigger manager looks
	/// triggers up by id and this type.
	/// </summary>
	public enum MapTriggerType
	{
		Map,
		Quest,
		Actor,
		ActionPoint,
		CharacterActionEvent,
		Ambient,
		Matching,
		GroupBattleWarp,
		HousingWarp,
		Activation,
	}
}
