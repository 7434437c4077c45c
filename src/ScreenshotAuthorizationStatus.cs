namespace Briletro
{
	/// <summary>
	/// The photo library permission as the device reports it; 0 is "not asked yet".
	/// </summary>
	public enum ScreenshotAuthorizationStatus
	{
		NotDetermined = 0,
		Restricted,
		Denied,
		Authorized,
	}
}
