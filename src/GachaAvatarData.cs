namespace Briletro
{
	/// <summary>
	/// ガチャのアバター表示データ: one look shown by a gacha, with the item id worn in each slot.
	/// </summary>
	public class GachaAvatarData : IdData
	{
		public int gachaId;
		public int viewIndex;
		public string name;
		public string desc;
		public int right;
		public int left;
		public int head;
		public int top;
		public int bottom;
		public int ac1;
		public int ac2;
		public int iconId;
	}
}
