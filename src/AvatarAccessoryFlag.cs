namespace Briletro
{
	/// <summary>
	/// What the player may not adjust on an accessory.
	/// </summary>
	[System.Flags]
	public enum AvatarAccessoryFlag
	{
		None = 0,
		AdjustPositionLocked = 1 << 0,
		AdjustRotationLocked = 1 << 1,
		AdjustScaleLocked = 1 << 2,
		StandardPositionLocked = 1 << 3,
	}
}
