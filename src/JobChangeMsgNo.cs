/*
 * Job-change menu message numbers as const ints, which are copied into callers at compile time.
 * They fall into bands: 1–6 for the root title and side menu, 51 for a confirmation, and 101–104
 * for alerts, followed by the list, button and job-info bands.
 */
namespace Briletro
{
	public static class JobChangeMsgNo
	{
		public const int JOBCHANGE_MENU_MSG_ROOT_TITLE = 1;

		public const int JOBCHANGE_MENU_MSG_SIDE_MENU_JOB_CHANGE_LIST = 2;

		public const int JOBCHANGE_MENU_MSG_SIDE_MENU_JOB_QUEST = 3;

		public const int JOBCHANGE_MENU_MSG_SIDE_MENU_1RANK = 4;

		public const int JOBCHANGE_MENU_MSG_SIDE_MENU_2RANK = 5;

		public const int JOBCHANGE_MENU_MSG_SIDE_MENU_3RANK = 6;

		/// <summary>
		/// The only entry in the 50s band.
		/// </summary>
		public const int JOBCHANGE_MENU_MSG_CONFIRM_FIRST_JOB_CHANGE = 51;

		public const int JOBCHANGE_MENU_MSG_ALERT_QUEST_OFFER_SUCCESS_CONTENT = 101;

		public const int JOBCHANGE_MENU_MSG_ALERT_QUEST_OFFER_FAILED_CONTENT = 102;

		public const int JOBCHANGE_MENU_MSG_ALERT_JOBCHANGE = 103;

		public const int JOBCHANGE_MENU_MSG_ALERT_JOBCHANGE_UNSET_SUBWEAPON = 104;

		/// <summary>
		/// List titles sit at 1001–1002, empty-list texts at 1101–1102 and button labels at
		/// 1201–1203.
		/// </summary>
		public const int JOBCHANGE_MENU_MSG_JOB_LIST_TITLE = 1001;

		public const int JOBCHANGE_MENU_MSG_JOB_QUEST_LIST_TITLE = 1002;

		public const int JOBCHANGE_MENU_MSG_JOB_LIST_EMPTY = 1101;

		public const int JOBCHANGE_MENU_MSG_JOB_QUEST_LIST_EMPTY = 1102;

		public const int JOBCHANGE_MENU_MSG_JOB_BUTTON_LV = 1201;

		public const int JOBCHANGE_MENU_MSG_JOB_BUTTON_CHANGE = 1202;

		public const int JOBCHANGE_MENU_MSG_JOB_BUTTON_OFFER = 1203;

		/// <summary>
		/// Band 2001–2004 holds the job-info skill texts.
		/// </summary>
		public const int JOBCHANGE_MENU_MSG_JOBINFO_SKILL_TITLE = 2001;

		public const int JOBCHANGE_MENU_MSG_JOBINFO_SKILL_LV = 2002;

		public const int JOBCHANGE_MENU_MSG_JOBINFO_SKILL_JOB = 2003;

		public const int JOBCHANGE_MENU_MSG_JOBINFO_SKILL_COMMON = 2004;
	}
}
