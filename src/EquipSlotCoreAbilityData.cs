namespace Briletro
{
	/// <summary>
	/// コアの強化値ごとのアビリティ: id is the core item id.
	/// </summary>
	public class EquipSlotCoreAbilityData : IdData
	{
		public int buildup;
		public int abilityId;
	}
}
