namespace Briletro
{
	/// <summary>
	/// 押されたガチャ: which gacha, single or continuous, and which of its sets.
	/// </summary>
	public class GachaClickedResult
	{
		public GachaData GachaData;
		public bool Continuous;
		public int GachaSetIndex;

		public GachaClickedResult(GachaData gachaData, bool continuous, int gachaSetIndex)
		{
			GachaData = gachaData;
			Continuous = continuous;
			GachaSetIndex = gachaSetIndex;
		}
	}
}
