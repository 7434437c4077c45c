namespace Briletro
{
	/// <summary>
<<<<<<< HEAD
	/// アイテム・スキルの効果種別 (ItemEffectInfo.type): what an item does when used. Only the
	/// partner build-up effects are named yet.
	/// </summary>
	public enum CommandEffectType
	{
		None = 0,
=======
	/// What an item's effect does (ItemEffectInfo.type); value1 and value2 are its amounts.
	/// </summary>
	public enum CommandEffectType
	{
		None,
>>>>>>> world
		AddPartnerMaxHp,
		AddPartnerPhysicalAttack,
		AddPartnerMagicAttack,
		AddPartnerPhysicalDefense,
		AddPartnerMagicDefense,
	}
}
