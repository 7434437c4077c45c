/*
 * Stored character data: position, rotation, character ID and an init flag.
 */
using UnityEngine;

namespace Briletro
{
	public struct LegacyUICharacterStoreData
	{
		public Vector3 position;
		public Quaternion rotation;
		public int characterId;
		public bool init;
	}
}
