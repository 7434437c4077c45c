using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// An accessory an avatar wears: its item id (0 for none), its dyed sub colours and where the
	/// player has placed it.
	/// </summary>
	public class AvatarAccessoryInfo
	{
		public int id;
		public Color32[] subColors = new Color32[0];
		public Vector3 position = Vector3.zero;
		public Vector3 rotation = Vector3.zero;
		public Vector3 scale = Vector3.one;
		public bool mirror;
		public AccessoryStandardPositionType standardPosition = AccessoryStandardPositionType.None;
	}
}
