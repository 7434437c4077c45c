// Plain stand-in of the Android sign-in plugin: no account service is asked. Login signs the device in as a
// mobile account with an id and a token made on the spot (new for each run, checked by nothing here), token
// checks answer for that sign-in, and the account menu closes at once. Answers go to the callback GameObject
// named in Initialize, by method name, as the plugin's messages do.
using System.Reflection;
using UnityEngine;

namespace com.garnorex.auth
{
	public static class GarnorexAuthBinding_Android
	{
		public static string langCode;
		public static string callbackObjectName;
		public static string questionUrl;
		public static string resourcePath;
		public static string officialSiteUrl;
		public static string contactSiteUrl;
		public static bool ignoreMaintecheck;
		static string garnorexId = string.Empty;
		static string garnorexToken = string.Empty;

		public static void Initialize(string langCode, string callbackObjectName, string questionUrl, string resourcePath)
		{
			GarnorexAuthBinding_Android.langCode = langCode;
			GarnorexAuthBinding_Android.callbackObjectName = callbackObjectName;
			GarnorexAuthBinding_Android.questionUrl = questionUrl;
			GarnorexAuthBinding_Android.resourcePath = resourcePath;
		}

		public static void EnableIgnoreMaintecheck()
		{
			ignoreMaintecheck = true;
		}

		public static void SetOfficialSiteUrl(string url)
		{
			officialSiteUrl = url;
		}

		public static void SetContactSiteUrl(string url)
		{
			contactSiteUrl = url;
		}

		public static string GetGarnorexId()
		{
			return garnorexId;
		}

		public static string GetGarnorexToken()
		{
			return garnorexToken;
		}

		public static void Login()
		{
			garnorexId = System.Guid.NewGuid().ToString("N");
			garnorexToken = System.Guid.NewGuid().ToString("N");
			Send("OnAuthFinish", "SUCCESS");
		}

		public static void CheckToken()
		{
			Send("OnCheckToken", IsSignedIn() ? "true" : "false");
		}

		public static void RefreshToken()
		{
			if (IsSignedIn()) garnorexToken = System.Guid.NewGuid().ToString("N");
			Send("OnRefreshToken", IsSignedIn() ? "true" : "false");
		}

		public static void ShowMenu()
		{
			Send("OnCloseMenu", string.Empty);
		}

		public static void ForceCloseMenu()
		{
			Send("OnCloseMenu", string.Empty);
		}

		public static string GetAuthenticationType()
		{
			return IsSignedIn() ? "android" : string.Empty;
		}

		public static string GetAuthenticationState()
		{
			return IsSignedIn() ? "Mobile" : string.Empty;
		}

		static bool IsSignedIn()
		{
			return garnorexId.Length > 0;
		}

		//! The plugin's message to the callback object: the named method (public or not) of each of its behaviours.
		static void Send(string method, string arg)
		{
			GameObject target = GameObject.Find(callbackObjectName);
			if (target == null) return;
			foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
			{
				MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
				if (m != null) m.Invoke(mb, new object[] { arg });
			}
		}
	}
}
