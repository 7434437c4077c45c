namespace Briletro
{
	/// <summary>
	/// A set of cues under one folder: a cue's file is path + cueName. No cue table ships with the
	/// game here, so every cue plays with the SoundCueInfo defaults.
	/// </summary>
	public class SoundCueSheet
	{
		public string path;

		public SoundCueSheet(string path)
		{
			this.path = path;
		}

		/// <summary>
		/// An unknown cue id returns null.
		/// </summary>
		public SoundCueInfo GetCueInfo(int cueId)
		{
			return null;
		}
	}
}
