using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// One trigger of a map: what it does (triggerType, for action events how it starts), where
	/// it stands (position, rotationY in degrees) and its radius; actorId names its actor (or the
	/// action event of a contact), leaderActionId and partnerActionId the action events of a talk.
	/// </summary>
	public class MapTriggerData : IdData
	{
		public MapTriggerType triggerType;
		public MapTriggerStartType triggerStartType;
		public Vector3 position;
		public float rotationY;
		public float radius;
		public int actorId;
		public int leaderActionId;
		public int partnerActionId;
	}
}
