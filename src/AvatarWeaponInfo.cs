using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The weapon an avatar holds: its item id (0 for none) and its dyed sub colours.
	/// </summary>
	public class AvatarWeaponInfo
	{
		public int id;

		public Color[] subColors;

		/// <summary>
		/// No weapon and no dyeing.
		/// </summary>
		public void Clear()
		{
			id = 0;
			subColors = null;
		}
	}
}
