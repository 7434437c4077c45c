using System;
using Briletro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Briletro.Tests.FieldHarness;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	// Ride menu: the server's ride list (CharacterRideEvent) fills the user's rides, and the ride
	// list (UIRideDataList) shows them through its filter.
	[Collection("Engine")]
	public class RideTests : IDisposable
	{
		public RideTests()
		{
			EngineLoop.Reset();
			GameMainSingleton.UseInactive();
		}

		public void Dispose()
		{
			EngineLoop.Reset();
		}

		[Fact]
		public void RideStartAsksToMountTheActiveRideAndTheFieldWalksAgainOnTheServersReply()
		{
			var server = StartServer();
			try
			{
				var client = Connect(server);
				var context = new FieldContext { sendBuffer = new NetworkCommandBuffer(client) };
				FieldMain field = StartField(context, client);

				var user = new UserData();
				user.rideList.FromPacket(new CharacterRideEvent { RideList = new[] { new CharacterRideParameter { RideMasterId = 1, Level = 1, RideActive = true } } });
				GlobalData.saveData = new SaveData();
				GlobalData.userData = user;
				Assert.True(field.sceneDirector.TransitionRideStartMode());
				var rideStart = (RideStartMain)field.GetModeScene();

				// The stand-in answers the start request with StartRiding / Success; the field hands it
				// to the screen, which finishes, and the field returns to walking.
				Poll(() => { Frame(field); return field.GetState() == FieldState.WalkNormal; });
				Assert.True(rideStart.IsFinished());
				Assert.Equal(FieldState.WalkNormal, field.GetState());
				Assert.True(server.Answered >= 1);
				client.Destroy();
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void RideMenuSwitchesTheMountAndLimitBreaksOneOnTheServersReplies()
		{
			var server = StartServer();
			try
			{
				var client = Connect(server);
				var context = new FieldContext { sendBuffer = new NetworkCommandBuffer(client) };
				FieldMain field = StartField(context, client);
				var master = new MasterDatas();
				Assert.True(master.Load());
				var save = new SaveData();
				save.characterDatas.Add(new CharacterData());
				var user = new UserData();
				user.inventory.bag.items = new[] { new UniqueItemData { uniqueId = 5, itemId = 40001, stack = 5 } };	// Iron Ore
				user.inventory.bag.itemNum = 1;
				user.inventory.gold.money = 100000;

				// Nothing in the files enters the ride menu: it is started here and takes the field's replies.
				var menu = new RideMenuMain();
				menu.Start(context, context.messageResource, new LegacyUICreator(), master, save, user);
				field.netField.AddReceiver(menu);
				Func<string, Text> frameUntil = text => { Poll(() => { Frame(field); menu.Update(); return Shown(text) != null; }); return Shown(text); };

				// The stand-in's ride list; a tap selects Mountain Goat, a second presses its 切り替え, and the
				// SetActive reply makes it the mount.
				GameObject row = frameUntil("Mountain Goat  ランク2  Lv1 切り替え").transform.parent.gameObject;
				EngineLoop.Click(row);
				Frame(field); menu.Update();
				EngineLoop.Click(row);
				Assert.NotNull(frameUntil("Mountain Goat  ランク2  Lv1 装備中"));
				Assert.NotNull(Shown("Plains Horse  ランク1  Lv1 切り替え"));

				// 限界突破 of the first ride: its button, the confirmation, the trade window's はい, the server's reply.
				EngineLoop.Click(Find("SideMenuButton2"));
				Assert.NotNull(frameUntil("1000 Z"));	// its cost, beside Iron Ore ×3
				Assert.NotNull(Shown("限界突破 0"));
				for (int i = 0; i < 5; i++) { Frame(field); menu.Update(); }	// the info panel opens
				EngineLoop.Click(Shown("限界突破する").transform.parent.gameObject);
				Assert.NotNull(frameUntil("Plains Horseを限界突破しますか?"));	// its cost on the lines below
				EngineLoop.Click(Find("PopupButton1"));
				Assert.NotNull(frameUntil("- Iron Ore x3"));
				EngineLoop.ClickAt(EngineLoop.ScreenPointOf(Shown("はい").gameObject));
				Assert.NotNull(frameUntil("Plains Horseの限界突破に成功しました"));
				Assert.NotNull(Shown("限界突破 1"));
				client.Destroy();
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void RideHarvestIconShowsWhileTheHarvestLastsAndTheTimerEndsAtItsLimit()
		{
			var context = new FieldContext();
			FieldMain field = StartField(context, null);
			context.serverDateTime = new DateTime(2026, 12, 14, 10, 0, 0);
			var harvest = new RideHarvestInfo { timeLimit = context.serverDateTime.AddMinutes(3) };
			var timer = new RideHarvestTimerCommand(harvest, context, field.fieldResource);

			timer.Start();
			Assert.True(context.uiField.uiRideHarvestIcon.IsActive());
			context.serverDateTime = context.serverDateTime.AddMinutes(2);
			timer.Update();
			Assert.True(timer.IsRun());

			context.serverDateTime = harvest.timeLimit;
			timer.Update();
			Assert.False(timer.IsRun());
			Assert.False(context.uiField.uiRideHarvestIcon.IsActive());
		}

		[Fact]
		public void HeldRideFromTheServerListIsShownAndFilteredAsHeld()
		{
			var masterDatas = new MasterDatas();
			Assert.True(masterDatas.Load());
			var ride = masterDatas.masterRideCharacterData.records[0];

			var userData = new UserData();
			var packet = new CharacterRideEvent();
			packet.Operation = CharacterRideOperationCode.GetCharacterList;
			packet.RideList = new[] { new CharacterRideParameter { RideMasterId = ride.id, Level = 1, RideActive = true } };
			userData.rideList.FromPacket(packet);
			Assert.False(userData.rideList.IsSyncRequired());

			var list = new UIRideDataList();
			list.SetListType(UIRideDataList.ListType.Ride);
			list.InitDataList(masterDatas, null, userData);
			var row = Assert.Single(list.dataList);
			Assert.True(row.hasRide);
			Assert.True(row.equipped);
			Assert.Equal(ride.rarity, row.rideGrowth.rank);

			list.SetFilterList(new[] { new SortFilterTypeData((int)LegacyUISortFilterRide.RideFilterType.NotHolding, (int)LegacyUISortFilterRide.FilterGroup.Holding, "") });
			list.InitDataList(masterDatas, null, userData);
			Assert.Empty(list.dataList);
		}
	}
}
