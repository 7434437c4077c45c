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

	[Collection("Engine")]
	public class TitleTests
	{
		class EntryPoint : MonoBehaviour { }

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

		[Fact]
		public void LoginControllerConnectsSendsTheLoginAndReadsTheLoginEvent()
		{
			EngineLoop.Reset();
			// Not GameMain: its singleton stays null once one has been destroyed (StartTests needs it).
			Hardware.Initialize(new HardwareInitParam { entryPoint = new GameObject("Main").AddComponent<EntryPoint>() });
			var server = StartServer();
			try
			{
				var config = new GameConfigData();
				var auth = new Authenticate();
				auth.Initialize(config, Language.Japanese);
				var login = new NetworkControllerLogin();
				login.StartLogin(new NetworkClient(), new ServerDestination("127.0.0.1:" + server.Port, NetworkProtocol.Tcp, false, 1200), auth, config);
				var until = DateTime.UtcNow.AddSeconds(10);
				while (!login.IsFinished() && DateTime.UtcNow < until) { login.Update(); Thread.Sleep(5); }

				Assert.True(login.IsFinished());
				Assert.NotNull(login.loginEvent);
				Assert.Equal(4, login.loginEvent.NetworkVersion);
				Assert.Equal(1, server.Answered);
				login.Destroy();
			}
			finally
			{
				server.Stop();
				Hardware.Terminate();
				EngineLoop.Reset();
			}
		}
	
		[Fact]
		public void MigrationWithAgreedTermsSignsInAndEndsWhenTheAccountMenuCloses()
		{
			EngineLoop.Reset();
			Hardware.Initialize(new HardwareInitParam { entryPoint = new GameObject("Main").AddComponent<EntryPoint>() });
			try
			{
				var saveData = new SaveData();
				saveData.configData.SetAgreeTermsVersion(1);
				var icon = new LegacyUIConnectingIcon(new GameObject("Canvas").transform);
				var migration = new TitleMigration();
				migration.Start(new TitleTerms(), new Authenticate(), icon, null, saveData, new GameConfigData(), null);
				for (int i = 0; i < 5 && !migration.IsFinished(); i++) migration.Update();

				// The terms are skipped, the sign-in succeeds and the account menu closes: the flow ends with the icon hidden.
				Assert.True(migration.IsFinished());
				Assert.Null(GameObject.Find("ConnectingIcon"));
			}
			finally
			{
				Hardware.Terminate();
				EngineLoop.Reset();
			}
		}
}
}
