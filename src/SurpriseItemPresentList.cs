using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// サプライズアイテムの届いた順の待ち行列: the presents announced by SurpriseItemPresentInfoEvent,
	/// oldest first, until the player takes them (SurpriseItemPresentMenuMain).
	/// </summary>
	public class SurpriseItemPresentList
	{
		private List<SurpriseItemPresentInfoEvent> _list = new List<SurpriseItemPresentInfoEvent>();

		public void Add(SurpriseItemPresentInfoEvent info)
		{
			_list.Add(info);
		}

		//! 一番古い物 (null when none is waiting).
		public SurpriseItemPresentInfoEvent GetTop()
		{
			return _list.Count > 0 ? _list[0] : null;
		}

		public void Remove(SurpriseItemPresentInfoEvent info)
		{
			_list.Remove(info);
		}

		public int Count
		{
			get { return _list.Count; }
		}
	}
}
