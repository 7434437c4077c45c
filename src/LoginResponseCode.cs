namespace Briletro
{
	/// <summary>
	/// Result of a login (LoginEvent), read as a packed int; the files name no value.
	/// </summary>
	public enum LoginResponseCode
	{
	}
}
