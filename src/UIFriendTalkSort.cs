namespace Briletro
{
	/// <summary>
	/// Orders of the friend talk log.
	/// </summary>
	public static class UIFriendTalkSort
	{
		//! Older (smaller) talk ids first.
		public static int CompareByTalkIdAsc(UIFriendTalkData a, UIFriendTalkData b)
		{
			return a.TalkID.CompareTo(b.TalkID);
		}
	}
}
