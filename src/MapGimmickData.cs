using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// One gimmick of a map: where it appears (position, rotation in degrees, from its block on
	/// a housing block), its name (display name message), and its traits.
	/// </summary>
	public class MapGimmickData : IdData
	{
		public Vector3 position;
		public Vector3 rotation;
		public int nameId;
		public MapGimmickFlag flags;

		public bool HasFlag(MapGimmickFlag flag)
		{
			return (flags & flag) == flag;
		}
	}
}
