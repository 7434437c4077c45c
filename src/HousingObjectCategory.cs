namespace Briletro
{
	/// <summary>
	/// ハウジング配置物のカテゴリ (the tab of the block list it is shown in)
	/// </summary>
	public enum HousingObjectCategory : byte
	{
		Block,
	}
}
