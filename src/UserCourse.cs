/*
 * One subscribed monthly course: a plain record holding its limit both as text and as a DateTime.
 */
namespace Briletro
{
	/// <summary>
	/// 加入中の月額コース1件 (getUserCourseIntegration の結果)
	/// </summary>
	public class UserCourse
	{
		public string subscription_type;
		public bool isTrial;
		public string limit_dt;
		public CourseType type;
		public System.DateTime limit_DateTime;
	}
}
