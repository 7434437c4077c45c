namespace Briletro
{
	/// <summary>
	/// An accessory's attachment (bone and per-gender transform, as AvatarEquipData) and the
	/// adjustments it locks.
	/// </summary>
	public class AvatarAccessoryData : AvatarEquipData
	{
		public AvatarAccessoryFlag flags;
	}
}
