namespace Briletro
{
	/// <summary>
	/// Platform the client runs on; sent in AuthReqParameter.
	/// </summary>
	public enum PlatformType : byte
	{
		Android,
	}
}
