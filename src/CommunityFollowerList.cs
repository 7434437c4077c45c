/*
 * Holds at most one community follower. Add clears the list before adding, so the latest follower
 * replaces any earlier one, and GetTop and Pop need GetCount above zero.
 */
namespace Briletro {
	using System.Collections.Generic;

	public class CommunityFollowerList {
		private List<CommunityFollowerInfo> _list = new List<CommunityFollowerInfo>();

		public CommunityFollowerList(){
		}

		public void Add( int partnerId, string name ) {
			CommunityFollowerInfo info = new CommunityFollowerInfo();
			info.partnerId = partnerId;
			info.name = name;
		    _list.Clear();
			_list.Add(info);
		}

		public void Pop() {
			_list.RemoveAt(0);
		}

		public int GetCount() {
			return _list.Count;
		}

		public CommunityFollowerInfo GetTop() {
			return _list[0];
		}
	}
}
