/*
 * One list holds the triggers in the order added, and one set holds those the tracked character
 * was inside at the last Update. The set is shared by every call, not kept per character. Removal
 * takes a trigger out of both before calling its Destroy.
 */
using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// The field's triggers. Update(character) compares the character's place with each trigger and
	/// fires OnTriggerBegin on entering, OnTriggerHit while inside and OnTriggerEnd on leaving.
	/// </summary>
	public class TriggerManager
	{
		List<TriggerVolume> triggers = new List<TriggerVolume>();
		/// <summary>
		/// Decides whether a trigger that contains the character gets Begin (not in the set yet) or
		/// Hit (already in it).
		/// </summary>
		HashSet<TriggerVolume> inside = new HashSet<TriggerVolume>();

		public void Add(TriggerVolume trigger)
		{
			triggers.Add(trigger);
		}

		public TriggerVolume GetByIdWithType(int id, MapTriggerType type)
		{
			foreach (TriggerVolume trigger in triggers)
			{
				// The first match in the order added wins, so when two triggers share an id and
				// type only the earlier one is found and removed.
				if (trigger.GetTriggerId() == id && trigger.GetTriggerType() == type)
				{
					return trigger;
				}
			}
			return null;
		}

		public void RemoveByIdWithType(int id, MapTriggerType type)
		{
			TriggerVolume trigger = GetByIdWithType(id, type);
			if (trigger == null)
			{
				return;
			}
			triggers.Remove(trigger);
			inside.Remove(trigger);
			trigger.Destroy();
		}

		public void Update(Character character)
		{
			if (Character.IsNullOrDestroy(character))
			{
				return;
			}
			// Walks a copy, so a callback may add or remove triggers without breaking the loop; a
			// trigger removed during this pass still gets its turn in it.
			foreach (TriggerVolume trigger in triggers.ToArray())
			{
				bool isIn = trigger.Contains(character.Position);
				bool wasIn = inside.Contains(trigger);
				// Entering calls only Begin; Hit starts from the next Update the character is
				// still inside.
				if (isIn && !wasIn)
				{
					inside.Add(trigger);
					trigger.OnTriggerBegin(character);
				}
				else if (isIn)
				{
					trigger.OnTriggerHit(character);
				}
				else if (wasIn)
				{
					inside.Remove(trigger);
					trigger.OnTriggerEnd(character);
				}
			}
		}
	}
}
