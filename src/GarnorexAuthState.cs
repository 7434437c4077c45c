namespace Briletro
{
	/// <summary>
	/// Kind of account the sign-in plugin reports ("Mobile", "GarnorexAccount", "Facebook"; anything else is None).
	/// </summary>
	public enum GarnorexAuthState
	{
		None,
		Mobile,
		GarnorexAccount,
		Facebook,
	}
}
