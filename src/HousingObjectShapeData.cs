namespace Briletro
{
	/// <summary>
	/// ハウジング配置物の形 (占めるマスの最大座標)
	/// </summary>
	public class HousingObjectShapeData
	{
		public int maxPosX;
		public int maxPosY;
		public int maxPosZ;
	}
}
