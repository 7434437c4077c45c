namespace Briletro
{
	/// <summary>
	/// What an item's effect does (ItemEffectInfo.type); value1 and value2 are its amounts.
	/// </summary>
	public enum CommandEffectType
	{
		None,
		AddPartnerMaxHp,
		AddPartnerPhysicalAttack,
		AddPartnerMagicAttack,
		AddPartnerPhysicalDefense,
		AddPartnerMagicDefense,
	}
}
