/*
 * Stores up to ten cutscene look-at keyframes (time, duration, x/y rotation) in preallocated
 * objects, alongside playback fields. Add writes the next slot; Clear rewinds the count and time.
 */
using UnityEngine;

namespace Briletro {
	public class CutsceneLookAtIKContext {
		public const int KeyFrameMax = 10;

		public CutsceneLookAtIKKeyFrame[] keyFrames;
		public int keyFrameNum;
		public float currentTime;
		public Vector2 startAngles;
		public Vector2 currentAngles;
		public Transform lookAtIKTarget;
		public Quaternion currentRotation;
		public Quaternion blendStartRotation;
		public float blendWeight;
		public bool blend;
		public int lastIndex = -1;

		public CutsceneLookAtIKContext() {
			// All slots are filled once here, so Add only overwrites fields.
			keyFrames = new CutsceneLookAtIKKeyFrame[KeyFrameMax];
			for(int i = 0; i < keyFrames.Length; i++) {
				keyFrames[i] = new CutsceneLookAtIKKeyFrame();
			}
		}

		public void Add(float time, float duration, float x, float y) {
			// With KeyFrameMax at 10, an eleventh Add before Clear indexes past the array.
			var k = keyFrames[keyFrameNum];
			k.time = time;
			k.duration = duration;
			k.rotation.x = x;
			k.rotation.y = y;
			keyFrameNum++;
		}

		public void Clear() {
			// Old slot objects stay and are overwritten by later Add calls.
			keyFrameNum = 0;
			currentTime = 0f;
			lastIndex = -1;
		}
	}

	public class CutsceneLookAtIKKeyFrame {
		public float time;
		public float duration;
		public Vector2 rotation;
	}
}
