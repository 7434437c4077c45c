namespace Briletro
{
	/// <summary>
	/// The shop page the web shop opens on: Gacha from the side menu's shop button, Change from the
	/// system menu.
	/// </summary>
	public enum WebShopBootType
	{
		Gacha,
		Change,
	}
}
