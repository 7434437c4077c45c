namespace Briletro
{
	/// <summary>
	/// Sizes shared by the chat log window, its input bar and the stamp/emotion picker.
	/// </summary>
	public static class UIChatLogDefine
	{
		//! Width of the log window's background (the picker strip and the input bar line up with it).
		public const int CHAT_LOG_WINDOW_BACKGROUND_IMAGE_SIZE_X = 560;
		//! Alpha of the log window's background.
		public const float CHAT_LOG_WINDOW_BACKGROUND_IMAGE_TRANSPARENCY = 0.7f;
		//! Side of the paging arrows.
		public const int CHAT_LOG_WINDOW_ARROW_SIZE = 48;
		//! Gap under the input bar.
		public const int CHAT_BAR_PARENT_MARGIN_BOTTOM = 16;
	}
}
