/*
 * Pairs a friend's parameters with a locally adjustable unread count, seeded from the parameter on
 * construction.
 */
namespace Briletro
{
	/// <summary>
	/// フレンドリストの各フレンド情報を保持するクラスです。
	/// </summary>
	public class FriendListDataElement
	{
		//フレンドパラメータ
		public FriendParameter Param;
		//未読メッセージ数
		public int UnReadNum = 0;

		public FriendListDataElement(FriendParameter _param)
		{
			this.Param = _param;
			this.UnReadNum = _param.UnreadNumber;
		}
	}
}
