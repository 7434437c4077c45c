using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// A field trigger: a sphere or a turned box at a place, kept by the TriggerManager. The manager
	/// calls OnTriggerBegin when a character comes inside, OnTriggerHit each update while it stays
	/// and OnTriggerEnd when it leaves; each answers whether it handled the event.
	/// </summary>
	public class TriggerVolume : ITriggerListener
	{
		MapTriggerType triggerType;
		int triggerId;
		Vector3 position;
		Quaternion rotation = Quaternion.identity;
		Vector3 radius;
		TriggerVolumeType volumeType = TriggerVolumeType.Sphere;

		public TriggerVolume(MapTriggerType type)
		{
			triggerType = type;
		}

		public MapTriggerType GetTriggerType() { return triggerType; }

		public void SetTriggerId(int id) { triggerId = id; }

		public int GetTriggerId() { return triggerId; }

		public void SetPosition(Vector3 inPosition) { position = inPosition; }

		public void SetRotation(Quaternion inRotation) { rotation = inRotation; }

		/// <summary>
		/// A sphere's radius; a box gets the same half-extent on each axis.
		/// </summary>
		public void SetRadius(float inRadius) { radius = new Vector3(inRadius, inRadius, inRadius); }

		public void SetRadius(Vector3 inRadius) { radius = inRadius; }

		public void SetVolumeType(TriggerVolumeType type) { volumeType = type; }

		/// <summary>
		/// True when the point lies inside the volume (on its surface counts as inside).
		/// </summary>
		public bool Contains(Vector3 point)
		{
			Vector3 delta = point - position;
			if (volumeType == TriggerVolumeType.Sphere)
			{
				return delta.sqrMagnitude <= radius.x * radius.x;
			}
			Vector3 local = Quaternion.Inverse(rotation) * delta;
			return Mathf.Abs(local.x) <= radius.x && Mathf.Abs(local.y) <= radius.y && Mathf.Abs(local.z) <= radius.z;
		}

		public virtual bool OnTriggerBegin(Character chara) { return false; }

		public virtual bool OnTriggerEnd(Character chara) { return false; }

		public virtual bool OnTriggerHit(Character chara) { return false; }

		/// <summary>
		/// Called when the manager drops the trigger.
		/// </summary>
		public virtual void Destroy() { }
	}
}
