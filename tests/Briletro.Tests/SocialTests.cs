using System;
using System.IO;
using System.Linq;
using Briletro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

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
			SoundManager.Initialize();
			UICanvasManager.getInstance().deleteAll();
			UIGlobal.uiManager = new UIManager();
		}

		public void Dispose()
		{
			UICanvasManager.getInstance().deleteAll();
			EngineLoop.Reset();
		}

		static void Click(GameObject target)
		{
			var data = new PointerEventData(EventSystem.current);
			ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
			ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerUpHandler);
			ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerClickHandler);
		}

		/// The shown text (under root, or anywhere when root is null).
		static Text FindText(Transform root, string text)
		{
			var texts = root != null ? root.GetComponentsInChildren<Text>() : EngineLoop.rootObjects.SelectMany(g => g.GetComponentsInChildren<Text>());
			return texts.First(t => t.text == text && t.gameObject.activeInHierarchy);
		}

		static void Frames(int count, Action each)
		{
			for (int i = 0; i < count; i++) {
				EngineLoop.Frame();
				UIGlobal.uiManager.update();
				each();
			}
		}

		/// The button (0 or 1) of the popup window on screen.
		static GameObject PopupButton(int index)
		{
			return EngineLoop.rootObjects.SelectMany(g => g.GetComponentsInChildren<Transform>()).First(t => t.name == "UIPopupWindow").Find("PopupButton" + index).gameObject;
		}

		[Fact]
		public void BlackjackHandGoesFromBetThroughDealAndStandToTheResult()
		{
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
			Click(PopupButton(1));
			Frames(20, game.Update);

			Click(FindText(canvas.canvasTransform, "Stand").gameObject);
			Frames(2, game.Update);
			Transform table = canvas.canvasTransform.Find("Table");
			string[] Texts(Transform t) => t.GetComponentsInChildren<Text>(true).Select(x => x.text).ToArray();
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
			Assert.Equal(new[] { "Dealer\nNine\nThree\nAddCard!\nSix\nEnd!", "18" }, Texts(table).Skip(2));
			Tap();

			// 14 against 18 loses; the stake of one 25 chip is counted back at one times.
			string[] result = Texts(canvas.canvasTransform.Find("Result"));
			Assert.Equal("Lose...", result[0]);
			Assert.Contains("1 * 0 5 * 0 25 * 1 100 * 0 = 25!!", result);

			Click(FindText(canvas.canvasTransform, "確認").gameObject);
			Frames(20, game.Update);
			Assert.False(game.IsFinished());
			Click(PopupButton(0));
			Frames(2, game.Update);
			Assert.True(game.IsFinished());
			game.Destroy();
		}
	}
}
