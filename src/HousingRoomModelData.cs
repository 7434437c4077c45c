/*
 * A room-part model master entry: which part it is, and its model name.
 */
namespace Briletro
{
	/// <summary>
	/// 部屋パーツのモデル1件
	/// </summary>
	public class HousingRoomModelData : IdData
	{
		public HousingRoomPartsType partsType;
		public string modelName;
	}
}
