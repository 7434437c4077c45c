namespace Briletro
{
	/// <summary>
	/// 騎乗時の乗り手データ1件
	/// </summary>
	public class RideCoordinateData : IdData
	{
		public string rideMotionPath;
	
		// models: the ride (CharacterRideController): the mount's full speed, its move blend tree,
		// and its seats (0 the main rider's, 1 the passenger's)
		public float moveSpeed = Character.RunSpeed;
		public int rideAnimBlendTreeId;
		public RideSeatData[] seats = new RideSeatData[] { new RideSeatData(), new RideSeatData() };
	}
}
