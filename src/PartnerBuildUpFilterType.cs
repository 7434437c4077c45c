namespace Briletro
{
	/// <summary>
	/// パートナー育成アイテムの絞り込み種別. The tags LegacyUISortFilterPartnerBuildUp gives its
	/// filter entries (1 to 5); 0 shows every item.
	/// </summary>
	public enum PartnerBuildUpFilterType
	{
		All = 0,
		Life = 1,
		Power = 2,
		MagicPower = 3,
		Vitality = 4,
		MagicVitality = 5,
	}
}
