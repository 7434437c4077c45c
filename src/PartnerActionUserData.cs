/*
 * Plain data holders: one for a partner action's question, answer and value, the other for a
 * grouped tally result and its count.
 */
namespace Briletro
{
	public class PartnerActionUserData
	{
		public int actionId;
		public ushort questionId;
		public byte answer;
		public int value;

		public PartnerActionUserData(int _actionId)
		{
			this.actionId = _actionId;
		}

	}

	public class PartnerBigdataResult
	{
		public ushort groupId;
		public ushort tallyId;
		public bool my;
		public int count;

		public PartnerBigdataResult() { }
	}

}
