namespace Briletro
{
	/// <summary>
	/// Base of the master records: the id that MasterHelper.BinarySearch looks them up by.
	/// </summary>
	public class IdData
	{
		public int id;

		public IdData()
		{
		}
	}
}
