namespace Briletro
{
	//===============================================================
	//! Web APIの種類.
	//! UrlConnectionFactory makes the request path from the name.
	//===============================================================
	public enum eWebAPIName
	{
		getDisplayAgeVerification,					//! 年齢確認を表示するか.
		registerAgeVerificationCode,				//! 年齢確認の結果を登録.
		getUserCourseIntegration,					//! 月額コースの加入状況.
		TopicListCourse,							//! トピック一覧.
		shopOutlineSpecifiedCommercialTransactions,	//! 特定商取引法に基づく表記.
	}
}
