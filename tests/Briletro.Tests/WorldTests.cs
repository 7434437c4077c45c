using System;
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
	}
}
