namespace Briletro
{
	/// <summary>
	/// Where the sign-in account came from; sent in AuthReqParameter.
	/// </summary>
	public enum GarnorexAuthOrigin : byte
	{
		None,
		Android,
		iOS,
	}
}
