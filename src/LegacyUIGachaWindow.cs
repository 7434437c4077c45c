namespace Briletro
{
	/// <summary>
	/// Webショップのガチャのページ (LegacyUIProductWindows.PAGE); it slides in and out as its parent
	/// changes pages.
	/// </summary>
	public class LegacyUIGachaWindow : MenuPageViewModelBase
	{
	}
}
