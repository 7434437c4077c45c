namespace Briletro
{
	/// <summary>
	/// A housing item the player holds: its object (the item id is the object id) and how many.
	/// </summary>
	public class HousingBlockItemData
	{
		public int itemId;
		public int stack;
		public HousingObjectData objData;
	}
}
