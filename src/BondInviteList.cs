/*
 * Queues bond invites in arrival order, each built from an ID and a name. GetTop reads the oldest
 * invite and Pop removes it, and both need a non-empty list.
 */
namespace Briletro {
	using System.Collections.Generic;

	public class BondInviteList {
		private List<BondInviteInfo> _list = new List<BondInviteInfo>();

		public BondInviteList(){
		}

		public void Add(int bondID, string bondName) {
			BondInviteInfo info = new BondInviteInfo ();
			info.bondID = bondID;
			info.bondName = bondName;

			_list.Add (info);
		}

		public void Pop() {
			_list.RemoveAt (0);
		}

		public int GetCount() {
			return _list.Count;
		}

		public BondInviteInfo GetTop() {
			return _list [0];
		}
	}
}
