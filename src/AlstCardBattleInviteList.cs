/*
 * Queues card battle invites in arrival order. Add builds an info from a character ID and rule and
 * appends it, GetTop reads the oldest invite, and Pop removes it.
 */
namespace Briletro {
	using System.Collections.Generic;

	public class AlstCardBattleInviteList {
		private List<AlstCardBattleInviteInfo> _list = new List<AlstCardBattleInviteInfo>();

		public AlstCardBattleInviteList(){
		}

		public void Add(int characterID, AlstCardBattleRule gameRule) {
			AlstCardBattleInviteInfo info = new AlstCardBattleInviteInfo ();
			info.characterID = characterID;
			info.gameRule = gameRule;

			_list.Add (info);
		}

		/// <summary>
		/// Pop and GetTop both index slot 0, so they need GetCount above zero.
		/// </summary>
		public void Pop() {
			_list.RemoveAt (0);
		}

		public int GetCount() {
			return _list.Count;
		}

		public AlstCardBattleInviteInfo GetTop() {
			return _list [0];
		}
	}
}
