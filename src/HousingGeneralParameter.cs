using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// What the room editor's states share: the room, the player's character, the edit cursor's
	/// collider, the editor's menu and its UI switch, the model gesture, the housing items the
	/// player holds, and the piece chosen to place with its turn (quarter turns).
	/// </summary>
	public class HousingGeneralParameter
	{
		public HousingRoom roomController;
		public Character character;
		public GameObject editCollider;
		public LegacyUIHousingMenu housingMenu;
		public UIControllableObserver uiObserver;
		public LegacyUICharacterLoadAndGesture gesture;
		public ItemMstIdWithStackParameter[] aHousingInventoryItem = new ItemMstIdWithStackParameter[0];
		public HousingBlockListData selectedBlockData;
		public int blockRotationY;
	}
}
