namespace Briletro
{
	/// <summary>
	/// ボックスガチャのグループ1件
	/// </summary>
	public class BoxGachaGroupData : IdData
	{
		public BoxGachaData[] datas;
	}
}
