/*
 * Facial customization slots 0–19, with three entries named Reserver1–3 at 13–15 and four Npc
 * entries at 16–19; Max is 20, the count of entries before it.
 */
using UnityEngine;

namespace Briletro
{
	public enum HumanFacialCustomBit
	{
		EyebrowShape1 = 0,
		EyebrowShape2 = 1,
		EyeHeight = 2,
		EyeDistance = 3,
		EyeWidthSize = 4,
		EyeHeightSize = 5,
		NosePosition = 6,
		NoseSize = 7,
		NoseShape1 = 8,
		NoseShape2 = 9,
		NoseShape3 = 10,
		MouthPosition = 11,
		MouthWidthSize = 12,
		Reserver1 = 13,
		Reserver2 = 14,
		Reserver3 = 15,
		NpcEyebrow = 16,
		NpcEye = 17,
		NpcNose = 18,
		NpcMouth = 19,
		Max = 20
	}
}
