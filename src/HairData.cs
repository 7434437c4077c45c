/*
 * One hairstyle entry: its id, lock flag and bit number.
 */
namespace Briletro
{
	/// <summary>
	/// 髪型の1件
	/// </summary>
	public class HairData : IdData
	{
		public int hairId;
		public bool lockFlag;
		public int bitNum;
	}
}
