/*
 * A group finder content: its name, the players it needs and the entry item it requires.
 */
namespace Briletro
{
	/// <summary>
	/// コンテンツの1件
	/// </summary>
	public class GroupFinderData : IdData
	{
		public string contentName;
		public int minPlayerNum;
		public int needItemId;
		public int needItemCount;
	}
}
