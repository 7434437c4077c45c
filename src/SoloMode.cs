namespace Briletro
{
	/// <summary>
	/// 通信モード (SoloModeEvent): playing with others on the channel, or alone.
	/// </summary>
	public enum SoloMode : byte
	{
		Multi = 0,
		Solo = 1,
	}
}
