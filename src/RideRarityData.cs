namespace Briletro
{
	/// <summary>
	/// 騎乗レアリティの1件
	/// </summary>
	public class RideRarityData : IdData
	{
		public int maxLevel;
	}
}
