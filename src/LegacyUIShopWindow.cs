namespace Briletro
{
	/// <summary>
	/// Webショップのショップのページ (LegacyUIProductWindows.PAGE); it slides in and out as its parent
	/// changes pages.
	/// </summary>
	public class LegacyUIShopWindow : MenuPageViewModelBase
	{
	}
}
