using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Android向け、設定画面を開く.
	/// </summary>
	public static class AndroidSetting
	{
		/// <summary>
		/// Opens the system settings page of the app with the given package id, where the user
		/// can grant permissions by hand.
		/// </summary>
		public static void OpenApplicationDetailsSettings(string appId)
		{
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
					{
						using (AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("parse", "package:" + appId))
						{
							using (AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", uri))
							{
								activity.Call("startActivity", intent);
							}
						}
					}
				}
			}
		}
	}
}
