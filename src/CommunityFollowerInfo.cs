namespace Briletro
{
	/// <summary>
	/// The follower held by CommunityFollowerList: the partner's id and name.
	/// </summary>
	public class CommunityFollowerInfo
	{
		public int partnerId;
		public string name;
	}
}
