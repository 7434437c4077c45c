namespace Briletro
{
	/// <summary>
	/// マップマスタの1件
	/// </summary>
	public class MapData : IdData
	{
		//! マップ名のメッセージID
		public int nameId;
		public int floor;
	}
}
