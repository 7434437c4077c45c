using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// What the room editor's states share: the room, the player's character, the edit cursor's
	/// collider, the editor's menu and its UI switch, the model gesture, the housing items the
	/// player holds, and the piece chosen to place with its turn (quarter turns); the house
	/// (housingManager, the room's housingData), the field it stands on, and the server's answer
	/// to saving the room (null until it comes).
	/// </summary>
	public class HousingGeneralParameter
	{
		public HousingManager housingManager;
		public HousingData housingData;
		public FieldMain field;
		public HousingFixEditRoomEvent fixEditRoomReply;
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
