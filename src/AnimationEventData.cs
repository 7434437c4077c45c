namespace Briletro
{
	/// <summary>
	/// The events of one animation group (by the group's id), sorted by time.
	/// </summary>
	public class AnimationEventData
	{
		public int id;
		public AnimationEventKey[] keys = new AnimationEventKey[0];
	}
}
