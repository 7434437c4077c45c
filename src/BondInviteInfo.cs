namespace Briletro
{
	/// <summary>
	/// One bond invite held by BondInviteList: the bond's id and name.
	/// </summary>
	public class BondInviteInfo
	{
		public int bondID;
		public string bondName;
	}
}
