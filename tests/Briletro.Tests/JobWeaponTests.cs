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

	// Job weapon menu: the rules its lists rest on.
	[Collection("Engine")]
	public class JobWeaponTests : IDisposable
	{
		public JobWeaponTests()
		{
			EngineLoop.Reset();
			GameMainSingleton.UseInactive();
		}

		public void Dispose()
		{
			EngineLoop.Reset();
		}

		[Fact]
		public void QuestModeWaitsForTheServersJobListThenOpensTheQuestList()
		{
			var settings = Path.Combine(Path.GetTempPath(), "briletro-gameserver-" + Guid.NewGuid().ToString("N") + ".json");
			File.WriteAllText(settings, "{ \"host\": \"127.0.0.1\", \"port\": 0, \"replies\": "
				+ System.Text.Json.JsonSerializer.Serialize(Path.Combine(AppContext.BaseDirectory, "replies.json")) + " }");
			var server = new StandInServer(settings);
			File.Delete(settings);
			server.Start();
			try
			{
				var client = new NetworkClient();
				client.Connect("127.0.0.1:" + server.Port, NetworkProtocol.Tcp);
				var until = DateTime.UtcNow.AddSeconds(10);
				while (!client.peer.Connected && client.peer.IsConnect && DateTime.UtcNow < until) { client.peer.Receive(); Thread.Sleep(5); }

				SoundManager.Initialize();
				ResourceManager.Initialize();
				UICanvasManager.getInstance().deleteAll();
				UIGlobal.uiManager = new UIManager();
				var context = new FieldContext { sendBuffer = new NetworkCommandBuffer(client) };
				var field = new FieldMain(context);
				field.Start(client);
				context.connectingIcon = new LegacyUIConnectingIcon(UICanvasManager.getInstance().getCanvas(0).canvasTransform);
				Action frame = () => { EngineLoop.Frame(); UIGlobal.uiManager.update(); field.Update(); };
				frame();

				var save = new SaveData();
				save.characterDatas.Add(new CharacterData());
				var user = new UserData();
				var master = new MasterDatas();
				Assert.True(master.Load());
				GlobalData.saveData = save;
				GlobalData.userData = user;
				GlobalData.masterDatas = master;
				Assert.True(field.sceneDirector.TransitionJobWeaponQuestMode());
				var menu = (JobWeaponMenuMain)field.GetModeScene();
				Assert.True(save.GetPlayer().status.jobData.updateJobList);

				// The stand-in's JobList reply clears the flag; the menu then builds its side panel
				// and opens the job weapon quest list.
				until = DateTime.UtcNow.AddSeconds(10);
				while (save.GetPlayer().status.jobData.updateJobList && DateTime.UtcNow < until) { frame(); Thread.Sleep(5); }
				Assert.False(save.GetPlayer().status.jobData.updateJobList);
				frame();
				frame();
				Assert.Equal(FieldState.JobWeaponMenuMode, field.GetState());
				Assert.False(menu.IsFinished());
				ImproveUISidePanel panel = context.uiField.uiImproveSidePanel.GetCurrentSidePanel();
				Assert.NotNull(panel.GetMenuButton(4));	// 進化クエスト (quest list)
				Assert.Null(panel.GetMenuButton(1));	// no build in quest mode
				client.Destroy();
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void BuildUpNeedsTheWeaponsBuildupAndItsZellCost()
		{
			var master = new MasterDatas();
			master.masterJobWeaponItemData.records = new[] { new JobWeaponItemData { id = 100, needBuildup = 1, costZell = 500 } };
			var user = new UserData();
			var save = new SaveData();
			save.characterDatas.Add(new CharacterData());
			var list = new UIJobWeaponDataList(master, user, save);
			var weapon = new UIJobWeaponItemData(new UniqueItemData { buildup = 1 }, new ItemData { id = 100 }) { isHave = true };

			user.inventory.gold.Add(499);
			Assert.False(list.GetIsBuildUp(weapon));
			user.inventory.gold.Add(1);
			Assert.True(list.GetIsBuildUp(weapon));

			weapon.uniqueData.buildup = 0;
			Assert.False(list.GetIsBuildUp(weapon));
		}
	}
}
