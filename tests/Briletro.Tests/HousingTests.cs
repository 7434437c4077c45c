using System;
using System.Diagnostics;
using System.Threading;
using Briletro;
using UnityEngine;
using Xunit;
using static Briletro.Tests.FieldHarness;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// Housing: the room grid and the room's entry lock; editing a room through the editor and the
	/// game server stand-in, and where a piece may be placed.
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

			// Cells are numbered along X first, then Z, then Y layer by layer: (3, 2, 4) in the 15
			// by 15 room is 3 + 4 * 15 + 2 * 225 = 513, and ObjPosNumberToGridPosition must undo
			// that same order.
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
			// The test only passes if each byte is read back as signed: -3 returns as -3, and 120
			// stays inside the signed byte range of -128 to 127.
			byte[] packet = HousingUtility.AdjustValueBlockToPacket(-3, 0, 120);
			HousingUtility.AdjustValuePacketToBlock(packet, out int x, out int y, out int z);
			Assert.Equal(new[] { -3, 0, 120 }, new[] { x, y, z });

			// One byte is too short to hold three values; the reader then reports 0 for all three
			// instead of failing.
			HousingUtility.AdjustValuePacketToBlock(new byte[] { 5 }, out x, out y, out z);
			Assert.Equal(new[] { 0, 0, 0 }, new[] { x, y, z });
		}

		[Fact]
		public void LockMenuShowsTheSameLocksAfterARoundTripOfItsFlag()
		{
			UICanvas canvas = UICanvasManager.getInstance().getCanvas(26);
			var menu = new LegacyUIRoomingLockMenu(canvas.canvasTransform as RectTransform, new LegacyUICreator(), new FieldMessageResource());

			// The menu turns the All lock on alone, and reading its locks back gives All again.
			menu.SetLockFlag(HousingEnterFlag.All);
			Assert.True(menu.GetUILockValue(LegacyUIRoomingLockMenu.LockType.All));
			Assert.False(menu.GetUILockValue(LegacyUIRoomingLockMenu.LockType.Friend));
			Assert.Equal(HousingEnterFlag.All, menu.GetCurrentEnterFlag());

			// Two combined flags turn on their own two locks and turn All off; GetCurrentEnterFlag
			// rebuilds the same OR of both.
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
			// HousingManager runs here without a field or server: each reply is handed straight to
			// its OnRecv method.
			ResourceManager.Initialize();
			var housing = new HousingManager();
			Assert.True(housing.StartHousingVisit(7));
			housing.OnRecvTryEnterHouseRoomEvent(new TryEnterHouseRoomEvent { Result = EnterHouseRoomResult.Success });
			Assert.True(housing.IsVisitMode());
			Assert.False(housing.StartHousingEdit(7));

			var room = new HousingEditRoomParameter { RoomId = 3, RoomGrade = 0, RoomName = "Den", EntranceRoom = false };
			// RoomPacketNum 1 announces one divided packet to follow, so CanApply stays false
			// until that HousingRoomDividedTransEvent arrives, even though it carries no objects.
			housing.OnRecvEnterRoomEvent(new EnterRoomEvent { RoomData = room, NextRooms = new[] { 0, 0, 0, 0 }, RoomPacketNum = 1 });
			Assert.False(housing.CanApply());
			housing.OnRecvHousingRoomDividedTransEvent(new HousingRoomDividedTransEvent { ObjectDatas = new HousingEditObjectParameter[0] });
			Assert.True(housing.CanApply());

			var place = new UIFieldMiniMapNameFrame();
			// Applying consumes the received room: CanApply turns false again, the minimap frame
			// takes the room's name, and grade 0 becomes the Small size.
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

		// Runs frames (the resource loads, the UI, the field and GameMain's post-updates) until done() or ten seconds.
		static void Run(FieldMain field, Func<bool> done)
		{
			var postUpdateables = (System.Collections.Generic.List<IPostUpdateable>)typeof(GameMain).GetField("_postUpdateables", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameMain.Instance);
			var clock = Stopwatch.StartNew();
			// Reaching the ten-second bound ends the loop without failing the test; a timeout
			// shows up as the caller's next assertion failing.
			while (!done() && clock.ElapsedMilliseconds < 10000)
			{
				EngineLoop.Frame();
				ResourceManager.Update();
				UIGlobal.uiManager.update();
				field.Update();
				// ToArray takes a snapshot, so a PostUpdate that adds to or removes from the list
				// does not break the foreach, which throws on a modified List.
				foreach (IPostUpdateable postUpdateable in postUpdateables.ToArray()) postUpdateable.PostUpdate();
				Thread.Sleep(2);
			}
		}

		[Fact]
		public void RoomIsEnteredForEditingGetsAPieceAndIsSavedThenLeft()
		{
			GameMainSingleton.UseInactive();
			var server = StartServer();
			// The client is created before the try so the finally block can destroy it even when
			// Connect throws.
			var client = new NetworkClient();
			try
			{
				Connect(server, client);
				FieldMain field = NewField(new FieldContext { sendBuffer = new NetworkCommandBuffer(client) }, client);
				Run(field, () => field.GetState() == FieldState.WalkNormal);
				HousingManager housing = field.fieldContext.housingManager;

				// The own room 1, entered for editing: the enter-room request, answered with the room.
				Assert.True(housing.StartHousingEdit(7));
				field.MapChangeForHousingRoom(7, 1, 0);
				Assert.True(field.sceneDirector.TransitionHousingEditMode());
				// The room answer arrives over several frames, so edit mode is checked only after
				// the editor's SelectBlockButton is shown.
				Run(field, () => Find("SelectBlockButton") != null);
				Assert.True(housing.IsEditMode());
				HousingData room = housing.GetHousingData();
				// The count before placing is kept so the new piece can be found at that index
				// once the list grows.
				int blocks = room.instancedBlockList.Count;

				// The first piece held (object 100, three of them), placed on the middle of the floor.
				EngineLoop.Click(Find("SelectBlockButton"));
				Run(field, () => Find("BlockListItem0") != null);
				EngineLoop.Click(Find("BlockListItem0"));
				Run(field, () => Find("Floor") != null);
				EngineLoop.Click(Find("Floor"));
				Run(field, () => room.instancedBlockList.Count > blocks);
				HousingBlock placed = room.instancedBlockList[blocks];
				Assert.Equal(new[] { 100, 5, 0, 5 }, new[] { placed.objectId, placed.gridPos.X, placed.gridPos.Y, placed.gridPos.Z });

				// Saved: the server's answer puts the editor back to walking; leaving ends the housing.
				EngineLoop.Click(Find("ExitButton"));
				Run(field, () => Find("PopupButton1") != null);
				EngineLoop.Click(Find("PopupButton1"));
				var main = (HousingEditMain)field.GetModeScene();
				Run(field, () => main.GetStateManager().GetStateId() == HousingStateManager.EditStateId.WalkThrow);
				Assert.Equal(2, server.Answered);
				EngineLoop.Click(Find("ExitButton"));
				Run(field, () => field.GetState() == FieldState.WalkNormal);
				Assert.False(housing.IsActive());
			}
			finally
			{
				// This cleanup runs even when an assertion fails, so the next test in the Engine
				// collection does not start with a live client, server or resource manager.
				client.Destroy();
				server.Stop();
				ResourceManager.Terminate();
			}
		}

		/// <summary>
		/// maxPosX and maxPosZ give a piece's last cell offset, so 1 spans two cells; rotY 1 is a
		/// quarter turn that swaps the X and Z extents.
		/// </summary>
		static HousingBlock Piece(int maxX, int maxZ, int x, int z, int rotY)
		{
			var data = new HousingObjectData { id = 100, shapeData = new HousingObjectShapeData { maxPosX = maxX, maxPosY = 0, maxPosZ = maxZ } };
			var block = new HousingBlock(new HousingBlockResources(), 100, data, 0, Vector3.zero, new HousingGridPosition(HousingRoomSizeFlag.Small), HousingBlock.GameMode.Edit);
			block.SetGridPosition(new HousingGridPosition(x, 0, z));
			block.SetRotation(rotY);
			return block;
		}

		[Fact]
		public void PieceFitsOnlyInsideTheRoomAndOnCellsNoOtherTakes()
		{
			var room = new HousingGridPosition(HousingRoomSizeFlag.Small);
			var placed = new System.Collections.Generic.List<HousingBlock>();

			// A 2 by 1 piece (x by z) in the 10 by 10 room: it fits up to x 8; turned a quarter it is 1 by 2.
			Assert.True(HousingUtility.CanPlaceBlock(Piece(1, 0, 8, 9, 0), placed, room));
			// At x 9 the piece would cover x 9 and 10, past the last column 9. Turned, at (9, 0)
			// it covers z 0 and 1 and fits, but at (0, 9) it would reach z 10.
			Assert.False(HousingUtility.CanPlaceBlock(Piece(1, 0, 9, 0, 0), placed, room));
			Assert.True(HousingUtility.CanPlaceBlock(Piece(1, 0, 9, 0, 1), placed, room));
			Assert.False(HousingUtility.CanPlaceBlock(Piece(1, 0, 0, 9, 1), placed, room));
			Assert.False(HousingUtility.CanPlaceBlock(Piece(0, 0, -1, 0, 0), placed, room));

			// Beside a placed piece it fits, on one of its cells it does not.
			placed.Add(Piece(1, 1, 4, 4, 0));
			// The placed 2 by 2 piece at (4, 4) covers x 4 to 5 and z 4 to 5. (6, 4) and (4, 3)
			// are just outside it, (5, 5) is its far corner, and a 2 by 1 piece at (3, 5) reaches
			// (4, 5).
			Assert.True(HousingUtility.CanPlaceBlock(Piece(0, 0, 6, 4, 0), placed, room));
			Assert.True(HousingUtility.CanPlaceBlock(Piece(0, 0, 4, 3, 0), placed, room));
			Assert.False(HousingUtility.CanPlaceBlock(Piece(0, 0, 5, 5, 0), placed, room));
			Assert.False(HousingUtility.CanPlaceBlock(Piece(1, 0, 3, 5, 0), placed, room));
		}
	}
}
