namespace Briletro
{
	/// <summary>
	/// 素材アイコンの種類 of an item; None (also named DUMMY) for items drawn with their own icon.
	/// </summary>
	public enum MaterialCategory
	{
		None = 0,
		DUMMY = None,
	}
}
