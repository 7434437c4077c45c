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
	}
}
