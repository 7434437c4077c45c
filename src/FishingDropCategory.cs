namespace Briletro
{
	/// <summary>振る際に画像と名前の一覧表示を制御します</summary>
	public enum FishingDropCategory
	{
		/// <summary>何も表示しない</summary>
		None,

		/// <summary>次の抽選候補を表示する</summary>
		NextLottery,

		/// <summary>魚のメッセージを表示する</summary>
		Miss,

		/// <summary>アイテムの情報を表示する</summary>
		Item,

		/// <summary>モンスターの情報を表示する</summary>
		Enemy,
	} // enum FishingDropCategory
} // namespace Briletro
