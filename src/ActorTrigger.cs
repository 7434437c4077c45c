namespace Briletro
{
	/// <summary>
	/// The trigger around an NPC (actor): when the player comes near, the actor's script runs its
	/// approach event.
	/// </summary>
	public class ActorTrigger : TriggerVolume
	{
		CharacterManager _characterManager;
		FieldMain _field;
		int _actorId;

		public ActorTrigger(CharacterManager characterManager, FieldMain field) : base(MapTriggerType.Actor)
		{
			_characterManager = characterManager;
			_field = field;
		}

		public void SetActorId(int actorId)
		{
			_actorId = actorId;
		}

		public override bool OnTriggerBegin(Character chara)
		{
			Character actor = _characterManager.GetUserById(_actorId);
			if (Character.IsNullOrDestroy(actor))
			{
				return false;
			}
			_field.sceneList.actorScriptPlayer.ApproachEvent(actor.NetworkId, actor.scriptId);
			return true;
		}
	}
}
