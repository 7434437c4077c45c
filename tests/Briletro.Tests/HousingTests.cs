using System;
using Briletro;
using UnityEngine;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// Housing: the room grid and the room's entry lock.
	[Collection("Engine")]
	public class HousingTests : IDisposable
	{
		public HousingTests()
		{
			EngineLoop.Reset();
		}

		public void Dispose()
		{
			EngineLoop.Reset();
		}

		[Fact]
		public void CellNumberRoundTripsAndCountsLayerByLayer()
		{
			// Grade 1 is the medium room: 15 by 15 cells across, 8 high.
			var room = new HousingGridPosition((byte)1);
			Assert.Equal(new[] { 15, 8, 15 }, new[] { room.X, room.Y, room.Z });

			int number = HousingUtility.GridPositionToObjPosNumber(new HousingGridPosition(3, 2, 4), room);
			Assert.Equal(3 + 4 * 15 + 2 * 15 * 15, number);
			HousingGridPosition back = HousingUtility.ObjPosNumberToGridPosition(number, room);
			Assert.Equal(new[] { 3, 2, 4 }, new[] { back.X, back.Y, back.Z });

			// The room is centred: cell (0, 0, 0) starts half the room to the left and front.
			Assert.Equal(new Vector3(-4.5f, 0f, -4.5f), HousingUtility.CalcPlace(new HousingGridPosition(0, 0, 0), room.X, room.Y, room.Z));
		}

		[Fact]
		public void AdjustmentTravelsAsSignedBytesAndAShortListIsNone()
		{
			byte[] packet = HousingUtility.AdjustValueBlockToPacket(-3, 0, 120);
			HousingUtility.AdjustValuePacketToBlock(packet, out int x, out int y, out int z);
			Assert.Equal(new[] { -3, 0, 120 }, new[] { x, y, z });

			HousingUtility.AdjustValuePacketToBlock(new byte[] { 5 }, out x, out y, out z);
			Assert.Equal(new[] { 0, 0, 0 }, new[] { x, y, z });
		}

		[Fact]
		public void LockMenuShowsTheSameLocksAfterARoundTripOfItsFlag()
		{
			UICanvas canvas = UICanvasManager.getInstance().getCanvas(26);
			var menu = new LegacyUIRoomingLockMenu(canvas.canvasTransform as RectTransform, new LegacyUICreator(), new FieldMessageResource());

			menu.SetLockFlag(HousingEnterFlag.All);
			Assert.True(menu.GetUILockValue(LegacyUIRoomingLockMenu.LockType.All));
			Assert.False(menu.GetUILockValue(LegacyUIRoomingLockMenu.LockType.Friend));
			Assert.Equal(HousingEnterFlag.All, menu.GetCurrentEnterFlag());

			menu.SetLockFlag(HousingEnterFlag.Friend | HousingEnterFlag.Bond);
			Assert.False(menu.GetUILockValue(LegacyUIRoomingLockMenu.LockType.All));
			Assert.True(menu.GetUILockValue(LegacyUIRoomingLockMenu.LockType.Bond));
			Assert.Equal(HousingEnterFlag.Friend | HousingEnterFlag.Bond, menu.GetCurrentEnterFlag());

			menu.SetLockFlag(HousingEnterFlag.Free);
			Assert.Equal(HousingEnterFlag.Free, menu.GetCurrentEnterFlag());
		}
	
		[Fact]
		public void VisitAppliesTheRoomOnlyOnceAllItsPartsHaveArrived()
		{
			ResourceManager.Initialize();
			var housing = new HousingManager();
			Assert.True(housing.StartHousingVisit(7));
			housing.OnRecvTryEnterHouseRoomEvent(new TryEnterHouseRoomEvent { Result = EnterHouseRoomResult.Success });
			Assert.True(housing.IsVisitMode());
			Assert.False(housing.StartHousingEdit(7));

			var room = new HousingEditRoomParameter { RoomId = 3, RoomGrade = 0, RoomName = "Den", EntranceRoom = false };
			housing.OnRecvEnterRoomEvent(new EnterRoomEvent { RoomData = room, NextRooms = new[] { 0, 0, 0, 0 }, RoomPacketNum = 1 });
			Assert.False(housing.CanApply());
			housing.OnRecvHousingRoomDividedTransEvent(new HousingRoomDividedTransEvent { ObjectDatas = new HousingEditObjectParameter[0] });
			Assert.True(housing.CanApply());

			var place = new UIFieldMiniMapNameFrame();
			housing.StartApply();
			housing.Apply(place, GlobalData.masterDatas);
			Assert.False(housing.CanApply());
			Assert.Equal("Den", place.placeName);
			Assert.Equal(3, housing.GetHousingData().currentRoomId);
			Assert.Equal(HousingRoomSizeFlag.Small, housing.GetHousingData().roomSize);

			housing.EndHousing();
			Assert.False(housing.IsActive());
			ResourceManager.Terminate();
		}
	}
}
