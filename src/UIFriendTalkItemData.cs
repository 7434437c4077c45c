namespace Briletro
{
	/// <summary>
	/// One line of the friend talk window: a date, a stamp or a message, and who it is from.
	/// </summary>
	public class UIFriendTalkItemData
	{
		public enum TalkItemKind
		{
			Date,
			Stamp,
			Msg,
		}

		public enum TalkPersonKind
		{
			Player,
			Friend,
			System,
		}

		public long TalkID;
		public string Msg;
		public int StampID;
		public TalkItemKind ItemKind;
		public TalkPersonKind PersonKind;

		public UIFriendTalkItemData(long _talkID, string _msg, int _stampID, TalkItemKind _itemKind, TalkPersonKind _personKind)
		{
			TalkID = _talkID;
			Msg = _msg;
			StampID = _stampID;
			ItemKind = _itemKind;
			PersonKind = _personKind;
		}
	}
}
