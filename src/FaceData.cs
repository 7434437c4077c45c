/*
 * A face record holding faceId, lockFlag and bitNum as plain public fields.
 */
namespace Briletro
{
	/// <summary>
	/// 顔の1件
	/// </summary>
	public class FaceData : IdData
	{
		public int faceId;
		public bool lockFlag;
		public int bitNum;
	}
}
