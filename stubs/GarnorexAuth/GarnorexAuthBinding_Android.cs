// Plain stand-in of the Android sign-in plugin: this machine has no account service, so it answers as the
// plugin does when the service cannot be reached. Login reports "ERROR_NETWORK", the id and token stay empty,
// the account type and state are unknown (""), token checks answer "false", and the account menu closes at
// once. Answers go to the callback GameObject named in Initialize, by method name, as the plugin's messages do.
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
			return string.Empty;
		}

		public static string GetGarnorexToken()
		{
			return string.Empty;
		}

		public static void Login()
		{
			Send("OnAuthFinish", "ERROR_NETWORK");
		}

		public static void CheckToken()
		{
			Send("OnCheckToken", "false");
		}

		public static void RefreshToken()
		{
			Send("OnRefreshToken", "false");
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
			return string.Empty;
		}

		public static string GetAuthenticationState()
		{
			return string.Empty;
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
