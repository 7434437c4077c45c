/*
 * One ride's look: the paths of its model, textures, physics bones and motion, and the id of the
 * rider's coordinate data.
 */
namespace Briletro
{
	/// <summary>
	/// 騎乗の見た目1件
	/// </summary>
	public class AvatarRideData : IdData
	{
		public string modelPath;
		public string texturePath;
		public string utilityTexturePath;
		public string physicsBonePath;
		public string motionPath;
		/// <summary>
		/// The key that GetRideCoordinateData looks up in the given master.
		/// </summary>
		public int rideCoordinateId;

		/// <summary>
		/// 乗る側の座標データ
		/// </summary>
		public RideCoordinateData GetRideCoordinateData(MasterRideCoordinateData masterRideCoordinateData)
		{
			return masterRideCoordinateData.GetById(this.rideCoordinateId);
		}
	}
}
