namespace Briletro
{
	/// <summary>
	/// Webショップの交換所のページ (LegacyUIProductWindows.PAGE); it slides in and out as its parent
	/// changes pages.
	/// </summary>
	public class LegacyUIExchangeWindow : MenuPageViewModelBase
	{
	}
}
