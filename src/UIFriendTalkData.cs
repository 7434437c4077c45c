using System;

namespace Briletro
{
	/// <summary>
	/// One message of a friend talk as the log keeps it: its id, text, whether the player said it,
	/// and its time in local time.
	/// </summary>
	public class UIFriendTalkData
	{
		public long TalkID;
		public string Msg;
		public bool IsPlayer;
		public DateTime MsgDate;

		/// <summary>
		/// diff is the local time's offset from UTC in ticks (TimeUtil.GetUtcTimeOffset).
		/// </summary>
		public UIFriendTalkData(FriendTalkParam _param, long diff)
		{
			TalkID = _param.TalkId;
			Msg = _param.Message;
			IsPlayer = (_param.readState == FriendTalkParam.ReadState.IsSpeaker);
			MsgDate = TimeUtil.UtcTime2LocalTime(_param.TalkTime.ticksOfUniversalTime, diff);
		}
	}
}
