/*
 * Plain data record of one ride character, with its id inherited from IdData; it holds no logic.
 */
namespace Briletro
{
	/// <summary>
	/// 騎乗キャラクターの1件
	/// </summary>
	public class RideCharacterData : IdData
	{
		public string name;
		public int itemId;
		public int itemCount;
		public int levelupTableId;
		public int maxLimitBreak;
		public int rarity;
		public int openLookId;
	}
}
