namespace Briletro
{
	/// <summary>
	/// Lookups shared by the master tables.
	/// </summary>
	public static class MasterHelper
	{
		/// <summary>
		/// Finds the record with the id in records sorted by ascending id; null when none has it
		/// or records is null.
		/// </summary>
		public static T BinarySearch<T>(int id, T[] records) where T : IdData
		{
			if (records == null)
			{
				return null;
			}

			int low = 0;
			int high = records.Length - 1;
			while (low <= high)
			{
				int mid = low + ((high - low) >> 1);
				int midId = records[mid].id;
				if (midId == id)
				{
					return records[mid];
				}
				if (midId < id)
				{
					low = mid + 1;
				}
				else
				{
					high = mid - 1;
				}
			}
			return null;
		}
	}
}
