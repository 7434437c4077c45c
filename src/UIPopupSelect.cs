namespace Briletro
{
	/// <summary>
	/// UIPopupWindow.getResultの値: いいえ・はいの窓は0がいいえ, 1がはい. OKだけの窓はOKが0.
	/// </summary>
	public static class UIPopupSelect
	{
		public const int No = 0;
		public const int Yes = 1;
		public const int OK = 0;
	}
}
