/*
 * Holds the position, orientation, velocity and distance scale of the 3D sound listener.
 */
namespace Briletro {
	using UnityEngine;

	public class Sound3dListener {
		public float distanceFactor = 1.0f;

		public Vector3 position = Vector3.zero;
		public Vector3 orientationForward = Vector3.forward;
		public Vector3 orientationUp = Vector3.up;
		public Vector3 velocity;
	}
}
