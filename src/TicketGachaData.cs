namespace Briletro
{
	/// <summary>
	/// チケットガチャ: a gacha paid with tickets, with its icon and page url.
	/// </summary>
	public class TicketGachaData : IdData
	{
		public string name;
		public int num;
		public int gacha_icon_id;
		public string url;
	}
}
