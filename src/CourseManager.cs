/*
 * Tracks the player's subscription courses, course topic banners and a job-change permission.
 * Courses and topics come from two independent web requests, and the permission comes from a
 * field-entry packet. Init must run first because it creates the lists that the update methods
 * clear and fill; Release drops those lists again. Each Start method sets a wait flag and launches
 * its request, and the matching update method is polled until a result arrives and is parsed from
 * JSON. Course queries answer false while a course request is pending or has failed.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Briletro
{
	public class CourseManager
	{
		const string COURSE_FREE = "free";
		const string COURSE_FASHION = "course1";
		const string COURSE_COMFORTABLE = "course2";

		bool errorFlag = false;

		bool waitMonthlyCourseCheck = false;
		WebAPIWrapper webAPI_CourseCheck = null;

		WebAPIWrapper webAPI_TopicCheck = null;
		public bool waitTopicCheck = false;
		List<UIBannerData> topicDataListFromWeb = null;

		public ServerTime _serverTime = null;

		public List<UserCourse> CourseList = null;

		public bool EnableJobChange = false;

		public void StartCheckMonthlyCourse(Authenticate authenticate,
			GameConfigData gameConfigData			
		){
			// A second call while a request is pending is ignored, so only one course request is
			// in flight at a time.
			if (waitMonthlyCourseCheck){
				return;
			}
			
			waitMonthlyCourseCheck = true;
			webAPI_CourseCheck = new WebAPIWrapper();
            webAPI_CourseCheck.Start(eWebAPIName.getUserCourseIntegration,
				authenticate,
				gameConfigData
				);
		}

		public void StartCheckTopic(Authenticate authenticate,
			GameConfigData gameConfigData
		){
			if (waitTopicCheck)
			{
				return;
			}

			waitTopicCheck = true;
			webAPI_TopicCheck = new WebAPIWrapper();
			
			string[] paramKeyList = new string[]{"topic_type_code"};
			string[] paramValueList = new string[]{"subscription_course"};

			// Topics are requested filtered to subscription-course topics through a single
			// key/value parameter pair.
			webAPI_TopicCheck.Start(eWebAPIName.TopicListCourse,
			                   authenticate,
			                   gameConfigData,
			                   paramKeyList,
			                   paramValueList
			                   );

		}
		public void UpdateTopic(){

			if (waitTopicCheck)
			{
				string result = webAPI_TopicCheck.getResult ();
				if (result != null)
				{
					// Clearing first makes each poll that sees a result rebuild the list instead
					// of appending duplicates. The wait flag drops only once the wrapper reports
					// processed, so parsing may repeat until then.
					topicDataListFromWeb.Clear ();

					List<object> listObj = JsonDecoder.Decode (result) as List<object>;
					if (listObj != null)
					{
						for (int i = 0; i < listObj.Count; i++)
						{
							UIBannerData info = new UIBannerData ();
							Dictionary<string, System.Object> obj = listObj.GetObject (i);

							int topicId = obj.GetInt ("topic_id");
							string explain = obj.GetString ("explain");
							string transitionPage = obj.GetString ("transition_page");
							string title = obj.GetString ("title");

							info.topicId = topicId;
							info.explain = explain;
							info.transitionPage = transitionPage;
							info.title = title;

							topicDataListFromWeb.Add (info);
						}
					}
				}

				if (webAPI_TopicCheck.processed)
				{
					waitTopicCheck = false;
				}
			}

		}

		public void UpdateWebAPI(){

			//////////////////////////////////////////
			// 月額課金情報取得
			if (waitMonthlyCourseCheck){
				if (webAPI_CourseCheck.getResult() != null){
					// The wait flag clears as soon as any result exists, before success is
					// checked. So isBusy turns false for both outcomes, and the course list is
					// emptied either way.
					waitMonthlyCourseCheck = false;

					CourseList.Clear ();

					if (webAPI_CourseCheck.successed){
						errorFlag = false;

						List<object> listObj = JsonDecoder.Decode(webAPI_CourseCheck.getResult ()) as List<object>;

						for (int i=0; i<listObj.Count; i++) {

							UserCourse info = new UserCourse ();

							Dictionary<string,System.Object> obj = listObj.GetObject (i);

							info.subscription_type = obj.GetString ("subscription_type");
							info.isTrial= obj.GetBool ("is_trial");
							info.limit_dt = obj.GetString ("limit_dt");

							// An unknown subscription_type matches no case and leaves info.type at
							// its default value.
							switch(info.subscription_type)
							{
							case COURSE_FREE:
								info.type = CourseType.Free;
								break;
							case COURSE_FASHION:
								info.type = CourseType.Fashion;
								break;
							case COURSE_COMFORTABLE:
								info.type = CourseType.Comfortable;
								break;
							}

							// An empty or missing limit_dt is treated as never expiring by storing
							// DateTime.MaxValue.
							if(String.IsNullOrEmpty (info.limit_dt))
							{
								info.limit_DateTime = System.DateTime.MaxValue;
							}
							else
							{
								info.limit_DateTime= System.DateTime.Parse (info.limit_dt);
							}

							CourseList.Add(info);
						}
					}
					else{
						// On failure the list stays empty, and every IsCourse(CourseType) check
						// returns false until a later successful response.
						errorFlag = true;
					}
				}
			}
		}

		public bool isError(){
			return errorFlag;
		}

		public bool isBusy(){
			// Reports only the course request; a pending topic request shows only through
			// waitTopicCheck.
			if (waitMonthlyCourseCheck){ return true; }
			return false;
		}

		static private Dictionary<string, int> ss = null;
		
		public bool IsCourse(string courseId)
		{
			// The free course always counts as held, even before any data arrives. Unrecognised
			// ids return false.
			if(courseId == COURSE_FREE)
			{
				return true;
			}

			if(courseId == COURSE_FASHION)
			{
				return IsCourse(CourseType.Fashion);
			}
			
			if(courseId == COURSE_COMFORTABLE)
			{
				return IsCourse(CourseType.Comfortable);
			}

			return false;
		}
		
		public bool isRegisteredCourseProductId(string productId, MasterDatas masterDatas)
		{
			for(int i = 0; i < masterDatas.masterSubscriptionShopData.records.Length; ++i)
			{
				SubscriptionShopData data = masterDatas.masterSubscriptionShopData.records[i];

				if(productId == data.productId)
				{
					// The master record's id is cast straight to CourseType, so this relies on
					// those ids matching the enum values. It returns true at the first matching
					// product of a held course.
					if(IsCourse((CourseType)data.id))
					{
						return true;
					}
				}
			}

			return false;
		}

		public bool isAnyCourse()
		{
			if(IsCourse(CourseType.Fashion))
			{
				return true;
			}
			
			if(IsCourse(CourseType.Comfortable))
			{
				return true;
			}

			return false;
		}

    public bool IsCourse(CourseType course)
    {
	    // Answers false while the data is unusable: after a failed request, while one is pending,
	    // or before Init and after Release.
	    if (errorFlag || isBusy() || (CourseList == null))
	    {
		    return false;
	    }

	    for (var i = 0; i < CourseList.Count; ++i)
	    {
		    if (CourseList[i].type == course)
		    {
			    return true;
		    }
	    }

	    return false;
    }
		
		public bool isEnableJobChange()
		{
			return EnableJobChange;
		}
		
		/// <summary>
		/// レコメンド情報を返す
		/// </summary>
		/// <param name="courseId">Course identifier.</param>
		public UIBannerData GetTopic(string courseId)
		{
			if (topicDataListFromWeb == null){ return null; }
			for (int i=0; i<topicDataListFromWeb.Count; i++){
				// Returns the first topic whose transition page equals the course id, or null when
				// topics are unloaded or none match.
				if (topicDataListFromWeb[i].transitionPage == courseId){
					return topicDataListFromWeb[i];
				}
			}
			return null;
		}
		
		public void Init(ServerTime serverTime)
		{
			_serverTime = serverTime;
			CourseList = new List<UserCourse>();

			topicDataListFromWeb = new List<UIBannerData> ();
		}
		
		public void Release()
		{
			CourseList.Clear();
			CourseList = null;
			
			topicDataListFromWeb.Clear();
			topicDataListFromWeb = null;
		}

		public void OnRecvEnterFieldEvent(EnterFieldEvent packet,
            GameConfigData gameConfigData)
		{
			// The packet's job-change flag is used only when the configured network version is
			// later than the given threshold; otherwise the flag is forced off.
			if(gameConfigData.IsNetworkVersionLater(43))
			{
				EnableJobChange = packet.allowJobChangeAnywhere;
			}
			else
			{
				EnableJobChange = false;
			}
		}
	}
}
