namespace Briletro
{
	/// <summary>
	/// The partner's reactions to what the player does (FieldMain.partnerAction). Action hands a
	/// trigger and its values (for TargetEnemy: the enemy's level minus the leader's) to the
	/// partner; without a partner on the field nothing happens. The reaction taken last is kept
	/// until the next one replaces it.
	/// </summary>
	public class PartnerAction
	{
		private CharacterManager _characterManager;

		//! 最後に受けた反応 (無ければnull)
		private Reaction _reaction;

		private class Reaction
		{
			public PartnerActionTrigger trigger;
			public bool force;
			public int value1;
			public int value2;
			public int value3;
			public bool wait;
		}

		public PartnerAction(CharacterManager characterManager)
		{
			_characterManager = characterManager;
		}

		public void Action(PartnerActionTrigger trigger, bool force = false, int value1 = 0, int value2 = 0, int value3 = 0, bool wait = false)
		{
			if (_characterManager == null || _characterManager.GetPartner() == null)
			{
				return;
			}
			_reaction = new Reaction { trigger = trigger, force = force, value1 = value1, value2 = value2, value3 = value3, wait = wait };
		}
	}
}
