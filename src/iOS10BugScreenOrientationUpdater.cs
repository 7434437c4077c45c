/*
 * Start and Update do nothing, and IsFinished always returns true, so any wait on it ends
 * immediately.
 */
using UnityEngine;

namespace Briletro {
    public struct iOS10BugScreenOrientationUpdater {
        public void Start(ScreenOrientationType screenOrientationType) {
        }

        public void Update() {
        }

        public bool IsFinished() {
            return true;
        }
    }
}
