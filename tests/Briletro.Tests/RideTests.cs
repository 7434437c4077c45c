using System;
using System.IO;
using System.Threading;
using Briletro;
using Briletro.GameServer;
using UnityEngine;
using Xunit;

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

		static FieldMain StartField(FieldContext context, NetworkClient client)
		{
			SoundManager.Initialize();
			ResourceManager.Initialize();
			UICanvasManager.getInstance().deleteAll();
			UIGlobal.uiManager = new UIManager();
			var field = new FieldMain(context);
			field.Start(client);
			context.connectingIcon = new LegacyUIConnectingIcon(UICanvasManager.getInstance().getCanvas(0).canvasTransform);
			Frame(field);
			return field;
		}

		static void Frame(FieldMain field)
		{
			EngineLoop.Frame();
			UIGlobal.uiManager.update();
			field.Update();
		}

		static StandInServer StartServer()
		{
			var settings = Path.Combine(Path.GetTempPath(), "briletro-gameserver-" + Guid.NewGuid().ToString("N") + ".json");
			File.WriteAllText(settings, "{ \"host\": \"127.0.0.1\", \"port\": 0, \"replies\": "
				+ System.Text.Json.JsonSerializer.Serialize(Path.Combine(AppContext.BaseDirectory, "replies.json")) + " }");
			var server = new StandInServer(settings);
			File.Delete(settings);
			server.Start();
			return server;
		}

		static void Poll(Func<bool> done)
		{
			var until = DateTime.UtcNow.AddSeconds(10);
			while (!done() && DateTime.UtcNow < until) Thread.Sleep(5);
		}

		[Fact]
		public void RideStartAsksToMountTheActiveRideAndTheFieldWalksAgainOnTheServersReply()
		{
			var server = StartServer();
			try
			{
				var client = new NetworkClient();
				client.Connect("127.0.0.1:" + server.Port, NetworkProtocol.Tcp);
				Poll(() => { client.peer.Receive(); return !client.peer.IsConnect || client.peer.Connected; });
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
