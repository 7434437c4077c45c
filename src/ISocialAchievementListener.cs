/*
 * Result handlers for achievement calls. Unlock, increment and reset each get a success bool, and
 * the two load handlers get arrays from Unity's SocialPlatforms.
 */
using UnityEngine.SocialPlatforms;

namespace Briletro
{
	public interface ISocialAchievementListener
	{
		void OnUnlockAchievement(bool success);
		void OnIncrementAchievement(bool success);
		void OnResetAllAchievements(bool success);
		void OnLoadAchievements(IAchievement[] achievements);
		void OnLoadAchievementDescriptions(IAchievementDescription[] descriptions);
	}
}
