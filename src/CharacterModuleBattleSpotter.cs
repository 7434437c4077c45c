/*
 * Chooses a battle target by returning the look-at target from the character's battle context.
 */
namespace Briletro
{
	public class CharacterModuleBattleSpotter
	{
		private readonly Character refC;
		public CharacterModuleBattleSpotter(Character c)
		{
			this.refC = c;
		}

		//ターゲットを決定する
		public Character ChoiceTarget(int targetMask, float dist)
		{
			return this.refC.battleContext.GetLookAtTarget();
		}
	}
}
