namespace Briletro
{
	/// <summary>
	/// 文字の部品で使う型.
	/// </summary>
	public class LegacyUIText
	{
		//! 文字の中のNPC・PCの名前の所を埋めた文字を返す.
		public delegate string NpcPcNameCallback(string text);
	}
}
