namespace Briletro
{
	/// <summary>
	/// 掲示板の1件
	/// </summary>
	public class NoticeBoardData : IdData
	{
		public string Title;
		public int LogMax;
		public bool IsWrite;
		public NameDispSetting NameDisp;

		/// <summary>
		/// 投稿者名の表示設定
		/// </summary>
		public enum NameDispSetting
		{
			Select,
			ForceDisp,
		}
	}
}
