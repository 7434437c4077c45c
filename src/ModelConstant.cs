namespace Briletro
{
	/// <summary>
	/// モデルの定数
	/// </summary>
	public static class ModelConstant
	{
		/// <summary>
		/// Name prefixes of the physics bones: 0 top, 1 bottom, 2 head, 3 hair, 4 hand, 5 front
		/// hair, 6 back hair, 7 ears and tail, 8 accessory, 9 breast (children of a top bone).
		/// </summary>
		public static readonly string[] PhysicsBoneNames = new string[]
		{
			"PB_Top",
			"PB_Bottom",
			"PB_Head",
			"PB_Hair",
			"PB_Hand",
			"PB_FrontHair",
			"PB_BackHair",
			"PB_AddHair",
			"PB_Acce",
			"PB_Bust",
		};
	}
}
