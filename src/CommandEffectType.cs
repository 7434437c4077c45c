namespace Briletro
{
	/// <summary>
	/// アイテム・スキルの効果種別 (ItemEffectInfo.type): what an item does when used. Only the
	/// partner build-up effects are named yet.
	/// </summary>
	public enum CommandEffectType
	{
		None = 0,
		AddPartnerMaxHp,
		AddPartnerPhysicalAttack,
		AddPartnerMagicAttack,
		AddPartnerPhysicalDefense,
		AddPartnerMagicDefense,
	}
}
