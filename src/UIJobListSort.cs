/*
 * Compares job list rows by master data id.
 */
namespace Briletro
{
	public class UIJobListSort
	{
		public UIJobListSort()
		{
		}

		public static int CompareByAllIndex(UIJobListData lhs, UIJobListData rhs)
		{
			// Ascending order, for example ids 3 and 5 give -2.
			return lhs.masterData.id - rhs.masterData.id;
		}
	}
}
