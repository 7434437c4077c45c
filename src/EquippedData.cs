namespace Briletro
{
	/// <summary>
	/// 見た目に出ている装備の1部位: the item shown on the model for one part, and whether it is
	/// the avatar (look) item over the equipment.
	/// </summary>
	public class EquippedData
	{
		public UniqueItemData uniqueData;
		public ItemData itemData;
		public bool isAvatar;
	}
}
