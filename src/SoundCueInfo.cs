/*
 * Describes one sound cue's playback settings, with defaults of one loop, priority 128, unit
 * volume and pitch, and centred pan.
 */
namespace Briletro {
	public class SoundCueInfo {
		public int cueId;
		public string cueName;
		public int bankId;
		public int categoryId;
		public int loopCount;
		public int priority;
		public float volume;
		public float pitch;
		public float pan;
		public int polyphony;
		public SoundCueControlType type;
		public float loopStartTime;
		public float loopEndTime;
		public int sectionLoopCount;

		public SoundCueInfo() {
			cueId = 0;
			cueName = string.Empty;
			categoryId = 0;
			loopCount = 1;
			priority = 128;
			volume = 1.0f;
			pitch = 1.0f;
			pan = 0.0f;
			polyphony = 1;
			type = SoundCueControlType.PreferLast;
			loopStartTime = 0.0f;
			loopEndTime = 0.0f;
			sectionLoopCount = 1;
		}

		public bool HasLoopSection() {
			// Requires a non-empty section and a section count other than 1. For example, start
			// 2.0, end 5.5 and count 3 return true, with a section length of 3.5.
			return loopStartTime < loopEndTime && sectionLoopCount != 1;
		}

		public float GetLoopSectionLength() {
			return loopEndTime - loopStartTime;
		}
	}
}
