using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Android向け、パーミッション確認 (through the current activity).
	/// </summary>
	public static class AndroidPermission
	{
		/// <summary>
		/// True while Android still shows its rationale for the permission, that is, the user has
		/// refused it once but not for good.
		/// </summary>
		public static bool ShouldShowRequestPermissionRationale(string permission)
		{
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					return activity.Call<bool>("shouldShowRequestPermissionRationale", permission);
				}
			}
		}
	}
}
