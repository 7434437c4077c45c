using System;
using Briletro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Briletro.Tests.FieldHarness;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// The field's shared context and the character commands that read it.
	[Collection("Engine")]
	public class FieldTests : IDisposable
	{
		public FieldTests()
		{
			EngineLoop.Reset();
			GameMainSingleton.UseInactive();
		}

		public void Dispose()
		{
			EngineLoop.Reset();
		}

		[Fact]
		public void ClockHandsTurnTheCharacterByTheDayNightTime()
		{
			var context = new FieldContext();
			var chara = new Character("clock");
			// 3:30:45 on the field: the hour hand steps by whole minutes, the minute hand by whole seconds.
			context.serverDateTime = new DateTime(2026, 1, 1, 3, 30, 45);

			var hour = new CharacterClockHourHandCommand(chara, context);
			hour.Start();
			Assert.Equal(360f - 3.5f * 30f, chara.Rotation.eulerAngles.y, 2);

			var minute = new CharacterClockMinuteHandCommand(chara, context);
			minute.Start();
			Assert.Equal(360f - 30.75f * 6f, chara.Rotation.eulerAngles.y, 2);

			// Update follows the clock as it moves on.
			context.serverDateTime = new DateTime(2026, 1, 1, 9, 0, 0);
			hour.Update();
			Assert.Equal(360f - 9f * 30f, chara.Rotation.eulerAngles.y, 2);
		}
	
		static FieldMain StartField()
		{
			return NewField(new FieldContext(), null);
		}

		[Fact]
		public void SideMenuSystemButtonEntersTheSystemMenuMode()
		{
			FieldMain field = StartField();
			FrameAndPostUpdate(field);
			Assert.Equal(FieldState.WalkNormal, field.GetState());

			// The side menu's System button opens the system menu.
			Assert.True(EngineLoop.Click(Find("SideMenuButton5")));
			for (int i = 0; i < 10; i++) FrameAndPostUpdate(field);
			Assert.Equal(FieldState.SystemMenuMode, field.GetState());

			// The system menu's item entry enters that item's mode.
			GameObject item = null;
			foreach (GameObject root in EngineLoop.rootObjects)
			{
				foreach (Text text in root.GetComponentsInChildren<Text>())
				{
					if (text.text == "アイテム" && text.GetComponentInParent<LegacyUITableViewCell>() != null) item = text.GetComponentInParent<LegacyUITableViewCell>().gameObject;
				}
			}
			EngineLoop.Click(item);
			for (int i = 0; i < 10; i++) FrameAndPostUpdate(field);
			Assert.Equal(FieldState.ItemMenuMode, field.GetState());
		}

		class Screen : IScene
		{
			public int updates;
			public int finishAfter = 2;
			public bool destroyed;
			public string received;
			public void Update() { updates++; }
			public bool IsFinished() { return updates >= finishAfter; }
			public void Destroy() { destroyed = true; }
			public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet) { received = "plain"; }
			public void OnRecvInventoryUpdateEventForHarvest(InventoryUpdateEvent packet) { received = "harvest"; }
		}

		[Fact]
		public void HostedScreenRunsUntilFinishedAndOtherModesWaitMeanwhile()
		{
			FieldMain field = StartField();
			FrameAndPostUpdate(field);
			var screen = new Screen();
			Assert.True(field.ChangeMode(FieldState.SkillMenuMode, screen));
			Assert.False(field.IsUIFieldControlEnabled());

			// A second menu is refused while the first runs, and its screen is destroyed.
			var refused = new Screen();
			Assert.False(field.ChangeMode(FieldState.ItemMenuMode, refused));
			Assert.True(refused.destroyed);
			Assert.False(field.sceneDirector.TransitionCommunityMenuMode());
			Assert.Equal(FieldState.SkillMenuMode, field.GetState());

			FrameAndPostUpdate(field);
			Assert.False(screen.destroyed);
			FrameAndPostUpdate(field);
			Assert.True(screen.destroyed);
			Assert.Null(field.GetModeScene());
			FrameAndPostUpdate(field);
			Assert.Equal(FieldState.WalkNormal, field.GetState());
			Assert.True(field.IsUIFieldControlEnabled());
		}

		[Fact]
		public void EventGoesToTheHandlerNamedAfterItsTrade()
		{
			var screen = new Screen();
			var packet = new InventoryUpdateEvent();
			packet.tradeType = TradeType.Harvest;
			Assert.True(FieldNetwork.HandTo(screen, packet));
			Assert.Equal("harvest", screen.received);

			// A trade without a handler of its own goes to the plain one.
			packet.tradeType = TradeType.DropChest;
			Assert.True(FieldNetwork.HandTo(screen, packet));
			Assert.Equal("plain", screen.received);

			Assert.False(FieldNetwork.HandTo(new object(), packet));
		}
	}
}
