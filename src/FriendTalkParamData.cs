/*
 * Queues text entries per friend id. AddData appends an entry, PopData takes the oldest one, and
 * GetLastParam peeks at the newest without removing it.
 */
using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// フレンドタブ下部に表示されるテキストを格納するクラス
	/// </summary>
	public class FriendTalkParamData
	{
		//辞書オブジェクト（フレンドIdをキーに、FriendTalkParamのリストを保持）
		Dictionary<int, List<FriendTalkParam>> friendTalkParamDic = new Dictionary<int, List<FriendTalkParam>>();

		public FriendTalkParamData()
		{
		}

		/// <summary>
		/// Exposes the live dictionary, so changes made by callers affect the stored queues
		/// directly.
		/// </summary>
		public Dictionary<int, List<FriendTalkParam>>  FriendTalkParamDic
		{
			get
			{
				return friendTalkParamDic;
			}
		}
		/// <summary>
		/// 引数のフレンドIDでFriendTalkParamを保持しているか参照します。
		/// </summary>
		/// <param name="_friendID"></param>
		public bool IsContains(int _friendID)
		{
			// A friend whose queue was emptied by PopData still counts as contained, because lists
			// are never removed from the dictionary.
			return friendTalkParamDic.ContainsKey(_friendID);
		}

		/// <summary>
		/// 引数で受け取った友達に対するFriendTalkParamのリストにデータを追加します。
		/// </summary>
		/// <param name="_friendID"></param>
		/// <param name="_param"></param>
		public void AddData(int _friendID, FriendTalkParam _param)
		{
			List<FriendTalkParam> param;
			if (!friendTalkParamDic.TryGetValue(_friendID, out param))
			{
				// A friend's first entry creates that friend's list lazily.
				param = new List<FriendTalkParam>();
				friendTalkParamDic.Add(_friendID, param);
			}
			param.Add(_param);
		}

		/// <summary>
		/// 引数で受け取った友達に対するFriendTalkParamのリストから先頭のデータを取得し、削除します。
		/// FriendTalkParamデータが無ければnullを返します。
		/// </summary>
		/// <param name="_friendID"></param>
		/// <returns></returns>
		public FriendTalkParam PopData(int _friendID)
		{
			List<FriendTalkParam> param;
			if (friendTalkParamDic.TryGetValue(_friendID, out param))
			{
				if (param.Count == 0)
				{
					return null;
				}
				FriendTalkParam retVal = param[0];
				// RemoveAt(0) shifts the remaining entries forward, so the next pop returns the
				// next-oldest entry.
				param.RemoveAt(0);
				return retVal;
			}
			return null;
		}

		/// <summary>
		/// 引数で受け取った友達に対するFriendTalkParamのリストから、最後のデータを返します。
		/// </summary>
		/// <param name="_friendID"></param>
		/// <returns></returns>
		public FriendTalkParam GetLastParam(int _friendID)
		{
			List<FriendTalkParam> param;
			if (friendTalkParamDic.TryGetValue(_friendID, out param))
			{
				// Both an unknown friend and an emptied queue give null.
				if (param.Count == 0)
				{
					return null;
				}
				return param[param.Count - 1];
			}
			return null;
		}
	}
}
