namespace Briletro
{
	/// <summary>
	/// クエストマスタの1件
	/// </summary>
	public class QuestData : IdData
	{
		public string questTitleName;
	}
}
