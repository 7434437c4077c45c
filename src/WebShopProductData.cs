namespace Briletro
{
	/// <summary>
	/// Webショップの商品一件 (as the goods web API lists them): its store product id, its shown
	/// name, and whether it is held back (a product reserved for the login bonus that was bought).
	/// </summary>
	public class WebShopProductData
	{
		public string productIdString;
		public string name;
		public bool NeedsSuspend;
		// shop: the course shop's products.
		//! 値段の文言.
		public string costText;
		public string explainText;
		//! コース (CourseManager) と, そのお知らせ・旗 (0: 無し).
		public string courseId;
		public int informationId;
		public int bannerId;
		//! コースのお知らせが無い (買えない).
		public bool NoTopic;
	}
}
