/*
 * One entry extending IdData with two file names and a lock flag.
 */
namespace Briletro
{
	/// <summary>
	/// スタンプの1件
	/// </summary>
	public class StampData : IdData
	{
		public string fileName;
		public string iconFileName;
		public bool lockFlag;
	}
}
