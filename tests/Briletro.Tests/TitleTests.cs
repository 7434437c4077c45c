/*
 * Tests the login and title flows. The first two build NetworkControllerLogin and TitleMigration
 * directly, with Hardware started on an empty EntryPoint component and terminated in finally.
 * GameRun runs the whole title through GameMain's frames, with a temporary persistent folder, a
 * fresh save and a written GameConfig that names the test server's port, and restores the replaced
 * GlobalData values and path on dispose. Tests find popup buttons by hierarchy path and poll with
 * ten-second deadlines, asserting afterwards.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Briletro;
using Briletro.GameServer;
using UnityEngine;
using Xunit;
using static Briletro.Tests.FieldHarness;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	[Collection("Engine")]
	public class TitleTests
	{
		/// <summary>
		/// An empty component, enough for Hardware to take as its entry point.
		/// </summary>
		class EntryPoint : MonoBehaviour { }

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
				// The login advances only inside Update, so it is pumped until finished or ten
				// seconds pass.
				while (!login.IsFinished() && DateTime.UtcNow < until) { login.Update(); Thread.Sleep(5); }

				Assert.True(login.IsFinished());
				Assert.NotNull(login.loginEvent);
				Assert.Equal(4, login.loginEvent.NetworkVersion);
				// The server counts its answered requests: the login is exactly one.
				Assert.Equal(1, server.Answered);
				login.Destroy();
			}
			finally
			{
				// Stopped before Hardware ends and the loop resets, even when an assertion failed.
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
				// The agreed terms version is 1, so the migration skips the terms.
				saveData.configData.SetAgreeTermsVersion(1);
				var icon = new LegacyUIConnectingIcon(new GameObject("Canvas").transform);
				var migration = new TitleMigration();
				migration.Start(new TitleTerms(), new Authenticate(), icon, null, saveData, new GameConfigData(), null);
				// At most five updates are given for the flow to end.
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

		/// Runs GameMain's frames, the game's own title flow, with a fresh save and the settings pointing
		/// at the given server port (0: no server).
		sealed class GameRun : IDisposable
		{
			/// <summary>
			/// A unique folder per run, so parallel leftovers or earlier runs cannot feed the save.
			/// </summary>
			readonly string _folder = Path.Combine(Path.GetTempPath(), "briletro-title-" + Guid.NewGuid().ToString("N"));
			/// <summary>
			/// These fields are read before the constructor replaces the values, which is what lets
			/// Dispose restore them.
			/// </summary>
			readonly string _previousPath = Application.persistentDataPath;
			readonly SaveData _previousSave = GlobalData.saveData;
			readonly GameConfigData _previousConfig = GlobalData.gameConfigData;
			public readonly GameMain main;

			public GameRun(int port)
			{
				EngineLoop.Reset();
				UICanvasManager.getInstance().deleteAll();
				UIGlobal.uiManager = new UIManager();
				Directory.CreateDirectory(_folder);
				Application.persistentDataPath = _folder;
				// Loading from the empty folder gives a new save.
				GlobalData.saveData = SaveData.Load();
				string config = Path.Combine(_folder, "GameConfig.json");
				// Port 0 is written when no server is wanted.
				File.WriteAllText(config, "{ \"clientNetworkVersion\": 4, \"gameServers\": [ { \"host\": \"127.0.0.1:" + port + "\" } ], \"urls\": { \"terms\": \"http://127.0.0.1:8080/terms\" } }");
				GlobalData.gameConfigData = new GameConfigData(config);
				// Adding GameMain starts the title flow on the next frames.
				main = new GameObject("GameMain").AddComponent<GameMain>();
			}

			/// <summary>
			/// Reads GameMain's private current scene; it is null once the flow has ended.
			/// </summary>
			public IScene Scene => (IScene)typeof(GameMain).GetField("_scene", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);

			/// Runs frames until the object at path shows, clicks it, and runs frames until it has gone.
			public void Click(string path)
			{
				GameObject target = null;
				Until(() => (target = GameObject.Find(path)) != null);
				Assert.True(target != null, "not shown: " + path);
				EngineLoop.Click(target);
				// Waits until the path finds a different object or none, i.e. the clicked one has
				// gone.
				Until(() => GameObject.Find(path) != target);
			}

			public void Until(Func<bool> done)
			{
				var until = DateTime.UtcNow.AddSeconds(10);
				// Returns silently at the deadline, so each caller checks its condition
				// afterwards.
				while (!done() && DateTime.UtcNow < until) { EngineLoop.Frame(); Thread.Sleep(2); }
			}

			public void Dispose()
			{
				// Quit comes before Reset so GameMain shuts down through its own quit path.
				EngineLoop.Quit();
				EngineLoop.Reset();
				GlobalData.saveData = _previousSave;
				GlobalData.gameConfigData = _previousConfig;
				Application.persistentDataPath = _previousPath;
				Directory.Delete(_folder, true);
			}
		}

		const string Popup = "UICanvasRoot/UICanvas26/UIPopupWindow/";

		[Fact]
		public void TitleFlowAgreesSignsInCreatesTheMissingCharacterLogsInAndHandsTheConnectionToTheField()
		{
			// The new account's replies; the login reply also brings a bond invite, which is the field's to read.
			var replies = Path.Combine(Path.GetTempPath(), "briletro-replies-" + Guid.NewGuid().ToString("N") + ".json");
			// The exact text after the login reply's NetworkVersion is replaced so a BondInvite
			// event follows it; if the file's layout differs, nothing is replaced and the wait for
			// BondAcceptInviteMode times out.
			File.WriteAllText(replies, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies.new-account.json")).Replace(
				"{ \"code\": \"NetworkVersion\", \"type\": \"PackInt\", \"value\": 4 }\n\t\t] }",
				"{ \"code\": \"NetworkVersion\", \"type\": \"PackInt\", \"value\": 4 }\n\t\t] },\n\t\t{ \"event\": \"BondInvite\", \"parameters\": [ { \"code\": \"BondName\", \"type\": \"String\", \"value\": \"Guild\" } ] }"));
			var copy = Path.Combine(Path.GetTempPath(), "briletro-gameserver-" + Guid.NewGuid().ToString("N") + ".json");
			File.WriteAllText(copy, "{ \"host\": \"127.0.0.1\", \"port\": 0, \"replies\": " + System.Text.Json.JsonSerializer.Serialize(replies) + " }");
			// The server reads both files here, so they can be deleted right away.
			var server = new StandInServer(copy);
			File.Delete(copy);
			File.Delete(replies);
			// server.Port is read only after Start, and that is what GameRun writes into the
			// config.
			server.Start();
			try
			{
				using (var run = new GameRun(server.Port))
				{
					// Terms (agree), then the popup that names the character to be created (OK).
					run.Click(Popup + "PopupButton2");
					run.Click(Popup + "PopupButton0");
					run.Until(() => run.Scene is FieldMain);

					FieldMain field = Assert.IsType<FieldMain>(run.Scene);
					run.Until(() => field.GetState() == FieldState.BondAcceptInviteMode);
					Assert.Equal(FieldState.BondAcceptInviteMode, field.GetState());
					// Character list, create, login: one request each; the agreement is saved.
					Assert.Equal(3, server.Answered);
					Assert.Equal(1, GlobalData.saveData.configData.GetAgreeTermsVersion());
					Assert.True(run.main.pushTool.IsReady());
					Assert.Empty(EngineLoop.exceptions);
				}
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void DecliningTheTermsEndsTheTitleFlowWithoutSigningIn()
		{
			using (var run = new GameRun(0))
			{
				// PopupButton3 declines the terms.
				run.Click(Popup + "PopupButton3");
				run.Until(() => run.Scene == null);

				Assert.Null(run.Scene);
				// No authentication component was added to GameMain, and the agreement stays
				// unsaved.
				Assert.Null(run.main.GetComponent<GarnorexAuthObject>());
				Assert.False(run.main.pushTool.IsReady());
				Assert.Equal(0, GlobalData.saveData.configData.GetAgreeTermsVersion());
			}
		}
}
}
