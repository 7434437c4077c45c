namespace Briletro
{
	/// <summary>
	/// Webショップのジェムショップのページ (LegacyUIProductWindows.PAGE); it slides in and out as its parent
	/// changes pages.
	/// </summary>
	public class LegacyUIGemShopWindow : MenuPageViewModelBase
	{
	}
}
