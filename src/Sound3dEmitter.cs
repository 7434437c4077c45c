/*
 * Holds the settings and current transform of one 3D sound source; its range and cone values are
 * read from two extent vectors rather than stored separately.
 */
namespace Briletro {
	using UnityEngine;

	public class Sound3dEmitter {
		public Vector3 minExtent;
		public Vector3 maxExtent;
		public float dopplerFactor;
		public float outsideVolume;
		public Sound3dRolloffMode rolloffMode;
		public Sound3dEmitterFlag flags;
		public int cueId;

		public Vector3 position = Vector3.zero;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 velocity = Vector3.zero;

		/// <summary>
		/// minExtent.y backs both coneInsideAngle and minHalfHeight, and maxExtent.y backs both
		/// coneOutsideAngle and maxHalfHeight.
		/// </summary>
		public float coneInsideAngle {
			get { return minExtent.y; }
		}
		
		public float coneOutsideAngle {
			get { return maxExtent.y; }
		}
		
		public float minRadius {
			get { return minExtent.x; }
		}
		
		public float maxRadius {
			get { return maxExtent.x; }
		}
		
		public float minHalfHeight {
			get { return minExtent.y; }
		}
		
		public float maxHalfHeight {
			get { return maxExtent.y; }
		}
	}
}
