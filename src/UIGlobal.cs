/*
 * Holds UI state and constants shared across the program: the single UIManager and UIScreen,
 * created when the class is first used, and fixed RGBA colors with components in the 0 to 1 range.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// UI全体で共有するもの: UIManager, 画面の寸法, 色の定数.
	/// </summary>
	public static class UIGlobal
	{
		//! 画面のUIを一括管理する.
		public static UIManager uiManager = new UIManager();
		//! 画面(キャンバス)の寸法とセーフエリア.
		public static UIScreen uiScreen = new UIScreen();

		//! 文字色.
		public static readonly Color NORMAL_TEXT_COLOR_WHITE = new Color(1f, 1f, 1f, 1f);
		/// <summary>
		/// Text black is a dark grey at 0.196, not pure black.
		/// </summary>
		public static readonly Color NORMAL_TEXT_COLOR_BLACK = new Color(0.196f, 0.196f, 0.196f, 1f);

		//! 画像の色.
		public static readonly Color IMAGE_COLOR_WHITE = new Color(1f, 1f, 1f, 1f);
		public static readonly Color IMAGE_COLOR_BLACK = new Color(0f, 0f, 0f, 1f);
		public static readonly Color IMAGE_COLOR_BLACK_2 = new Color(0.157f, 0.157f, 0.157f, 1f);
		public static readonly Color IMAGE_COLOR_RED = new Color(0.784f, 0.196f, 0.196f, 1f);
		public static readonly Color IMAGE_COLOR_BLUE = new Color(0.196f, 0.392f, 0.784f, 1f);
		public static readonly Color IMAGE_COLOR_GLAY = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static readonly Color IMAGE_COLOR_ORANGE = new Color(1f, 0.588f, 0.137f, 1f);
		/// <summary>
		/// The only image color that is partly transparent, with alpha 0.75.
		/// </summary>
		public static readonly Color BASE_IMAGE_COLOR = new Color(0f, 0f, 0f, 0.75f);
		public static readonly Color TAG_COLOR = new Color(0.392f, 0.392f, 0.392f, 1f);
		public static readonly Color EQUIP_COLOR_BLUE = new Color(0.255f, 0.608f, 1f, 1f);
		public static readonly Color SELECT_COLOR = new Color(1f, 0.92f, 0.016f, 1f);

		//! ボタンの色.
		public static readonly Color BUTTON_YES_COLOR = new Color(0.784f, 0.196f, 0.196f, 1f);
		public static readonly Color BUTTON_NO_COLOR = new Color(0.196f, 0.392f, 0.784f, 1f);

		//! 使えないもの(掛け合わせて使う)と、グレーアウト.
		public static readonly Color DISABLED_COLOR = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static readonly Color GRAYOUT_COLOR = new Color(0.4f, 0.4f, 0.4f, 1f);

		//! 影.
		public static readonly Color SHADOW_COLOR = new Color(0f, 0f, 0f, 0.5f);
		/// <summary>
		/// Shifts x by +2 and y by -2.
		/// </summary>
		public static readonly Vector2 SHADOW_OFFSET = new Vector2(2f, -2f);
	}
}
