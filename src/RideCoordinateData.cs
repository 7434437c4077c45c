namespace Briletro
{
	/// <summary>
	/// 騎乗時の乗り手データ1件
	/// </summary>
	public class RideCoordinateData : IdData
	{
		public string rideMotionPath;
	}
}
