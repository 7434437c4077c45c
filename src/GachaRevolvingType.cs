namespace Briletro
{
	/// <summary>
	/// ガチャボックスの種類
	/// </summary>
	public enum GachaRevolvingType
	{
		/// <summary> ジェムで購入 </summary>
		gacha_purchase = 0,
		/// <summary> 無料ガチャ </summary>
		gacha_daily_free = 1,
		/// <summary> ガチャチケットを使う </summary>
		gacha_ticket_use = 2,
	} // enum GachaRevolvingType
} // namespace Briletro
