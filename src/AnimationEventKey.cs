namespace Briletro
{
	/// <summary>
	/// An event at a time (seconds) of an animation: a footprint, a sound, an effect ...
	/// </summary>
	public class AnimationEventKey
	{
		public float time;
		public AnimationEventType eventType;
		public int value;
	}
}
