namespace Briletro
{
	/// <summary>
	/// How the screenshot mode was started: Default from the system menu, CameraMan by a camera man
	/// on the field.
	/// </summary>
	public enum ScreenshotType
	{
		Default,
		CameraMan,
	}
}
