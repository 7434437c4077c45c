namespace Briletro
{
	/// <summary>
	/// What caused a trade (TradeEvent, InventoryUpdateEvent); None is no trade.
	/// </summary>
	public enum TradeType : byte
	{
		None,
		ItemUse,
		DropChest,
		Treasure,
		Harvest,
		BoxGacha,
		CharacterRide,
		Treasurehunt,
		// menus: the skill menu's level-up (SkillMenuMain.On*ForSkillLevelUp)
		SkillLevelUp,
	}
}
