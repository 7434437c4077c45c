namespace Briletro
{
	/// <summary>
	/// How StereoCamera presents the two eyes: not at all, as red/cyan anaglyph, line-interlaced or
	/// as a checkerboard; each but None has its post effect on the stereo camera.
	/// </summary>
	public enum Stereo3DType
	{
		None,
		Anaglyph,
		Interlaced,
		Checkerboard,
	}
}
