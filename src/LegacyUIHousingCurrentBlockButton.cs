namespace Briletro
{
	/// <summary>
	/// The editor's button that shows the piece chosen to place (none: null).
	/// </summary>
	public class LegacyUIHousingCurrentBlockButton
	{
		public HousingBlockListData blockData;

		public void SetBlockData(HousingBlockListData data)
		{
			blockData = data;
		}
	}
}
