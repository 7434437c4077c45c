/*
 * Plain record of one look unlock, keyed by its IdData id; it holds no logic.
 */
namespace Briletro
{
	/// <summary>
	/// 見た目解放の1件
	/// </summary>
	public class RideOpenLookData : IdData
	{
		public int rideMasterId;
		public int avatarLookId;
		public int itemId;
		public int itemCount;
		//! 見た目の名前
		public string name;
	}
}
