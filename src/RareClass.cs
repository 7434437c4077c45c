namespace Briletro
{
	/// <summary>
	/// Rarity of a character or a gacha reward, read as a byte (GachaRewardParam, FieldEntrantEvent's
	/// rareRank).
	/// </summary>
	public enum RareClass : byte
	{
		Normal,
	}
}
