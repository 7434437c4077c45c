/*
 * A housing piece's master entry: its list category and the shape of cells it fills.
 */
namespace Briletro
{
	/// <summary>
	/// ハウジング配置物の1件
	/// </summary>
	public class HousingObjectData : IdData
	{
		public HousingObjectCategory category;
		public HousingObjectShapeData shapeData;
	}
}
