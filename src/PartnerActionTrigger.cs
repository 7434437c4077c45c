namespace Briletro
{
	/// <summary>
	/// What the player did that the partner reacts to (PartnerAction.Action): targeting an enemy
	/// (the target menu), getting the items of a chest, a harvest or a treasure (TradeMenuMain).
	/// </summary>
	public enum PartnerActionTrigger
	{
		TargetEnemy,
		GetItemSuccessChest,
		GetItemHarvest,
		GetItemTreasure,
	}
}
