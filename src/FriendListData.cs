/*
 * Keeps the player's friend, follow and follower entries, each wrapped with an unread message
 * count. FromPacket replaces the whole list from a collection event. FromPacketForGetFollowerList
 * instead merges an event into the list by FriendId and records that a follower list arrived.
 * Entries are found by linear search on FriendId or PartnerId, and the count helpers filter
 * entries by FriendState.
 */
using System.Collections.Generic;

namespace Briletro
{
	public class FriendListData
	{
		public int friendUpperLimit = 0;
		public List<FriendListDataElement> friendList = new List<FriendListDataElement>();
		/// <summary>
		/// Set only by the follower-list merge and reset by a full FromPacket replacement.
		/// </summary>
		private bool recvFollowerList = false;

		public FriendListData()
		{
		}
		/// <summary>
		/// イベントから情報を取得
		/// </summary>
		/// <param name="packet"></param>
		public void FromPacket(FriendCollectionEvent packet)
		{
			UpdateFriendList(packet.Friends);
			friendUpperLimit = packet.FriendUpperLimit;
			recvFollowerList = false;
		}

		public void FromPacketForGetFollowerList(FriendCollectionEvent packet)
		{
			recvFollowerList = true;

			for (int i = 0; i < packet.Friends.Length; ++i)
			{
				FriendParameter newParam = packet.Friends[i];
				// Existing FriendIds get their parameters replaced and new ones are appended.
				// Entries absent from the packet stay in place.
				if (IsContains(newParam))
				{
					// 含んでいたら更新する
					UpdateFriendData(newParam);
				}
				else
				{
					// 含んでいなければ追加する
					AddFriendData(packet.Friends[i]);
				}
			}
		}

		public void UpdateFriendList(FriendParameter[] _friendList)
		{
			// Clearing discards any unread counts adjusted locally; new elements take their counts
			// from the parameters.
			friendList.Clear();
			for (int i = 0; i < _friendList.Length; ++i)
			{
				AddFriendData(_friendList[i]);
			}
		}

		public void UpdateFriendData(FriendParameter _param)
		{
			FriendListDataElement target = GetFriendData(_param.BaseParam.FriendId);
			if (target != null)
			{
				// Only Param is replaced; UnReadNum keeps its current value instead of the new
				// parameter's UnreadNumber.
				target.Param = _param;
			}
		}

		public void UpdateUnreadMsgNum(int _friendID, int _unreadNum)
		{
			FriendListDataElement target = GetFriendData(_friendID);
			if (target != null)
			{
				target.UnReadNum = _unreadNum;
			}
		}

		/// <summary>
		/// 未読メッセージの合計数を返す
		/// </summary>
		/// <returns></returns>
		public int GetTotalUnreadMsgNum()
		{
			int unreadTotal = 0;
			for (int i = 0, len = friendList.Count; i < len; i++)
			{
				// For example, three friends with 2, 0 and 5 unread messages give 7.
				unreadTotal += friendList[i].UnReadNum;
			}
			return unreadTotal;
		}


		/// <summary>
		/// 登録してあるフレンドの数を返します。
		/// </summary>
		/// <returns></returns>
		public int GetCount()
		{
			return friendList.Count;
		}

		public int GetCountFriend()
		{
			// フレンドのみ数える
			FriendState[] compareState = new FriendState[]{ FriendState.Friend };
			return GetCountByFriendState(compareState);
		}

		public int GetCountFollow()
		{
			// フォロー中のみ数える
			FriendState[] compareState = new FriendState[]{ FriendState.Follow };
			return GetCountByFriendState(compareState);
		}
		public int GetCountFollower()
		{
			// フォロワーのみ数える
			FriendState[] compareState = new FriendState[]{ FriendState.Follower };
			return GetCountByFriendState(compareState);
		}

		/// <summary>
		/// friendStateで指定された条件に合致するフレンドの数を返します。
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public int GetCountByFriendState(FriendState[] state)
		{
			// A null or empty state array yields 0 instead of counting every entry.
			if (state == null)
			{
				return 0;
			}
			if (state.Length == 0)
			{
				return 0;
			}
		
			int count = 0;
			for (int i = 0; i < friendList.Count; ++i)
			{
				FriendBaseParameter baseData = friendList[i].Param.BaseParam;
				for (int stateIndex = 0; stateIndex < state.Length; ++stateIndex)
				{
					if (baseData.State == state[stateIndex])
					{
						count++;
						// The break counts each friend once, even if the same state appears twice
						// in the array.
						break;
					}
				}
			}

			return count;
		}

		public void AddFriendData(FriendParameter _param)
		{
			friendList.Add(new FriendListDataElement(_param));
		}

		public bool IsContains(FriendParameter _param)
		{
			FriendListDataElement target = GetFriendData(_param.BaseParam.FriendId);
			if (target == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 指定されたFriendParameterを所持していればフレンドリストから削除します。
		/// </summary>
		/// <param name="_param"></param>
		public void RemoveFriend(FriendParameter _param)
		{
			for (int i = 0, len = friendList.Count; i < len; ++i)
			{
				FriendListDataElement param = friendList[i];
				if (param.Param.BaseParam.FriendId == _param.BaseParam.FriendId)
				{
					// Only the first entry with that FriendId is removed. The break also keeps the
					// cached length from running past the shortened list.
					friendList.RemoveAt(i);
					break;
				}
			}
		}

		/// <summary>
		/// 指定されたFriendIdからリストの要素オブジェクトを取得します。
		/// </summary>
		/// <param name="friendId"></param>
		/// <returns></returns>
		public FriendListDataElement GetFriendData(int friendId)
		{
			for (int i = 0, len = friendList.Count; i < len; i++)
			{
				FriendListDataElement param = friendList[i];
				if (param.Param.BaseParam.FriendId == friendId)
				{
					return param;
				}
			}
			return null;
		}

		public FriendListDataElement GetFriendDataByCharacterID(int characterID)
		{
			for (int i = 0; i < friendList.Count; ++i)
			{
				FriendListDataElement param = friendList[i];
				// Matches on PartnerId instead of FriendId and returns the first such entry.
				if (param.Param.BaseParam.PartnerId == characterID)
				{
					return param;
				}
			}
			return null;
		}
		
		public bool IsRecvFollowerList()
		{
			return recvFollowerList;
		}

		public bool IsFriend(int characterId)
		{
			for(int i = 0; i < friendList.Count; ++i)
			{
				FriendListDataElement friendData = friendList[i];
				// Any entry with a matching PartnerId counts whatever its FriendState, so follows
				// and followers also return true.
				if(friendData.Param.BaseParam.PartnerId != characterId)
				{
					continue;
				}
				return true;
			}
			return false;
		}
	}
}
