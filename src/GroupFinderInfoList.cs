using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// グループファインダーの今の募集: the content applied for, how many have gathered, the end of
	/// the time to confirm (UTC ticks), the state kept when the confirm screen leaves, and the replies
	/// (GroupFinderEvent) not yet taken by the confirm screen (GroupAttendConfirmMain), oldest first.
	/// </summary>
	public class GroupFinderInfoList : IGroupFinderEventReceiver
	{
		private int id;
		private int playerNum;
		private long fixEntryEndTimeTicks;
		private GroupFinderState state;
		private Queue<GroupFinderStateInfo> infoQueue = new Queue<GroupFinderStateInfo>();

		//! 届いた知らせを覚え, 確認画面が取るまで並べる. What the event does not carry is kept as it was.
		public bool OnRecvGroupFinderEvent(GroupFinderEvent packet)
		{
			if (packet.MstGroupFinderId != 0)
			{
				id = packet.MstGroupFinderId;
			}
			playerNum = packet.Member;
			if (packet.SelectionEndTime != null)
			{
				fixEntryEndTimeTicks = packet.SelectionEndTime.ticksOfUniversalTime;
			}

			GroupFinderStateInfo info = new GroupFinderStateInfo();
			info.operation = packet.Operation;
			info.result = packet.Result;
			info.state = packet.State;
			infoQueue.Enqueue(info);
			return true;
		}

		public int GetId()
		{
			return id;
		}

		public int GetPlayerNum()
		{
			return playerNum;
		}

		public long GetFixEntryEndTimeTicks()
		{
			return fixEntryEndTimeTicks;
		}

		public bool HasGroupFinderInfo()
		{
			return infoQueue.Count > 0;
		}

		public GroupFinderStateInfo PopGroupFinderInfo()
		{
			return infoQueue.Dequeue();
		}

		public void SetState(GroupFinderState newState)
		{
			state = newState;
		}
	}
}
