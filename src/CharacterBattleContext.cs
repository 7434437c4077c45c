namespace Briletro
{
	/// <summary>
	/// A character's battle state: the character it looks at (its target), or null.
	/// </summary>
	public class CharacterBattleContext
	{
		//! 注視しているキャラクター
		public Character lookAtTarget;

		public Character GetLookAtTarget()
		{
			return Character.IsNullOrDestroy(lookAtTarget) ? null : lookAtTarget;
		}
	}
}
