/*
 * Unity layer indexes, each paired with a mask that is 1 shifted left by the index: Ground 8 gives
 * 256 and Chara 14 gives 16384. A mask made from several layers is their masks combined with |,
 * such as GroundMask | WallMask for 768.
 */
namespace Briletro
{
	public static class LayerNumber
	{
		public const int Default = 0;

		public const int DefaultMask = 1;

		public const int TransparentFX = 1;

		public const int TransparentFXMask = 2;

		public const int IgnoreRaycast = 2;

		public const int IgnoreRaycastMask = 4;

		public const int Water = 4;

		public const int WaterMask = 16;

		public const int UI = 5;

		public const int UIMask = 32;

		public const int Ground = 8;

		public const int GroundMask = 256;

		public const int Wall = 9;

		public const int WallMask = 512;

		public const int CharacterWall = 10;

		public const int CharacterWallMask = 1024;

		public const int Map = 11;

		public const int MapMask = 2048;

		public const int Effect = 12;

		public const int EffectMask = 4096;

		public const int Gimmick = 13;

		public const int GimmickMask = 8192;

		public const int Chara = 14;

		public const int CharaMask = 16384;

		public const int Edit = 15;

		public const int EditMask = 32768;

		/// <summary>
		/// Max is 32, one layer for each bit of an int mask.
		/// </summary>
		public const int Max = 32;

		public const int Nothing = 0;

		/// <summary>
		/// Everything is -1, which sets all 32 bits; Nothing is 0 and selects no layer.
		/// </summary>
		public const int Everything = -1;
	}
}
