/*
 * Static bridge from Unity's Social API achievement calls to a single listener. Requests go
 * straight to Social, and each asynchronous callback is relayed to the listener set by Initialize.
 * After Terminate, results still arrive but are dropped, because the listener is null.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Briletro
{
    public static class SocialAchievementManager
    {
        private static ISocialAchievementListener _listener;

        public static void Initialize(ISocialAchievementListener listener)
        {
            _listener = listener;
        }

        public static void Terminate()
        {
            _listener = null;
        }

        public static void ShowAchievementsUI()
        {
            Social.ShowAchievementsUI();
        }

        public static void UnlockAchievement(string achievementId)
        {
            // An unlock is reported as full progress, 100.0.
            Social.ReportProgress(achievementId, 100.0, OnUnlockAchievement);
        }

        public static void IncrementAchievement(string achievementId, float progress)
        {
            // The float is widened to double and passed unchanged as the progress value.
            Social.ReportProgress(achievementId, progress, OnIncrementAchievement);
        }

        public static void ResetAllAchievements()
        {
            // not support
        }

        public static void LoadAchievements()
        {
            // The results arrive later, in OnLoadAchievements, not as a return value.
            Social.LoadAchievements(OnLoadAchievements);
        }

        public static void LoadAchievementDescriptions()
        {
            Social.LoadAchievementDescriptions(OnLoadAchievementDescriptions);
        }

        public static void ShowDefaultAchievementCompletionBanner(bool value)
        {
            // not support
        }

        /// <summary>
        /// Social invokes this once the report finishes; the success flag is forwarded unchanged.
        /// </summary>
        private static void OnUnlockAchievement(bool success)
        {
            if (_listener != null)
            {
                _listener.OnUnlockAchievement(success);
            }
        }

        private static void OnIncrementAchievement(bool success)
        {
            if (_listener != null)
            {
                _listener.OnIncrementAchievement(success);
            }
        }

        private static void OnResetAllAchievements(bool success)
        {
            if (_listener != null)
            {
                _listener.OnResetAllAchievements(success);
            }
        }

        private static void OnLoadAchievements(IAchievement[] achievements)
        {
            if (_listener != null)
            {
                _listener.OnLoadAchievements(achievements);
            }
        }

        private static void OnLoadAchievementDescriptions(IAchievementDescription[] descriptions)
        {
            if (_listener != null)
            {
                _listener.OnLoadAchievementDescriptions(descriptions);
            }
        }
    }
}
