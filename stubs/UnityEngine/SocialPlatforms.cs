// Stand-in of the Unity engine, written from the callers in src/: Social and the SocialPlatforms interfaces.
// No platform service (Game Center / Play Games) exists here: sign-in and reports answer false, loads answer
// empty lists. A test may put another ISocialPlatform in Social.Active.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
	}

	/// <summary>
	/// Unity's ILocalUser also has friends and LoadFriends, and its IUserProfile also has state and
	/// image; these interfaces lack them.
	/// </summary>
	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		bool underage { get; }
	}

	public interface IAchievement
	{
		void ReportProgress(Action<bool> callback);
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		bool hidden { get; }
		DateTime lastReportedDate { get; }
	}

	public interface IAchievementDescription
	{
		string id { get; set; }
		string title { get; }
		Texture2D image { get; }
		string achievedDescription { get; }
		string unachievedDescription { get; }
		bool hidden { get; }
		int points { get; }
	}

	/// <summary>
	/// Only the achievement members are here; Unity's ISocialPlatform also has score, leaderboard
	/// and user members such as ReportScore, LoadScores, ShowLeaderboardUI and LoadUsers.
	/// </summary>
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowAchievementsUI();
	}

	/// <summary>The platform of a machine without a social service.</summary>
	public partial class NoSocialPlatform : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser => this;
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);
		public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) => callback?.Invoke(new IAchievementDescription[0]);
		public void LoadAchievements(Action<IAchievement[]> callback) => callback?.Invoke(new IAchievement[0]);
		public void ShowAchievementsUI() {}
		public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
		public bool authenticated => false;
		public bool underage => false;
		public string userName => "";
		public string id => "";
		public bool isFriend => false;
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static partial class Social
	{
		public static ISocialPlatform Active { get; set; } = new NoSocialPlatform();
		public static ILocalUser localUser => Active.localUser;
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
		public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) => Active.LoadAchievementDescriptions(callback);
		public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);
		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
	}
}
