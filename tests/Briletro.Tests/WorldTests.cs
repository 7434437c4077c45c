using System;
using System.Collections.Generic;
using System.IO;
using Briletro;
using UnityEngine;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// The field's triggers: a character stepping into one fires it.
	[Collection("Engine")]
	public class WorldTests : IDisposable
	{
		public WorldTests()
		{
			EngineLoop.Reset();
			GameMainSingleton.UseInactive();
		}

		public void Dispose()
		{
			EngineLoop.Reset();
		}

		[Fact]
		public void SteppingIntoTheTurnedHousingWarpBoxAsksForTheRoom()
		{
			var context = new FieldContext();
			var field = new FieldMain(context);
			// A 0.6 box at (10, 0, 0) turned by 45 degrees: its corners reach 0.6 * sqrt(2) along x, and
			// along the diagonal its face is at 0.6.
			var warp = new HousingWarpTrigger(field, new Vector3(10f, 0f, 0f), 45f);
			warp.SetWarpRoomId(77, 5, 2);
			context.triggerManager.Add(warp);
			var chara = new Character("visitor");

			chara.Position = new Vector3(10.55f, 0f, 0.55f);
			context.triggerManager.Update(chara);
			Assert.Equal(FieldMain.MapChangeRequest.None, field.mapChangeRequest);

			chara.Position = new Vector3(10.75f, 0f, 0f);
			context.triggerManager.Update(chara);
			Assert.Equal(FieldMain.MapChangeRequest.HousingRoom, field.mapChangeRequest);
			Assert.Equal(5, field.mapChangeHousingRoomId);
			Assert.Equal(2, field.mapChangeHousingPortalId);
			Assert.Equal(0, field.mapChangeHousingCharacterId);
		}

		[Fact]
		public void RouteTableTakesTheCheapestWayAndListsItGoalFirst()
		{
			var stream = new MemoryStream();
			var writer = new BinaryWriter(stream);
			// Map 1 links to 2 (cost 1) and straight to 3 (cost 5); 2 links to 3 (cost 1); 3 back to 1.
			int[,] links = { { 1, 1, 2 }, { 1, 5, 3 }, { 2, 1, 3 }, { 3, 1, 1 } };
			writer.Write(0);
			writer.Write(1);
			writer.Write(links.GetLength(0));
			for (int i = 0; i < links.GetLength(0); i++)
			{
				writer.Write(links[i, 0]);
				writer.Write((byte)0);
				writer.Write((byte)links[i, 1]);
				writer.Write(links[i, 2]);
			}
			var routes = new RouteTableManager();
			Assert.True(routes.LoadBinary(stream.ToArray()));

			Assert.True(routes.GetRoute(1, 3, out List<int> route));
			Assert.Equal(new[] { 3, 2, 1 }, route);
			Assert.False(routes.GetRoute(9, 3, out route));
		}
	
		[Fact]
		public void TheStickRunsTheLeaderIntoTheMapTriggerWhichRunsTheMapScript()
		{
			ResourceManager.Initialize();
			ScriptManager.Initialize();
			try
			{
				var context = new FieldContext();
				var field = new FieldMain(context);
				field.Start();
				// The field's own leader, there from its start.
				Character leader = field.GetLeaderCharacter();
				// map/1/trigger: map trigger 1 at (5, 0, 0), radius 1.
				field.LoadMap(1);
				Assert.Equal(1, field.mapManager.mapId);
				Assert.NotNull(context.triggerManager.GetByIdWithType(1, MapTriggerType.Map));

				// The stick: a drag on the left half of the field's touch panel, 100 pixels right, held.
				GameObject panel = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD).canvasTransform.Find("TouchPanel").gameObject;
				EngineLoop.DragHold(panel, new Vector2(320f, 360f), new Vector2(100f, 0f));
				bool ran = false;
				for (int i = 0; i < 60 && !ran; i++)
				{
					EngineLoop.Frame();
					ResourceManager.Update();
					field.Update();
					ScriptManager.Update();
					ran = field.mapScriptPlayer.IsRun();
				}
				Assert.True(ran);
				Assert.True(Vector3.Distance(leader.Position, new Vector3(5f, 0f, 0f)) <= 1f);
				EngineLoop.PointerUp();

				// The script waits a second, then ends.
				for (int i = 0; i < 60 && field.mapScriptPlayer.IsRun(); i++)
				{
					EngineLoop.Frame();
					ResourceManager.Update();
					field.Update();
					ScriptManager.Update();
				}
				Assert.False(field.mapScriptPlayer.IsRun());
				Assert.Equal(CharacterMotionStateType.Idle, leader.GetMotionState());
			}
			finally
			{
				ScriptManager.Terminate();
				ResourceManager.Terminate();
			}
		}

		[Fact]
		public void OnMap1APartyMemberFollowsTheLeaderRoundTheMapsWallByItsWaypoints()
		{
			ResourceManager.Initialize();
			try
			{
				var context = new FieldContext();
				var field = new FieldMain(context);
				field.Start();
				// map/1/wall stands at x 3..3.4, z -2..2; system/waypoint/1.bin goes round its end at z 3.
				field.LoadMap(1);
				Character leader = field.GetLeaderCharacter();
				leader.Position = new Vector3(5f, 0f, 0f);
				var member = new Character("Mio");
				member.IsMy = true;
				context.characterManager.AddCharacter(member);

				float maxZ = 0f;
				for (int i = 0; i < 200; i++)
				{
					EngineLoop.Frame();
					ResourceManager.Update();
					field.Update();
					maxZ = Mathf.Max(maxZ, member.Position.z);
				}
				Assert.True(maxZ > 2.5f);
				Assert.True(Vector3.Distance(member.Position, leader.Position) <= CharacterTraceDecision.trackLength + 0.5f);
			}
			finally
			{
				ResourceManager.Terminate();
			}
		}

		[Fact]
		public void TheDuelReturnPointComesBackOnlyOnTheDuelMap()
		{
			var pvp = new PvPManager(new FieldContext());
			var player = new Character("duelist");
			player.Position = new Vector3(1f, 2f, 3f);
			player.Rotation = Quaternion.Euler(0f, 90f, 0f);
			pvp.SetWarpInfoForDuel(5, player);
			// The battle start is reported once until the flags are reset.
			Assert.True(pvp.SetPvPBattleStart());
			Assert.False(pvp.SetPvPBattleStart());
			Assert.False(pvp.IsPvPValid());
			pvp.Save();

			var map = new MapManager();
			map.mapId = 63;
			var back = new PvPManager(new FieldContext());
			back.Load(map);
			back.GetWarpInfo(out int mapId, out Vector3 position, out float rotation);
			Assert.Equal(5, mapId);
			Assert.Equal(new Vector3(1f, 2f, 3f), position);
			Assert.Equal(90f, rotation, 3);
			Assert.True(back.IsPvPActive());

			// Any other map drops the saved point.
			map.mapId = 1;
			back.Load(map);
			back.GetWarpInfo(out mapId, out position, out rotation);
			Assert.Equal(0, mapId);
			Assert.False(back.IsPvPActive());
			Assert.True(back.IsPvPValid());
		}
	}
}
