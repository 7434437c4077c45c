using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! 画面の大きさ (pixels).
	//===============================================================
	public struct DisplayMetrics
	{
		public int width;
		public int height;
	}

	//===============================================================
	//! 端末情報.
	//===============================================================
	public static class DeviceInfo
	{
		//! @brief AndroidのAPIレベル (Build.VERSION.SDK_INT).
		public static int GetAPILevel()
		{
			using (AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION"))
			{
				return version.GetStatic<int>("SDK_INT");
			}
		}

		//! @brief 現在の画面の大きさを取得.
		public static void GetDisplayMetrics(out DisplayMetrics metrics)
		{
			metrics.width = Screen.width;
			metrics.height = Screen.height;
		}
	}
}
