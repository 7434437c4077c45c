namespace Briletro
{
	/// <summary>
	/// Platform of the sign-in plugin's account ("android", "ios", "master"; anything else is None).
	/// </summary>
	public enum GarnorexAuthType
	{
		None,
		Android,
		iOS,
		Master,
	}
}
