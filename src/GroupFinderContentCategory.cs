namespace Briletro
{
	//世界観として趣旨が合ってないが便宜的な対応のため以下を定義
	//final enum GroupFinderContentCategoryに移行するための暫定対応・・
	public enum GroupFinderContentCategory
	{
		/// <summary>
		/// Max follows GroupBattle and so equals 4, the number of categories.
		/// </summary>
		Dungeon = 0,
		BossBattle = 1,
		Event = 2,
		GroupBattle = 3,
		Max,
	} // enum GroupFinderContentCategory
} // namespace Briletro
