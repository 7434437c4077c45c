/*
 * An ability effect row: its condition, its value and its flag bits.
 */
namespace Briletro
{
	/// <summary>
	/// アビリティ効果の1行
	/// </summary>
	public class AbilityEffectData : IdData
	{
		public AbilityEffectCondition condition;
		public int value;
		public AbilityEffectFlag flags;

		/// <summary>
		/// サブ装備中でも発動するか
		/// </summary>
		public bool IsSubEquipEnabled()
		{
			// Other bits set alongside SubEquipEnabled do not change the result.
			return (this.flags & AbilityEffectFlag.SubEquipEnabled) != 0;
		}
	}
}
