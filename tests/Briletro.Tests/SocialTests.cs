/*
 * Drives the field's side screens as a player would: click a named button or text, simulate mouse
 * taps or keyboard input, run frames, then check the active texts and the field state. Networked
 * tests start a server with StartServer and connect a client, then move packets by flushing the
 * send buffer and reading replies. Replies are read directly (Reply, Pump) or through the field's
 * own network (FieldFrames), and server.Answered counts the requests served. The constructor
 * resets the engine, starts sound, clears every canvas and installs a new UIManager; Dispose
 * clears the canvases and resets again. Globals a test changes are saved first and restored in
 * finally, and the server is stopped there too.
 */
using System;
using System.Threading;
using Briletro.GameServer;
using System.IO;
using System.Linq;
using Briletro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Briletro.Tests.FieldHarness;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// The field's social and side screens: blackjack, the screenshot, the warehouse, friend talk,
	/// the notice board, the group finder and the target player menu.
	[Collection("Engine")]
	public class SocialTests : IDisposable
	{
		public SocialTests()
		{
			EngineLoop.Reset();
			GameMainSingleton.UseInactive();
			SoundManager.Initialize();
			UICanvasManager.getInstance().deleteAll();
			UIGlobal.uiManager = new UIManager();
		}

		public void Dispose()
		{
			UICanvasManager.getInstance().deleteAll();
			EngineLoop.Reset();
		}

		/// The shown text (under root, or anywhere when root is null).
		/// Whether some active object shows the text.
		static bool Shown(string text)
		{
			// Only texts active in the hierarchy count, so a text under an inactive parent is
			// treated as hidden.
			return EngineLoop.rootObjects.SelectMany(g => g.GetComponentsInChildren<Text>()).Any(t => t.text == text && t.gameObject.activeInHierarchy);
		}

		static Text FindText(Transform root, string text)
		{
			// A null root searches under every root object of the engine loop.
			var texts = root != null ? root.GetComponentsInChildren<Text>() : EngineLoop.rootObjects.SelectMany(g => g.GetComponentsInChildren<Text>());
			// First throws when no active text matches, so a missing text fails the test at this
			// call.
			return texts.First(t => t.text == text && t.gameObject.activeInHierarchy);
		}

		static void Frames(int count, Action each)
		{
			// Each frame runs in this order: the engine, then the UI manager, then the screen
			// under test.
			for (int i = 0; i < count; i++) {
				EngineLoop.Frame();
				UIGlobal.uiManager.update();
				each();
			}
		}

		[Fact]
		public void BlackjackHandGoesFromBetThroughDealAndStandToTheResult()
		{
			// The fixed seed makes the deal repeat: seed 7 deals Seven, Seven to the player and
			// Nine, Three to the dealer, as checked below.
			UnityEngine.Random.InitState(7);
			UICanvas canvas = UICanvasManager.getInstance().getCanvas(14);
			var game = new BlackJackGame(new FieldMessageResource(), canvas, new LegacyUICreator(), new UserData());
			game.Start();
			Frames(20, game.Update);

			// One chip of 25 (the third column), then confirm and start.
			Click(canvas.canvasTransform.Find("BetMenu").GetComponentsInChildren<Text>().Where(t => t.text == "↑").ElementAt(2).gameObject);
			Frames(2, game.Update);
			Click(FindText(canvas.canvasTransform, "決定").gameObject);
			Frames(2, game.Update);
			// Answers the popup raised by the confirm click, which starts the hand.
			Click(PopupButton(1));
			Frames(20, game.Update);

			Click(FindText(canvas.canvasTransform, "Stand").gameObject);
			Frames(2, game.Update);
			Transform table = canvas.canvasTransform.Find("Table");
			string[] Texts(Transform t) => t.GetComponentsInChildren<Text>(true).Select(x => x.text).ToArray();
			// Trace: Seven + Seven = 14 for the player, and Nine + Three = 12 shown for the
			// dealer.
			Assert.Equal(new[] { "Player\nSeven\nSeven\nStand!", "14", "Dealer\nNine\nThree", "12" }, Texts(table));

			// A tap hands over to the dealer, who draws below 17 and stops at 18; a tap shows the result.
			void Tap()
			{
				Input.SetMouseButton(0, true, Vector2.zero);
				Frames(1, game.Update);
				Input.SetMouseButton(0, false, Vector2.zero);
				Frames(5, game.Update);
			}
			Tap();
			// The dealer's 12 + Six gives 18, which is not below 17, so the dealer stops.
			Assert.Equal(new[] { "Dealer\nNine\nThree\nAddCard!\nSix\nEnd!", "18" }, Texts(table).Skip(2));
			Tap();

			// 14 against 18 loses; the stake of one 25 chip is counted back at one times.
			string[] result = Texts(canvas.canvasTransform.Find("Result"));
			Assert.Equal("Lose...", result[0]);
			// The result line gives a count per chip value (0 of 1, 0 of 5, 1 of 25, 0 of 100),
			// summed to 25.
			Assert.Contains("1 * 0 5 * 0 25 * 1 100 * 0 = 25!!", result);

			Click(FindText(canvas.canvasTransform, "確認").gameObject);
			Frames(20, game.Update);
			// Confirming the result does not end the game; it waits on a popup, and button 0
			// finishes it.
			Assert.False(game.IsFinished());
			Click(PopupButton(0));
			Frames(2, game.Update);
			Assert.True(game.IsFinished());
			game.Destroy();
		}

		[Fact]
		public void BlackjackBustCountsOnlyInItsOwnRound()
		{
			// Seed 15: Four and Queen bust on a Queen; after the replay Queen and Four stand on 14
			// and the dealer busts at 25.
			UnityEngine.Random.InitState(15);
			UICanvas canvas = UICanvasManager.getInstance().getCanvas(14);
			var game = new BlackJackGame(new FieldMessageResource(), canvas, new LegacyUICreator(), new UserData());
			game.Start();
			Frames(20, game.Update);
			// Plays one hand with a single 25 chip: bet, confirm, start, the given action, then
			// two taps (dealer's turn, result). It returns the first text of the result panel.
			string Round(string action)
			{
				Click(canvas.canvasTransform.Find("BetMenu").GetComponentsInChildren<Text>().Where(t => t.text == "↑").ElementAt(2).gameObject);
				Frames(2, game.Update);
				Click(FindText(canvas.canvasTransform, "決定").gameObject);
				Frames(2, game.Update);
				Click(PopupButton(1));
				Frames(20, game.Update);
				Click(FindText(canvas.canvasTransform, action).gameObject);
				Frames(2, game.Update);
				for (int i = 0; i < 2; i++) {
					Input.SetMouseButton(0, true, Vector2.zero);
					Frames(1, game.Update);
					Input.SetMouseButton(0, false, Vector2.zero);
					Frames(5, game.Update);
				}
				return canvas.canvasTransform.Find("Result").GetComponentsInChildren<Text>(true)[0].text;
			}
			Assert.Equal("Lose...", Round("Hit"));
			Click(FindText(canvas.canvasTransform, "確認").gameObject);
			Frames(20, game.Update);
			// Here button 1 leads into another round, whereas button 0 in the first test ended the
			// game.
			Click(PopupButton(1));
			Frames(20, game.Update);
			// The bust of the first round does not carry over: standing on 14 wins because the
			// dealer busts at 25.
			Assert.Equal("Win!", Round("Stand"));
			game.Destroy();
		}

		[Fact]
		public void ScreenshotFromTheFieldSavesAPictureAndLogsIt()
		{
			// A unique temporary folder is used as persistentDataPath so the picture lands there;
			// both are undone in finally.
			string folder = Path.Combine(Path.GetTempPath(), "briletro-shot-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string saved = Application.persistentDataPath;
			Application.persistentDataPath = folder;
			try {
				ResourceManager.Initialize();
				var context = new FieldContext();
				var field = new FieldMain(context);
				field.Start();
				field.Update();
				field.TransitionScreenshotMode(ScreenshotType.Default);
				// The transition is immediate: the state and the mode scene are set as soon as it
				// returns.
				Assert.Equal(FieldState.ScreenshotMode, field.GetState());
				Assert.IsType<ScreenshotMain>(field.GetModeScene());

				// Runs at most 30 frames and stops as soon as the field leaves screenshot mode.
				for (int i = 0; i < 30 && field.GetState() == FieldState.ScreenshotMode; i++) {
					EngineLoop.Frame();
					field.Update();
				}

				// One PNG of the screen's size; the HUD is back; the log tells the picture was saved.
				byte[] png = File.ReadAllBytes(Directory.GetFiles(folder, "Screenshot_*.png").Single());
				// A PNG file starts with the byte 0x89 followed by the letters PNG.
				Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
				// Offset 16 is the IHDR width, stored big-endian: 8 signature bytes, then a 4-byte
				// chunk length and a 4-byte chunk type.
				Assert.Equal(Screen.width, System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
				Assert.Equal(FieldState.WalkStart, field.GetState());
				Assert.True(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD).canvasTransform.gameObject.activeSelf);
				LogWindowMessage line = context.uiLogWindowController.messageList.records.Last();
				Assert.Equal(ChatCategory.ScreenShot, line.category);
				Assert.Equal(context.messageResource.fieldMessage.GetMessage(3009), line.message);
			}
			finally {
				Application.persistentDataPath = saved;
				Directory.Delete(folder, true);
			}
		}

		/// A field context whose sendBuffer is connected to the server stand-in.
		static FieldContext Connect(StandInServer server, out NetworkClient client)
		{
			client = FieldHarness.Connect(server);
			var context = new FieldContext();
			context.messageResource = new FieldMessageResource();
			// Commands queued by screens go into this buffer on the connected client and reach the
			// server once the peer is flushed.
			context.sendBuffer = new NetworkCommandBuffer(client);
			return context;
		}

		/// Flushes what was sent and waits for the server's answer with that event code.
		static T Reply<T>(NetworkClient client, EventCode code) where T : EventPacketBase, new()
		{
			// Without the flush, nothing queued reaches the server. Poll keeps receiving until the
			// queue holds an event, that is until PeekEventCode is no longer Invilid.
			client.peer.FlushSendBuffer();
			var queue = new EventPacketQueue();
			Poll(() => { client.peer.ReceiveBuffer(queue); return queue.PeekEventCode() != EventCode.Invilid; });
			// The packet is popped as the expected type under the given code.
			return queue.PopEventPacket<T>(code);
		}

		static ItemUniqueIdWithStackParameter Stack(long uniqueId, int stack)
		{
			var item = new ItemUniqueIdWithStackParameter();
			item.Set(uniqueId, stack);
			return item;
		}

		[Fact]
		public void WarehouseMovesAnItemInAndOutAndReadsTheCapacity()
		{
			var server = StartServer();
			try {
				FieldContext context = Connect(server, out NetworkClient client);
				var warehouse = new ItemWarehouse();
				var manager = new WarehouseManager(context, warehouse, null, UIGlobal.uiManager);
				var answers = new System.Collections.Generic.List<bool>();

				manager.SetResItemStorageEvent((ok, packet) => answers.Add(ok));
				// Two of item 41 go into storage and the same two come back out; each server reply
				// is handed to the manager, whose listener records the outcome.
				manager.ReqItemStorageMoveSend(new[] { Stack(41, 2) });
				manager.ResItemStorageMove(Reply<InventoryUpdateEvent>(client, EventCode.InventoryUpdate));
				manager.SetResItemStorageEvent((ok, packet) => answers.Add(ok));
				manager.ReqItemStorageMoveReceive(new[] { Stack(41, 2) });
				manager.ResItemStorageMove(Reply<InventoryUpdateEvent>(client, EventCode.InventoryUpdate));
				Assert.Equal(new[] { true, true }, answers);

				manager.SetResItemStorageEvent((ok, packet) => answers.Add(ok));
				manager.ReqItemStorageNum();
				manager.ResItemStorageNum(Reply<ItemStorageNumEvent>(client, EventCode.ItemStorageNum));
				// The capacity request adds a third answer; the reply sets a paid capacity of 0
				// out of a limit of 50, and the server has served three requests in all.
				Assert.Equal(3, answers.Count);
				Assert.Equal(0, warehouse.GetPaidCapacity());
				Assert.Equal(50, warehouse.GetPaidCapacityLimit());
				Assert.Equal(3, server.Answered);
				// The client is destroyed inside try; the server is stopped in finally even when
				// an assertion fails.
				client.Destroy();
			}
			finally {
				server.Stop();
			}
		}

		[Fact]
		public void FullStorageAsksAboutTheShopAndFailsTheMoveWhateverTheAnswer()
		{
			var context = new FieldContext();
			context.messageResource = new FieldMessageResource();
			var manager = new WarehouseManager(context, new ItemWarehouse(), null, UIGlobal.uiManager);
			var answers = new System.Collections.Generic.List<bool>();
			manager.SetResItemStorageEvent((ok, packet) => answers.Add(ok));

			// No server is used: the full-storage reply is built by hand, and the first Update
			// raises the question popup without calling the listener.
			manager.ResItemStorageMove(new InventoryUpdateEvent { responseCode = InventoryUpdateResponseCode.StorageIsFull });
			manager.Update();
			Assert.Empty(answers);
			// The popup text must equal entry 19 of the warehouse messages; FindText throws if
			// that text is not shown.
			Assert.Equal(context.messageResource.warehouseMenuMessage.GetMessage(19), FindText(null, "倉庫がいっぱいです.\nショップで倉庫を拡張しますか?").text);

			// Yes: the listener hears of the failure once, and the shop is to open next.
			Click(PopupButton(1));
			// Two UI updates and two manager updates carry the click through; after them the
			// listener has heard false exactly once.
			UIGlobal.uiManager.update();
			UIGlobal.uiManager.update();
			manager.Update();
			manager.Update();
			Assert.Equal(new[] { false }, answers);
			Assert.True(manager.nextWebShop);
			manager.Destroy();
		}

		/// Runs frames; each event the server sent is handed to take.
		static void Pump(NetworkClient client, int frames, Action<EventPacketQueue> take)
		{
			// One queue serves all frames. take runs at most once per frame when an event waits,
			// so any events it does not pop stay for later frames.
			var queue = new EventPacketQueue();
			for (int i = 0; i < frames; i++) {
				client.peer.FlushSendBuffer();
				// The 5 ms pause gives the server time to answer before the receive.
				Thread.Sleep(5);
				client.peer.ReceiveBuffer(queue);
				if (queue.PeekEventCode() != EventCode.Invilid) {
					take(queue);
				}
				EngineLoop.Frame();
				UIGlobal.uiManager.update();
			}
		}

		static string[] ShownTexts()
		{
			// Only active texts are listed.
			return EngineLoop.rootObjects.SelectMany(g => g.GetComponentsInChildren<Text>()).Where(t => t.gameObject.activeInHierarchy).Select(t => t.text).ToArray();
		}

		/// Touches the chat input bar's field and types text on the device keyboard.
		static void Type(string text)
		{
			// The first object named InputField under any root is touched, and two frames pass
			// before typing; SimulateInput must succeed or the test fails here.
			Click(EngineLoop.rootObjects.SelectMany(g => g.GetComponentsInChildren<Transform>()).First(t => t.name == "InputField").gameObject);
			EngineLoop.Frame();
			EngineLoop.Frame();
			Assert.True(TouchScreenKeyboard.SimulateInput(text));
		}

		[Fact]
		public void FriendTalkLoadsTheLogSendsAMessageAndRefusesBannedOrEmptyOnes()
		{
			var server = StartServer();
			// The global user data is swapped for a fresh one and restored in finally.
			UserData saved = GlobalData.userData;
			try {
				FieldContext context = Connect(server, out NetworkClient client);
				context.connectingIcon = new LegacyUIConnectingIcon(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP).canvasTransform);
				GlobalData.userData = new UserData();
				var talk = new UIFriendTalk(UICanvasManager.getInstance().getCanvas(14), new UIBackInfo(), context.messageResource, context, new FieldMain(context), 0f);
				talk.OnCloseAct = () => { };
				UIGlobal.uiManager.instantiateAndAdd(talk);
				// The 7 here is also the key under which the friend's later message is added
				// below.
				talk.Init(3, 7, "Ren");
				Action<EventPacketQueue> take = queue => talk.OnRecieveTalkMsgList(queue.PopEventPacket<FriendTalkListEvent>(EventCode.FriendTalkList).TalkList);

				// Unread, then past log (the same message again, shown once).
				Pump(client, 20, take);
				// Two requests are served (unread messages, then the past log); the message found
				// in both is shown only once.
				Assert.Equal(2, server.Answered);
				Assert.Single(ShownTexts(), "やあ");

				Type("元気?");
				Pump(client, 5, take);
				// Sending the typed message is the third request served.
				Assert.Equal(3, server.Answered);

				// A banned word is not sent: the popup shows the text without it. Blank text is not sent.
				Type("バカだな");
				Pump(client, 5, take);
				Assert.Contains("「だな」には使えない言葉が含まれています.", ShownTexts());
				Click(PopupButton(0));
				Pump(client, 3, take);
				Type("   ");
				Pump(client, 5, take);
				// The count stays at 3: neither the banned text nor the blank text was sent.
				Assert.Equal(3, server.Answered);

				// The friend's answer pushed to the field shows in the log.
				GlobalData.userData.friendTalkParamData.AddData(7, new FriendTalkParam { TalkId = 502, Message = "元気だよ", readState = FriendTalkParam.ReadState.IsUnRead, TalkTime = new DateTimePacket { ticksOfUniversalTime = DateTime.UtcNow.Ticks } });
				Pump(client, 3, take);
				Assert.Contains("元気だよ", ShownTexts());

				talk.setDestroyImmediately();
				client.Destroy();
			}
			finally {
				GlobalData.userData = saved;
				server.Stop();
			}
		}

		[Fact]
		public void NoticeBoardShowsItsPostsAndPostsWithTheNameAfterAsking()
		{
			var server = StartServer();
			try {
				// The notice board screen needs the master data loaded.
				Assert.True(GlobalData.masterDatas.Load());
				FieldContext context = Connect(server, out NetworkClient client);
				context.connectingIcon = new LegacyUIConnectingIcon(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP).canvasTransform);
				var board = new LegacyUINoticeBoardTalk(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.NOTICE_BOARD), 1, context.messageResource, context, new FieldMain(context), 0f);
				UIGlobal.uiManager.instantiateAndAdd(board);
				board.Init();
				Action<EventPacketQueue> take = queue => {
					if (queue.PeekEventCode() == EventCode.NoticeBoardGetLog) {
						board.OnRecvNoticeBoardGetLogEvent(queue.PopEventPacket<NoticeBoardGetLogEvent>(EventCode.NoticeBoardGetLog));
					} else {
						board.OnRecvNoticeBoardPostEvent(queue.PopEventPacket<NoticeBoardPostEvent>(EventCode.NoticeBoardPost));
					}
				};

				Pump(client, 20, take);
				// After 20 frames the fetched log is shown, with the title and a post, and the
				// board can be closed.
				Assert.Contains("Town Notice Board", ShownTexts());
				Assert.Contains("仲間募集中", ShownTexts());
				Assert.True(board.IsCloseOk());

				// This board lets the writer choose: the name is asked for first, then the post goes out.
				Type("よろしく");
				Pump(client, 3, take);
				// Typing raises the name question (message 3) without sending: Answered is still
				// 1, the log fetch only.
				Assert.Contains(context.messageResource.noticeBoardMessage.GetMessage(3), ShownTexts());
				Assert.Equal(1, server.Answered);
				Click(PopupButton(1));
				Pump(client, 20, take);
				// Confirming with button 1 sends the post as the second request, and the post then
				// shows on the board.
				Assert.Equal(2, server.Answered);
				Assert.Contains("よろしく", ShownTexts());
				board.setDestroyImmediately();
				client.Destroy();
			}
			finally {
				server.Stop();
			}
		}

		[Fact]
		public void ScriptChoiceHoldsTheFieldUntilOneIsChosen()
		{
			// This test uses no server; the field runs without a connection.
			ResourceManager.Initialize();
			var field = new FieldMain(new FieldContext());
			field.Start();
			field.Update();
			var choices = new UIScriptChoices(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD_SELECT_LIST), new[] { "はい", "いいえ" });
			UIGlobal.uiManager.instantiateAndAdd(choices);
			// The choices are built and added before the transition, which hands them to the
			// field's choice mode.
			Assert.True(field.sceneDirector.TransitionSelectChoiceMode(choices));
			Frames(5, field.Update);
			Assert.Equal(FieldState.SelectChoiceMode, field.GetState());
			// The result stays -1 until a choice is clicked.
			Assert.Equal(-1, choices.getResult());

			Click(FindText(null, "いいえ").gameObject);
			Frames(5, field.Update);
			// Index 1 is the second entry; once it is chosen, the field leaves the mode and the
			// list is hidden.
			Assert.Equal(1, choices.getResult());
			Assert.NotEqual(FieldState.SelectChoiceMode, field.GetState());
			Assert.False(Shown("はい"));
		}

		[Fact]
		public void OtherPlayersProfileShowsWhatIsKnownAndAPlaceholderForTheRest()
		{
			Assert.True(GlobalData.masterDatas.Load());
			var messages = new FieldMessageResource();
			// Level 0 and job 999 are the two fields the screen cannot show, as the placeholder
			// count below tests.
			var opc = new TargetOPCData { id = 1234, name = "Ren", level = 0, jobId = 999, totalPower = 5600, bondName = "", mood = "hi" };
			var profile = new LegacyUITargetOPCProfile(UICanvasManager.getInstance().getCanvas(14), new LegacyUICreator(), messages, opc, GlobalData.masterDatas.masterJobData);
			profile.Open();
			Frames(10, () => { });

			string[] texts = ShownTexts();
			Assert.Contains("Ren", texts);
			Assert.Contains("1234", texts);
			// The total power of 5600 is shown with a thousands separator.
			Assert.Contains("5,600", texts);
			Assert.Contains("hi", texts);
			// Unknown job and no level: the placeholder, not a raw value.
			Assert.Equal(2, texts.Count(t => t == messages.fieldMessage.GetMessage(908)));
		}

		/// A field connected to the server stand-in (its events come in through the field's network).
		static FieldMain StartConnectedField(StandInServer server, out NetworkClient client)
		{
			// Resources and master data come first, then the connection and the connecting icon;
			// Start(client) makes the field read its events from that client.
			ResourceManager.Initialize();
			Assert.True(GlobalData.masterDatas.Load());
			FieldContext context = Connect(server, out client);
			context.connectingIcon = new LegacyUIConnectingIcon(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP).canvasTransform);
			var field = new FieldMain(context);
			field.Start(client);
			return field;
		}

		/// Frames of the field; what was sent goes out, what came back is read by the field.
		static void FieldFrames(FieldMain field, NetworkClient client, int count)
		{
			for (int i = 0; i < count; i++) {
				client.peer.FlushSendBuffer();
				Thread.Sleep(5);
				// Each frame flushes what was sent and waits 5 ms, then lets the harness run the
				// frame so the field reads the replies.
				FrameAndPostUpdate(field);
			}
		}

		static GameObject Row(string title)
		{
			// The click target is the table cell holding the title, not the text itself.
			return FindText(null, title).GetComponentInParent<LegacyUITableViewCell>().gameObject;
		}

		[Fact]
		public void TargetPlayersMenuShowsTheProfileAndInvitesThemToTheBond()
		{
			var server = StartServer();
			try {
				FieldMain field = StartConnectedField(server, out NetworkClient client);
				FieldFrames(field, client, 2);
				Assert.True(field.sceneDirector.TransitionTargetOPCMenuMode(77, "Ren", 12));
				FieldFrames(field, client, 10);
				Assert.Equal(FieldState.TargetOPCMenuMode, field.GetState());
				Assert.Contains("77", ShownTexts());

				// The invite goes out; the server's answer shows with the player's name until it is confirmed.
				EngineLoop.Click(Row("ボンドに招待"));
				FieldFrames(field, client, 20);
				Assert.Equal(1, server.Answered);
				// The server's answer shows message 13 of the invite messages with the name put
				// in; the menu stays open until button 0 confirms.
				Assert.Contains(TextUtil.Replace(field.fieldContext.messageResource.bondInviteMenuMessage.GetMessage(13), "Ren"), ShownTexts());
				Assert.Equal(FieldState.TargetOPCMenuMode, field.GetState());
				Click(PopupButton(0));
				FieldFrames(field, client, 5);
				Assert.NotEqual(FieldState.TargetOPCMenuMode, field.GetState());
				client.Destroy();
			}
			finally {
				server.Stop();
			}
		}

		static GroupFinderEvent GroupGathered(int member)
		{
			// A built event for a gathered group with the given member count and finder id 1. The
			// selection ends 60 s from now, so it does not run out during the test.
			return new GroupFinderEvent { Operation = GroupFinderOperationCode.GroupStateInfo, Result = GroupFinderMatchResult.ChangeWaitMatching, Member = member, MstGroupFinderId = 1,
				SelectionEndTime = new DateTimePacket { ticksOfUniversalTime = DateTime.UtcNow.AddSeconds(60).Ticks } };
		}

		[Fact]
		public void GatheredGroupOpensTheAttendConfirmationWhichEndsWhenTheGroupEntersTheField()
		{
			var server = StartServer();
			try {
				FieldMain field = StartConnectedField(server, out NetworkClient client);
				FieldFrames(field, client, 2);
				field.sceneDirector.OnRecvGroupFinderEvent(GroupGathered(3));
				FieldFrames(field, client, 10);
				Assert.Equal(FieldState.GroupAttendConfirmMode, field.GetState());
				Assert.Contains("Old Mine Raid", ShownTexts());
				// The three members given to GroupGathered are shown against a group size of four.
				Assert.Contains("参加人数：3/4人", ShownTexts());

				// Attend: the server's answer (all four in, into the field) ends the screen.
				Assert.True(EngineLoop.Click(FindText(null, "参加").transform.parent.gameObject));
				FieldFrames(field, client, 30);
				// A single request is served, and its answer closes the confirmation screen.
				Assert.Equal(1, server.Answered);
				Assert.NotEqual(FieldState.GroupAttendConfirmMode, field.GetState());
				Assert.False(Shown("Old Mine Raid"));
				client.Destroy();
			}
			finally {
				server.Stop();
			}
		}

		[Fact]
		public void RefusedAttendLetsThePlayerChooseAgainAndOwnCancelTellsWhy()
		{
			var server = StartServer();
			try {
				FieldMain field = StartConnectedField(server, out NetworkClient client);
				FieldFrames(field, client, 2);
				field.sceneDirector.OnRecvGroupFinderEvent(GroupGathered(2));
				FieldFrames(field, client, 10);

				// A refusal (no item to pay with) keeps the screen, its buttons answering again.
				var screen = (GroupAttendConfirmMain)field.GetModeScene();
				// The refusal is handed straight to the screen, not sent by the server; the cancel
				// click after it is still answered.
				screen.OnRecvGroupFinderInfo(new GroupFinderStateInfo { operation = GroupFinderOperationCode.FixGroup, result = GroupFinderMatchResult.NotHaveCostItem });
				Assert.True(EngineLoop.Click(FindText(null, "キャンセル").transform.parent.gameObject));
				FieldFrames(field, client, 30);
				Assert.Equal(1, server.Answered);
				// The own cancel is served as one request and shows its reason; the state stays in
				// the confirmation mode.
				Assert.Contains("参加をキャンセルしました\n\nキャンセル後１分間は再申請できません", ShownTexts());
				Assert.Equal(FieldState.GroupAttendConfirmMode, field.GetState());
				client.Destroy();
			}
			finally {
				server.Stop();
			}
		}

		[Fact]
		public void BondRecruitmentShowsItsHelpOnceThenAsksForTheBondAndNamesIt()
		{
			var server = StartServer();
			// The flag is saved, cleared so the help page shows first, and restored in finally.
			bool savedConfirm = GlobalData.saveData.configData.IsBondRecruitmentConfirm();
			try {
				GlobalData.saveData.configData.SetBondRecruitmentConfirm(false);
				FieldMain field = StartConnectedField(server, out NetworkClient client);
				FieldFrames(field, client, 2);
				Assert.True(field.sceneDirector.TransitionBondAutoRecruitmentMenuMode());
				FieldFrames(field, client, 5);

				// The first time the help page comes first; nothing is asked until it is closed.
				Assert.Equal(0, server.Answered);
				EngineLoop.Click(EngineLoop.rootObjects.SelectMany(g => g.GetComponentsInChildren<Transform>()).First(t => t.name == "WebViewCloseButton").gameObject);
				FieldFrames(field, client, 20);
				Assert.Equal(1, server.Answered);
				// Closing the help sends the request and sets the flag, so the help is not shown
				// next time.
				Assert.True(GlobalData.saveData.configData.IsBondRecruitmentConfirm());
				Assert.Contains("所属している絆（きずな）：木漏れ日", ShownTexts());

				// The menu title's back button leaves the menu.
				Click(FindText(null, "絆（きずな）紹介").transform.parent.Find("Button").gameObject);
				FieldFrames(field, client, 5);
				Assert.NotEqual(FieldState.BondAutoRecruitmentMenuMode, field.GetState());
				client.Destroy();
			}
			finally {
				GlobalData.saveData.configData.SetBondRecruitmentConfirm(savedConfirm);
				server.Stop();
			}
		}

		[Fact]
		public void DisabledEntryOfThePlayersMenuIsNotTakenUnlessItsListIgnoresEnable()
		{
			ResourceManager.Initialize();
			Assert.True(GlobalData.masterDatas.Load());
			var field = new FieldMain(new FieldContext());
			field.Start();
			field.Update();
			var menu = new LegacyUITargetOPCMenu(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.UIFIELDMENU), field.fieldContext, new LegacyUICreator(), new TargetOPCData { id = 5, name = "Ren" }, GlobalData.masterDatas.masterJobData);
			// Entries must be added before CreateList builds the rows, and the list must be open
			// before frames run.
			menu.AddCommand((int)LegacyUITargetOPCMenu.ItemType.Follow, "フォロー");
			menu.AddCommand((int)LegacyUITargetOPCMenu.ItemType.Block, "ブロック");
			menu.CreateList();
			menu.Open();
			Frames(10, menu.Update);
			// Block is disabled after the list is built.
			menu.SetButtonEnableControl((int)LegacyUITargetOPCMenu.ItemType.Block, false);

			EngineLoop.Click(Row("ブロック"));
			// Clicking the disabled row leaves the result at NONE, while clicking Follow records
			// its id.
			Assert.Equal(LegacyUITargetOPCMenu.NONE, menu.GetButtonResult());
			EngineLoop.Click(Row("フォロー"));
			Assert.Equal((int)LegacyUITargetOPCMenu.ItemType.Follow, menu.GetButtonResult());

			// Ignoring enable, the disabled entry is taken, and says it is disabled.
			menu.SetIgnoreItemEnable(true);
			EngineLoop.Click(Row("ブロック"));
			Assert.Equal((int)LegacyUITargetOPCMenu.ItemType.Block, menu.GetButtonResult());
			// The recorded entry's data still carries enable as false.
			Assert.False(menu.GetButtonData().enable);
			menu.Destroy();
		}

		[Fact]
		public void PlayerPopupKeepsOneButtonPerIdAndAnswersTheIdOfThePressedOne()
		{
			var popup = new LegacyUIOPCPopUpWindow(new LegacyUICreator(), UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP), new FieldMessageResource());
			popup.AddButton(LegacyUIOPCPopUpWindow.NONE, "none");
			popup.AddButton(40, "トレード");
			popup.AddButton(40, "again");
			popup.AddButton(7, "フォロー");
			// The NONE id adds no button, and a second AddButton with id 40 is ignored, keeping
			// the first label, so two buttons remain.
			Assert.Equal(2, popup.GetButtonCount());
			Assert.False(Shown("again"));
			Assert.Equal(LegacyUIOPCPopUpWindow.NONE, popup.GetResult());

			// The button is the label's parent; its id becomes the result after one frame.
			Click(FindText(null, "フォロー").transform.parent.gameObject);
			EngineLoop.Frame();
			Assert.Equal(7, popup.GetResult());
			popup.ClearButtonData();
			// ClearButtonData sets the result back to NONE.
			Assert.Equal(LegacyUIOPCPopUpWindow.NONE, popup.GetResult());
			popup.Destroy();
		}
	}
}
