namespace Briletro
{
	/// <summary>
	/// プレゼントボックスの並び順: by present id or by the order received (box id), each either way.
	/// </summary>
	public enum PresentBoxSortType
	{
		IdAsc,
		IdDesc,
		ObtainedTimeAsc,
		ObtainedTimeDesc,
	}
}
