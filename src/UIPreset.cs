/*
 * Returns the fixed look choices shared by the UI: the preset type, two atlas numbers that callers
 * pass to UIResource.getResource, and two standard colors read from UIGlobal.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// UIの見た目の組(使う画像と標準の色).
	/// </summary>
	public static class UIPreset
	{
		public enum PresetType
		{
			Type1,
			Type2,
		}

		/// <summary>
		/// Nothing in this class assigns it, so GetPresetType always returns Type1.
		/// </summary>
		private static PresetType presetType = PresetType.Type1;

		public static PresetType GetPresetType()
		{
			return presetType;
		}

		//! 共通のアトラス.
		public static UIResource.NUM GetCommonTexture()
		{
			return UIResource.NUM.LOGO_RES_START;
		}

		//! 言語ごとのアトラス.
		public static UIResource.NUM GetLocalizeTexture()
		{
			return UIResource.NUM.IMG_011_LOCALIZE;
		}

		public static Color GetNormalTextColor()
		{
			return UIGlobal.NORMAL_TEXT_COLOR_WHITE;
		}

		public static Color GetButtonNormalColor()
		{
			return UIGlobal.IMAGE_COLOR_BLACK_2;
		}
	}
}
