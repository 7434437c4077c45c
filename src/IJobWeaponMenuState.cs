/*
 * One state of a job-weapon menu: Begin, Update and End, a handler for releases on the weapon
 * list, and handlers for inventory and job-weapon event packets.
 */
namespace Briletro
{
	public interface IJobWeaponMenuState
	{
		void Begin();

		void Update();

		void End();

		void OnPointerUpJobWeaponList(UIJobWeaponItemData data, LegacyUIJobWeaponItem.PushedButtonType pusshedButtonType);

		void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet);

		void OnRecvJobWeaponEvent(JobWeaponEvent packet);
	}
}
