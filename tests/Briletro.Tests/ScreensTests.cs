/*
 * Runs field screens through the engine loop: a map script's choice, the quest menu walkthrough,
 * the camera man with its filters and picture, a treasure map and its server-traded reward, a
 * ranking row and a blackjack round. Each test is stepped by Frames, which runs one engine frame,
 * the resource and UI updates, and then the screen's own update, so a click only takes effect on
 * later frames. Tests that touch shared globals put them back in finally blocks: ScriptManager,
 * persistentDataPath, and GlobalData's user and save data.
 */
using System;
using System.Linq;
using Briletro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Briletro.Tests.FieldHarness;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// The field's screens that its scripts open (choices, blackjack, the camera man), the quest menu
	/// walkthrough and the ranking row.
	[Collection("Engine")]
	public class ScreensTests : IDisposable
	{
		/// <summary>
		/// Each test gets the same set-up order: engine loop reset, inactive GameMain, sound,
		/// emptied canvases, a new UI manager, then resources. Dispose releases resources and
		/// canvases and resets the loop again.
		/// </summary>
		public ScreensTests()
		{
			EngineLoop.Reset();
			GameMainSingleton.UseInactive();
			SoundManager.Initialize();
			UICanvasManager.getInstance().deleteAll();
			UIGlobal.uiManager = new UIManager();
			ResourceManager.Initialize();
		}

		public void Dispose()
		{
			ResourceManager.Terminate();
			UICanvasManager.getInstance().deleteAll();
			EngineLoop.Reset();
		}

		/// <summary>
		/// First throws when no active Text has exactly that text, so a missing label fails at the
		/// lookup itself.
		/// </summary>
		static GameObject Shown(string text)
		{
			return EngineLoop.rootObjects.SelectMany(g => g.GetComponentsInChildren<Text>()).First(t => t.text == text && t.gameObject.activeInHierarchy).gameObject;
		}

		/// <summary>
		/// The caller's step runs last in each frame, after the UI has handled that frame's input.
		/// </summary>
		static void Frames(int count, Action each)
		{
			for (int i = 0; i < count; i++) {
				EngineLoop.Frame();
				ResourceManager.Update();
				UIGlobal.uiManager.update();
				each();
			}
		}

		[Fact]
		public void TheMapScriptAsksAChoiceAndGoesOnWithTheOneTaken()
		{
			ScriptManager.Initialize();
			try {
				var context = new FieldContext();
				var field = new FieldMain(context);
				field.Start();
				field.LoadMap(1);
				// On each frame the field updates first, then the scripts.
				Action step = () => { field.Update(); ScriptManager.Update(); };

				// The stick (a drag on the field's touch panel, held) runs the leader into map 1's trigger 2, whose script asks.
				EngineLoop.DragHold(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD).canvasTransform.Find("TouchPanel").gameObject, new Vector2(320f, 360f), new Vector2(-100f, 0f));
				// Stops as soon as the choice opens, within at most 60 frames. The drag stays held
				// through the loop and is released only after the check.
				for (int i = 0; i < 60 && field.GetState() != FieldState.SelectChoiceMode; i++) {
					Frames(1, step);
				}
				Assert.Equal(FieldState.SelectChoiceMode, field.GetState());
				EngineLoop.PointerUp();

				// Taking はい lets the script finish, and 30 frames bring back walking with no
				// script running.
				Click(Shown("はい"));
				Frames(30, step);
				Assert.Equal(FieldState.WalkNormal, field.GetState());
				Assert.False(field.mapScriptPlayer.IsRun());
			}
			finally {
				ScriptManager.Terminate();
			}
		}

		[Fact]
		public void QuestMenuWalkthroughTurnsItsPagesAndGivesTheInputBack()
		{
			var message = new Message("test");
			// Each line is an id, a tab and its text. The context names 1 as the title, 2 and 3 as
			// the pages, and "OK" as its button.
			message.Load("1\tクエスト\n2\tページ1\n3\tページ2\n");
			var context = new QuestMenuTutorialContext(message, 1, new[] { 2, 3 }, "OK");
			var input = new CharacterInput();
			// Input is off while the walkthrough shows and must be on again once it finishes.
			input.SetEnabled(false);
			var tutorial = new QuestMenuTutorialMain();
			tutorial.Start(input, context);
			Frames(5, tutorial.Update);
			Assert.Equal("ページ1", Shown("ページ1").GetComponent<Text>().text);

			Click(PopupButton(0));
			Frames(5, tutorial.Update);
			// After one click the page index is 1 and the walkthrough goes on. The second click,
			// past its two pages, ends it.
			Assert.Equal(1, context.GetPage());
			Assert.False(tutorial.IsFinished());
			Click(PopupButton(0));
			Frames(5, tutorial.Update);
			Assert.True(tutorial.IsFinished());
			Assert.True(input.IsEnabled());
		}

		[Fact]
		public void CameraManTakesASepiaPictureAndEndsWithItsFilterOff()
		{
			// A fresh folder as persistentDataPath catches the screenshot, so the PNG count below
			// sees only this test's picture.
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "briletro-camera-" + Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(folder);
			string saved = Application.persistentDataPath;
			Application.persistentDataPath = folder;
			try {
				var camera = new GameObject("Main Camera").AddComponent<Camera>();
				// Tagged as the main camera; the filter components are checked on this object
				// below.
				camera.gameObject.tag = "MainCamera";
				var context = new FieldContext();
				var field = new FieldMain(context);
				field.Start();
				Frames(1, field.Update);
				Assert.True(field.sceneDirector.TransitionScreenshotMode(ScreenshotType.CameraMan));
				Frames(30, field.Update);
				Transform menu = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD).canvasTransform.Find("CameraSnapMenu");
				// Its buttons: End, Move, Rotation, Reset, Filter, Visible. The filter turns None -> Monochrome -> Sepia.
				GameObject[] buttons = menu.GetComponentsInChildren<Transform>().Where(t => t.name == "Collider").Select(t => t.gameObject).ToArray();
				Click(buttons[4]);
				Frames(2, field.Update);
				Click(buttons[4]);
				Frames(2, field.Update);
				Assert.True(camera.GetComponent<Sepia>().enabled);
				Assert.False(camera.GetComponent<Monochrome>().enabled);

				// A touch on the picture takes it: one PNG, the notice in the log; the mode stays for the next one.
				Input.SetMouseButton(0, true, new Vector2(Screen.width / 2, Screen.height / 2));
				Frames(1, field.Update);
				Input.SetMouseButton(0, false, Vector2.zero);
				Frames(40, field.Update);
				Assert.Single(System.IO.Directory.GetFiles(folder, "Screenshot_*.png"));
				Assert.Equal(context.messageResource.fieldMessage.GetMessage(3009), context.uiLogWindowController.messageList.records.Last().message);
				Assert.Equal(FieldState.ScreenshotMode, field.GetState());

				// buttons[0] is End: it leaves the mode and turns the sepia filter off.
				Click(buttons[0]);
				Frames(3, field.Update);
				Assert.NotEqual(FieldState.ScreenshotMode, field.GetState());
				Assert.False(camera.GetComponent<Sepia>().enabled);
			}
			finally {
				Application.persistentDataPath = saved;
				System.IO.Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void TreasureMapIsViewedThenItsTreasureIsTradedForTheReward()
		{
			var server = StartServer();
			UserData savedUser = GlobalData.userData;
			try {
				Assert.True(GlobalData.masterDatas.Load());
				var client = Connect(server);
				var context = new FieldContext();
				context.sendBuffer = new NetworkCommandBuffer(client);
				context.connectingIcon = new LegacyUIConnectingIcon(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP).canvasTransform);
				GlobalData.userData = new UserData();
				// The bag's only item, unique id 77, is the map the mode below is opened with.
				var map = new UniqueItemData { uniqueId = 77, itemId = 1, stack = 1 };
				GlobalData.userData.inventory.bag.items = new[] { map };
				GlobalData.userData.inventory.bag.itemNum = 1;
				var field = new FieldMain(context);
				field.Start(client);
				Frames(1, field.Update);

				// The map: shown until tapped; its hunt stays under way.
				Assert.True(field.sceneDirector.TransitionTreasureHuntMapMode(new TreasureHuntMapData { itemUniqueId = 77, mapId = 1, mapImageId = 1 }));
				Frames(10, field.Update);
				// The first Collider on that canvas is the tap that closes the map, and three
				// frames later the field walks again.
				Click(UICanvasManager.getInstance().getCanvas(16).canvasTransform.GetComponentsInChildren<Transform>().First(t => t.name == "Collider").gameObject);
				Frames(3, field.Update);
				Assert.Equal(FieldState.WalkNormal, field.GetState());

				// Map 2's treasure hunt point (its trigger 10), activated as the target menu's entry does:
				// the server names the trade (500 gold), the player takes it, the server hands it over.
				field.LoadMap(2);
				MapActionPoint treasure = context.actionPointManager.treasureHunts.GetById(10);
				treasure.OnActivate();
				Assert.Equal(FieldState.TreasureHuntRewardMode, field.GetState());
				bool Showing(string text) => EngineLoop.rootObjects.SelectMany(g => g.GetComponentsInChildren<Text>()).Any(t => t.text == text && t.gameObject.activeInHierarchy);
				// Up to 400 frames, each followed by a 5 ms sleep, wait for the server's reply
				// over the connection. Showing returns false instead of throwing, unlike the
				// class's Shown.
				for (int i = 0; i < 400 && !Showing("+ 500 G"); i++) { Frames(1, field.Update); System.Threading.Thread.Sleep(5); }
				Assert.True(Showing("+ 500 G"));
				var yes = Shown("はい").transform;
				// The yes button stands after its text.
				Click(yes.parent.GetChild(yes.GetSiblingIndex() + 1).gameObject);
				// The same bounded wait, this time for the reply to the trade, which ends the
				// mode.
				for (int i = 0; i < 400 && field.GetState() != FieldState.WalkNormal; i++) { Frames(1, field.Update); System.Threading.Thread.Sleep(5); }
				Assert.Equal(FieldState.WalkNormal, field.GetState());
				Assert.False(Showing("+ 500 G"));
				// The hunt is over and its point gone from the map.
				Assert.Null(context.treasureHuntInfo.mapData);
				Assert.Null(context.actionPointManager.treasureHunts.GetById(10));
				client.Destroy();
			}
			finally {
				GlobalData.userData = savedUser;
				server.Stop();
			}
		}

		[Fact]
		public void RankingRowShowsTheRankItsChangeAndMarksThePlayersOwnRow()
		{
			// The global save is swapped for one whose player id is 42, so the row can recognise
			// the player's own entry.
			SaveData savedSave = GlobalData.saveData;
			try {
				GlobalData.saveData = new SaveData();
				GlobalData.saveData.characterDatas.Add(new CharacterData { id = 42 });
				GlobalData.saveData.playerId = 42;
				var parent = new GameObject("Ranking").AddComponent<RectTransform>();
				var row = new RankingPageWindowItem(parent);
				row.CreateObjects();
				// Counts active nine-patch images as the row's frames: 1 for a plain row, 2 for
				// the player's own row.
				int Frames9() => parent.GetComponentsInChildren<Transform>().Count(t => t.name == "NinePatchClipRectImage" && t.gameObject.activeInHierarchy);
				// This local Shown shadows the class's Shown and returns the active texts in child
				// order.
				string[] Shown() => parent.GetComponentsInChildren<Text>().Where(t => t.gameObject.activeInHierarchy).Select(t => t.text).ToArray();

				// Rank 1234 of another player, 3 places down: the number (4 digits wide), "(-3)" in red.
				row.SetData(new DataCache.RankingPointData { PlayerName = "Ren", PlayerId = "7", Rank = 1234, DifferenceRank = -3, Point = 880 });
				Assert.Equal(new[] { "Ren", "ID 7", "(-3)", "880" }, Shown());
				NumberRawImage number = parent.GetComponentInChildren<NumberRawImage>();
				Assert.Equal(new Vector2(68, 32), number.rectTransform.sizeDelta);
				// The negative change is drawn in the colour (241, 164, 164).
				Assert.Equal(new Color32(241, 164, 164, 255), (Color32)parent.GetComponentsInChildren<Text>().First(t => t.text == "(-3)").color);
				Assert.Equal(1, Frames9());

				// The player's own row, out of the ranking, new to it, nothing uploaded: "(-)", no change shown, no points.
				row.SetData(new DataCache.RankingPointData { PlayerName = "Me", PlayerId = "42", Rank = 10000, IsBeginner = true });
				Assert.Equal(new[] { "Me", "ID 42", "(-)", "--------" }, Shown());
				Assert.False(number.gameObject.activeSelf);
				// The own row's frame stands over the background.
				Assert.Equal(2, Frames9());
			}
			finally {
				GlobalData.saveData = savedSave;
			}
		}

		[Fact]
		public void BlackjackWinPaysTheStakeTwice()
		{
			// Seed 10 deals the player Jack and King (20), the dealer Queen and Eight (18).
			UnityEngine.Random.InitState(10);
			UICanvas canvas = UICanvasManager.getInstance().getCanvas(14);
			var game = new BlackJackGame(new FieldMessageResource(), canvas, new LegacyUICreator(), new UserData());
			game.Start();
			Frames(20, game.Update);
			// Presses the third ↑ of the bet menu; by the result row's order of 1, 5, 25 and 100,
			// that is the 25 row.
			Click(canvas.canvasTransform.Find("BetMenu").GetComponentsInChildren<Text>().Where(t => t.text == "↑").ElementAt(2).gameObject);
			Frames(2, game.Update);
			// 決定 and then popup button 1 confirm the bet, and twenty frames deal the cards.
			Click(Shown("決定"));
			Frames(2, game.Update);
			Click(PopupButton(1));
			Frames(20, game.Update);
			// Standing on 20 against the dealer's 18 wins.
			Click(Shown("Stand"));
			Frames(2, game.Update);
			// Two presses, each held one frame and followed by five released frames, come before
			// the result is read.
			for (int i = 0; i < 2; i++) {
				Input.SetMouseButton(0, true, Vector2.zero);
				Frames(1, game.Update);
				Input.SetMouseButton(0, false, Vector2.zero);
				Frames(5, game.Update);
			}
			// Passing true includes inactive texts.
			string[] result = canvas.canvasTransform.Find("Result").GetComponentsInChildren<Text>(true).Select(t => t.text).ToArray();
			Assert.Equal("Win!", result[0]);
			// Each chip value is shown times its count, followed by the sum. Only 25 × 2 counts,
			// giving 50, twice the single 25 staked.
			Assert.Contains("1 * 0 5 * 0 25 * 2 100 * 0 = 50!!", result);
			game.Destroy();
		}
	}
}
