using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The room grid of housing. A cell is CELL_SIZE wide and high; the room's floor is centred
	/// on GRID_WORLD_POSITION. A cell is numbered (ObjPosNumber) x + z * X + y * X * Z for a
	/// room of X by Y by Z cells. A block's fine adjustment travels as three signed bytes.
	/// </summary>
	public static class HousingUtility
	{
		//! グリッドの大きさ
		public const float CELL_SIZE = 0.6f;

		//! ハウジングの部屋の中心(床)
		public static readonly Vector3 GRID_WORLD_POSITION = Vector3.zero;

		//! 部屋の高さ(セル)
		public const int ROOM_HEIGHT = 8;

		/// <summary>
		/// Grade 0 is the small room, 1 the medium and 2 (or more) the large.
		/// </summary>
		public static HousingRoomSizeFlag HousingRoomGradeToSizeFlag(byte grade)
		{
			switch (grade)
			{
			case 0:
				return HousingRoomSizeFlag.Small;
			case 1:
				return HousingRoomSizeFlag.Medium;
			default:
				return HousingRoomSizeFlag.Large;
			}
		}

		/// <summary>
		/// Cells per axis: 10, 15 or 20 square, ROOM_HEIGHT high.
		/// </summary>
		public static void GetRoomGridSize(HousingRoomSizeFlag roomSize, out int x, out int y, out int z)
		{
			switch (roomSize)
			{
			case HousingRoomSizeFlag.Large:
				x = z = 20;
				break;
			case HousingRoomSizeFlag.Medium:
				x = z = 15;
				break;
			default:
				x = z = 10;
				break;
			}
			y = ROOM_HEIGHT;
		}

		public static int GridPositionToObjPosNumber(HousingGridPosition pos, HousingGridPosition roomGridPos)
		{
			return GridPositionToObjPosNumber(pos.X, pos.Y, pos.Z, roomGridPos);
		}

		public static int GridPositionToObjPosNumber(int x, int y, int z, HousingGridPosition roomGridPos)
		{
			return x + z * roomGridPos.X + y * roomGridPos.X * roomGridPos.Z;
		}

		public static HousingGridPosition ObjPosNumberToGridPosition(int objPosNumber, HousingGridPosition roomGridPos)
		{
			int floorCells = roomGridPos.X * roomGridPos.Z;
			int rest = objPosNumber % floorCells;
			return new HousingGridPosition(rest % roomGridPos.X, objPosNumber / floorCells, rest / roomGridPos.X);
		}

		/// <summary>
		/// The corner (lowest x, y, z) of a cell, relative to GRID_WORLD_POSITION, in a room of
		/// x by y by z cells.
		/// </summary>
		public static Vector3 CalcPlace(HousingGridPosition pos, int x, int y, int z)
		{
			return new Vector3((pos.X - x * 0.5f) * CELL_SIZE, pos.Y * CELL_SIZE, (pos.Z - z * 0.5f) * CELL_SIZE);
		}

		/// <summary>
		/// From a block's corner cell to the middle of its floor: maxPos are the last cells of
		/// its shape on each axis, counted from 0.
		/// </summary>
		public static Vector3 CalcShapeOffsetPosition(int maxPosX, int maxPosY, int maxPosZ)
		{
			return new Vector3((maxPosX + 1) * CELL_SIZE * 0.5f, 0f, (maxPosZ + 1) * CELL_SIZE * 0.5f);
		}

		/// <summary>
		/// A missing or short list is no adjustment.
		/// </summary>
		public static void AdjustValuePacketToBlock(byte[] adjustList, out int x, out int y, out int z)
		{
			x = y = z = 0;
			if (adjustList == null || adjustList.Length < 3)
			{
				return;
			}
			x = (sbyte)adjustList[0];
			y = (sbyte)adjustList[1];
			z = (sbyte)adjustList[2];
		}

		public static byte[] AdjustValueBlockToPacket(int x, int y, int z)
		{
			return new byte[] { (byte)(sbyte)x, (byte)(sbyte)y, (byte)(sbyte)z };
		}

		/// <summary>
		/// Whether block (at its cell, as turned) lies wholly inside a room of roomGridPos cells:
		/// in a 10 by 10 room a 2 by 2 piece fits at x 8 but not at x 9.
		/// </summary>
		public static bool IsInsideRoom(HousingBlock block, HousingGridPosition roomGridPos)
		{
			HousingObjectShapeData shape = block.CalcRotateShape();
			HousingGridPosition pos = block.gridPos;
			return pos.X >= 0 && pos.Y >= 0 && pos.Z >= 0 &&
				pos.X + shape.maxPosX < roomGridPos.X &&
				pos.Y + shape.maxPosY < roomGridPos.Y &&
				pos.Z + shape.maxPosZ < roomGridPos.Z;
		}

		/// <summary>
		/// Whether the cells of a and b (as turned) share at least one cell.
		/// </summary>
		public static bool IsOverlapped(HousingBlock a, HousingBlock b)
		{
			HousingObjectShapeData sa = a.CalcRotateShape();
			HousingObjectShapeData sb = b.CalcRotateShape();
			return a.gridPos.X <= b.gridPos.X + sb.maxPosX && b.gridPos.X <= a.gridPos.X + sa.maxPosX &&
				a.gridPos.Y <= b.gridPos.Y + sb.maxPosY && b.gridPos.Y <= a.gridPos.Y + sa.maxPosY &&
				a.gridPos.Z <= b.gridPos.Z + sb.maxPosZ && b.gridPos.Z <= a.gridPos.Z + sa.maxPosZ;
		}

		/// <summary>
		/// A piece may be placed where it lies inside the room and on no cell of a placed block.
		/// </summary>
		public static bool CanPlaceBlock(HousingBlock block, System.Collections.Generic.List<HousingBlock> placed, HousingGridPosition roomGridPos)
		{
			if (!IsInsideRoom(block, roomGridPos))
			{
				return false;
			}
			for (int i = 0; i < placed.Count; i++)
			{
				if (IsOverlapped(block, placed[i]))
				{
					return false;
				}
			}
			return true;
		}
	}
}
