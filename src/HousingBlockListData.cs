namespace Briletro
{
	/// <summary>
	/// One entry of the editor's block list: the held item it stands for.
	/// </summary>
	public class HousingBlockListData
	{
		public HousingBlockItemData blockItemData;
	}
}
