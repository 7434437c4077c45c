namespace Briletro
{
	/// <summary>
	/// 二本指の操作(つまみ, ひねり)の知らせ.
	/// </summary>
	public class LegacyUIManipulatorEvent
	{
	}
}
