namespace Briletro
{
	/// <summary>
	/// How one element fares against another (ElementalUtil.GetWeak).
	/// </summary>
	public enum ElementalWeakType
	{
		Normal = 0,		// 通常属性
		Weak,			// 有利属性: the other side is weak to this one
		ReverseWeak,	// 不利属性: this side is weak to the other
	}
}
