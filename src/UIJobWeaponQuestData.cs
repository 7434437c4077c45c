/*
 * Holds one job weapon quest together with display flags for the player's state.
 */
using UnityEngine;

namespace Briletro
{
	public class UIJobWeaponQuestData
	{
		public JobWeaponQuestData questData; 
		public bool isWeaponHave;
		public bool isJobLevelMax;
		public bool isCurrrentJob;
		public bool isOffer;
	}
}
