/*
 * A volume and pitch node that can link to a parent bus and keeps separate final values.
 */
namespace Briletro {
	public class SoundBus {
		public int id;
		public SoundBus parent;
		public float volume = 1.0f;
		public float pitch = 1.0f;
		public float finalVolume = 1.0f;
		public float finalPitch = 1.0f;

		public SoundBus(int id) {
			this.id = id;
		}
	}
}
