/*
 * Tests of the chat banner and the log window. The first test builds a banner on a freshly reset
 * engine and expects a server notice in two places: as yellow text on the field canvas, and as an
 * Announce record in the log. The other tests work on a bare UILogWindowController. They expect
 * the log to keep its lines in order, to drop the oldest line at LOG_MAX, and to remove lines only
 * when type, first argument and time all match.
 */
using System.Linq;
using Briletro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// <summary>
	/// Being in the "Engine" xUnit collection keeps these tests from running in parallel with the
	/// other engine tests, because EngineLoop and the canvas manager are static and shared.
	/// </summary>
	[Collection("Engine")]
	public class ChatTests
	{
		[Fact]
		public void ServerNoticeScrollsInTheBannerAndGoesToTheLog()
		{
			// The engine is reset and every canvas deleted first, so the Single lookup below can
			// only find text that this test created.
			EngineLoop.Reset();
			UICanvasManager.getInstance().deleteAll();
			UICanvas canvas = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD);
			var fieldContext = new FieldContext();
			var banner = new UIInformationMessage(canvas, fieldContext, new LegacyUICreator());

			banner.AddServerMessage("Maintenance at noon", ServerMessageType.ServerSystem, 0);

			Text text = canvas.canvasTransform.GetComponentsInChildren<Text>().Single(t => t.text == "Maintenance at noon");
			Assert.True(text.gameObject.activeSelf);
			Assert.Equal(Color.yellow, text.color);
			LogWindowMessage line = fieldContext.uiLogWindowController.messageList.records.Single();
			Assert.Equal(ChatType.Announce, line.speakType);
			Assert.Equal("Maintenance at noon", line.message);
		}

		[Fact]
		public void LogKeepsLinesInOrderUpToItsLimit()
		{
			var log = new UILogWindowController();
			log.AddSystemLogMessage(ChatCategory.ScreenShot, "first");
			// Counting "first", this adds LOG_MAX + 1 lines. The test expects the oldest line,
			// "first", to be dropped, which leaves line1 to lineLOG_MAX.
			for (int i = 1; i <= UILogWindowController.LOG_MAX; i++) {
				log.AddMessage(i, "line" + i, ChatType.Say, ChatCategory.None, false, 0, i);
			}

			var records = log.messageList.records;
			Assert.Equal(UILogWindowController.LOG_MAX, records.Count);
			Assert.Equal("line1", records[0].message);
			Assert.Equal("line" + UILogWindowController.LOG_MAX, records.Last().message);

			// The log is already full, so this line must push out line1 and leave line2 at the
			// front. A system log line is expected to be recorded as ChatType.System.
			log.AddSystemLogMessage(ChatCategory.Item, "got an item");
			Assert.Equal("line2", records[0].message);
			Assert.Equal(ChatType.System, records.Last().speakType);
			Assert.Equal(ChatCategory.Item, records.Last().category);
		}

		[Fact]
		public void RemoveMessageDropsOnlyTheNewestMatchOfThatType()
		{
			var log = new UILogWindowController();
			log.AddMessage(7, "old", ChatType.Say, ChatCategory.None, false, 0, 1f);
			log.AddMessage(7, "system", ChatType.System, ChatCategory.None, false, 0, 2f);
			log.AddMessage(7, "new", ChatType.Say, ChatCategory.None, false, 0, 3f);

			// First argument 7 has two Say lines. Only the newest, "new" at time 3, is expected to
			// go, and the System line with the same first argument stays.
			log.messageList.RemoveMessage(ChatType.Say, 7);

			Assert.Equal(new[] { "old", "system" }, log.messageList.records.Select(r => r.message));
		}

		[Fact]
		public void RemoveLocalMessageDropsUnconfirmedLinesSaidAfterTheTime()
		{
			var log = new UILogWindowController();
			log.AddMessage(0, "local before", ChatType.Say, ChatCategory.None, false, 0, 1f);
			log.AddMessage(5, "confirmed", ChatType.Say, ChatCategory.None, false, 0, 3f);
			log.AddMessage(0, "local after", ChatType.Say, ChatCategory.None, false, 0, 4f);
			log.AddMessage(0, "system after", ChatType.System, ChatCategory.None, false, 0, 4f);

			// With time 2, only "local after" matches: Say, first argument 0, time 4 > 2. "local
			// before" is earlier, "confirmed" has 5 and "system after" is another type. The second
			// call finds nothing left and returns false.
			Assert.True(log.messageList.RemoveLocalMessage(ChatType.Say, 2f));
			Assert.Equal(new[] { "local before", "confirmed", "system after" }, log.messageList.records.Select(r => r.message));
			Assert.False(log.messageList.RemoveLocalMessage(ChatType.Say, 2f));
		}
	}
}
