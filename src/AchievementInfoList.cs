/*
 * Keeps a set of achievement IDs in a list. Add skips an ID that is already present, Remove drops
 * the matching entry, and GetCount reports how many distinct IDs are held.
 */
namespace Briletro {
    using System.Collections.Generic;

    public class AchievementInfoList {
		private List<int> _list = new List<int>();

		public AchievementInfoList() {
		}

        public void Add(int achievementId) {
            // Add scans the whole list before appending, so each call costs time in proportion to
            // the count.
            for (int i = 0, count = _list.Count; i < count; ++i) {
                int id = _list[i];
                if (id == achievementId) {
                    return;
                }
            }

            _list.Add(achievementId);
        }

        public void Remove(int achievementId) {
			for (int i = 0, count = _list.Count; i < count; ++i) {
				int id = _list[i];
				if (id == achievementId) {
					_list.RemoveAt(i);
					break;
				}
			}
        }

		public int GetCount() {
			return _list.Count;
		}
    }
}
