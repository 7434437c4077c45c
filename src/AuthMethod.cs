namespace Briletro
{
	/// <summary>
	/// How the player signed in; sent in AuthReqParameter.
	/// </summary>
	public enum AuthMethod : byte
	{
		GarnorexAuthAndroid,
	}
}
