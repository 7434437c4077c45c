using System.Text.RegularExpressions;
using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! 端末情報.
	//===============================================================
	public static class DeviceInfo
	{
		//! @brief 画面の大きさを取得.
		//! @param metrics 現在の画面の幅と高さ.
		public static void GetDisplayMetrics(out DisplayMetrics metrics)
		{
			metrics.width = Screen.width;
			metrics.height = Screen.height;
		}

		//! @brief AndroidのAPIレベルを取得.
		//! Android以外の端末では0.
		//! @return APIレベル.
		public static int GetAPILevel()
		{
			// Android reports its system as "Android OS 10 / API-29 (...)".
			Match match = Regex.Match(SystemInfo.operatingSystem ?? string.Empty, @"API-(\d+)");
			return match.Success ? int.Parse(match.Groups[1].Value) : 0;
		}
	}
}
