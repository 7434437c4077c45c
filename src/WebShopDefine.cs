namespace Briletro
{
	/// <summary>
	/// Webショップの窓の大きさ: the frame around the pages, and the pages' scroll area
	/// (LegacyUICourseShopWindow's table is this wide).
	/// </summary>
	public static class WebShopDefine
	{
		public const float PRODUCT_WINDOW_BACKGROUND_IMAGE_SIZE_X = 560f;
		public const float PRODUCT_WINDOW_BACKGROUND_IMAGE_SIZE_Y = 640f;
		public const float SCROLL_AREA_SIZE_X = 504f;
	}
}
