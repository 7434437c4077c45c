namespace Briletro
{
	/// <summary> ガチャの実行結果 </summary>
	public enum GachaResult
	{
		/// <summary> 成功 </summary>
		Success = 0,
		/// <summary> 購入に必要なジェム数を満たしていない </summary>
		NotEnoughGem = 1,
		/// <summary> idの指定が間違っている(ガチャが存在しない) </summary>
		InvalidId = 2,
		/// <summary> 不明なエラー </summary>
		FailureUnknown = 3,
		/// <summary> ガチャチケット数が足りない </summary>
		NotEnoughTicket = 4,
		/// <summary> 期間外 </summary>
		OutOfPeriod = 5,
		/// <summary> 商品が終わっている </summary>
		GetEndItem = 6,
		/// <summary> 箱またとプレゼントボックスがいっぱい </summary>
		BagIsFull = 1001,
		/// <summary> 取得上限に達している </summary>
		AcquisitionUpperLimit = 1002,
		/// <summary> 取得できない(条件確認) </summary>
		ImpossibleToAquire = 1003,
		/// <summary> 商品が売り切れ </summary>
		Busy = 1004,
		/// <summary> 
		/// 説明：	ウェブショップでのガチャの場合に超えたらここに入る
		///			チケットを使おうとした場合に超えたらはいる
		/// </summary>
		ExceededRevolving = 1005,
		/// <summary> ログアウト又はフィールドを離れた </summary>
		FieldLeaving = 1006,
		/// <summary> 無料ガチャの制限エラー </summary>
		FreeRestriction = 1007,
		/// <summary> 無効な割引IDを指定されたエラー </summary>
		InvalidDiscountId = 1008,
		/// <summary> レスポンスがない </summary>
		NoResponse = 1009,
		/// <summary> 無料を使おとしてエラーが起きた。 </summary>
		NotEnoughFree  = 1010,
	} // enum GachaResult
} // namespace Briletro
