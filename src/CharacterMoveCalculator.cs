using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Movement tests of field characters against the map's colliders.
	/// </summary>
	public static class CharacterMoveCalculator
	{
		/// <summary>
		/// True when a sphere of radius bodySize can travel from from to to without touching a
		/// collider of the layers in mask.
		/// </summary>
		public static bool IsSphereCastConnected(Vector3 from, Vector3 to, float bodySize, int mask)
		{
			return !Physics.CheckCapsule(from, to, bodySize, mask);
		}
	}
}
