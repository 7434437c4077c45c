namespace Briletro
{
	/// <summary>
	/// 部屋グレードの選択肢1件
	/// </summary>
	public class HousingNpcuiChoiceData : IdData
	{
		public string itemName;
	}
}
