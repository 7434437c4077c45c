/*
 * One state of a ride menu: Begin, Update and End, handlers for a release on a list item or on one
 * of its buttons, and handlers for inventory and ride event packets.
 */
namespace Briletro
{
	public interface IRideMenuState
	{
		void Begin();
		void Update();
		void End();
		void OnPointerUpRideListItem(UIRideListItemData itemData);
		void OnPointerUpRideListItemButton(UIRideListItemData itemData, UIRideListItemData.ButtonType buttonType);
		void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet);
		void OnRecvCharacterRideEvent(CharacterRideEvent packet);
	}
}
