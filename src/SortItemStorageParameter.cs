namespace Briletro
{
	/// <summary>
	/// Order of the storage list that the server applies to a page request (ItemStorageListPageReq),
	/// sent as one byte; numbered like ItemSortType (even ascending, odd descending).
	/// </summary>
	public enum SortItemStorageParameter : byte
	{
		DefaultAsc = 0,
		DefaultDesc = 1,
	}
}
