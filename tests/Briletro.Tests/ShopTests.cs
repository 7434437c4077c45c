/*
 * Drives the shop, gacha, present and filter screens through the engine loop. Two tests start a
 * local WebApiServer and a WebShopMenu through Hardware and Authenticate, setting the static web
 * flag so Pump also advances UrlConnectionManager. Four tests log a field into the game server
 * from FieldHarness through OnField and StartField, then work its mode scenes frame by frame. The
 * surprise-present test drives its menu directly, and the filter tests call static predicates.
 * Popups and buttons are found by the texts and object names they show and are pressed through
 * EngineLoop, so the tests depend on those exact strings and names.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Briletro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Briletro.Tests.FieldHarness;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// Shops and gacha: buying gems in the web shop (the age check first, then the device store,
	/// which takes no payment), a gacha paid from the bag, a box gacha draw, a quest reward, taking a
	/// surprise present and a present from the present box, and the rules of the recipe, partner
	/// build-up and item filters.
	[Collection("Engine")]
	public class ShopTests : IDisposable
	{
		/// <summary>
		/// Has no members; it exists only so Hardware.Initialize gets a component to use as its
		/// entryPoint.
		/// </summary>
		class EntryPoint : MonoBehaviour { }

		/// <summary>
		/// The engine is reset first so no objects from an earlier test remain, and every test gets
		/// a new UIManager that Pump updates.
		/// </summary>
		public ShopTests()
		{
			EngineLoop.Reset();
			GameMainSingleton.UseInactive();
			SoundManager.Initialize();
			UICanvasManager.getInstance().deleteAll();
			UIGlobal.uiManager = new UIManager();
		}

		/// <summary>
		/// Canvases are cleared before the engine reset, mirroring the constructor's setup.
		/// </summary>
		public void Dispose()
		{
			UICanvasManager.getInstance().deleteAll();
			EngineLoop.Reset();
		}

		/// <summary>
		/// The command buffer has no client, so sends can be made with no connection; StartField
		/// replaces it with a connected one. The connecting icon is placed on the popup canvas,
		/// where OpenPopup also searches.
		/// </summary>
		static FieldContext CreateFieldContext()
		{
			var context = new FieldContext();
			context.messageResource = new FieldMessageResource();
			context.sendBuffer = new NetworkCommandBuffer(null);
			context.connectingIcon = new LegacyUIConnectingIcon(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP).canvasTransform);
			return context;
		}

		/// <summary>
		/// StartWebShop sets it, and the web tests clear it in the same finally that terminates
		/// Hardware, so it is true only while Hardware is initialised.
		/// </summary>
		static bool web;

		// Runs the engine's frame, the shop, the UI and (while the hardware runs) the web requests until done() or ten seconds.
		static void Pump(IScene scene, Func<bool> done)
		{
			// done() is checked before every pass, so nothing runs when it already holds. At the
			// time limit the loop just stops without failing, so callers assert on their condition
			// afterwards.
			var clock = Stopwatch.StartNew();
			while (!done() && clock.ElapsedMilliseconds < 10000)
			{
				if (web)
				{
					UrlConnectionManager.Update();
				}
				EngineLoop.Frame();
				UIGlobal.uiManager.update();
				scene.Update();
				// At 5 ms of sleep per pass, the ten-second limit allows at most about 2000
				// passes, fewer when the frames take time.
				Thread.Sleep(5);
			}
		}

		/// <summary>
		/// Returns the first active popup window on the popup canvas, or null; hidden windows are
		/// skipped.
		/// </summary>
		static Transform OpenPopup()
		{
			Transform canvas = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP).canvasTransform;
			return canvas.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "UIPopupWindow" && t.gameObject.activeInHierarchy);
		}

		static string[] Texts(Transform root)
		{
			return root.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
		}

		static void ClickPopupButton(Transform popup, int index)
		{
			// Buttons are named PopupButton0, PopupButton1 and so on; First throws when the index
			// is missing, which fails the test.
			Click(popup.GetComponentsInChildren<Transform>().First(t => t.name == "PopupButton" + index).gameObject);
		}

		// Answers the popup that shows `text` with its button `index`.
		static void Answer(IScene scene, string text, int index)
		{
			Transform popup = null;
			// The condition stores each popup it finds in popup as a side effect, so the last one
			// found is ready for the checks below; they turn a timeout into a failure rather than
			// a click on nothing.
			Pump(scene, () => (popup = OpenPopup()) != null && Texts(popup).Contains(text));
			Assert.NotNull(popup);
			Assert.Contains(text, Texts(popup));
			ClickPopupButton(popup, index);
		}

		WebShopMenu StartWebShop(FieldContext context)
		{
			// A new GameObject carries the entry point; web is set so that Pump advances the web
			// requests from now on.
			Hardware.Initialize(new HardwareInitParam { entryPoint = new GameObject("Main").AddComponent<EntryPoint>() });
			web = true;
			var config = new GameConfigData();
			var auth = new Authenticate();
			auth.Initialize(config, Language.Japanese);
			var shop = new WebShopMenu();
			shop.Start(context, WebShopBootType.Gacha, auth, config, new UserData(), new SaveData(), new Purchaser());
			// Update is the shop's idle state; the web tests return to it after each purchase
			// attempt.
			Pump(shop, () => shop.GetStateId() == WebShopMenu.StateId.Update);
			return shop;
		}

		[Fact]
		public void AdultGemPurchaseReachesTheStoreWhichTakesNoPaymentAndTheShopSaysSo()
		{
			using (var server = new WebServer.WebApiServer())
			{
				server.Start();
				try
				{
					var context = CreateFieldContext();
					var shop = StartWebShop(context);
					Assert.True(shop.StartBuyGem("gem_100"));

					// The web API says the age check is needed: adult? yes; confirm: yes.
					Answer(shop, "あなたは20歳以上ですか?", 1);
					Answer(shop, "20歳以上であることを確認しました. よろしいですか?", 1);

					Pump(shop, () => shop.GetStateId() == WebShopMenu.StateId.PurchaseAlert);
					Assert.Equal(WebShopMenu.StateId.PurchaseAlert, shop.GetStateId());
					// The store refuses the product, and the shop reports this reason instead of a
					// completed purchase.
					Assert.Equal(StorePurchaseFailureReason.ProductUnavailable, shop.GetPurchaseFailureReason());
					Assert.Contains("ジェムの購入ができませんでした. 代金は支払われていません.", Texts(OpenPopup()));

					// Button 0 closes the alert, and the shop goes back to its idle Update state.
					ClickPopupButton(OpenPopup(), 0);
					Pump(shop, () => shop.GetStateId() == WebShopMenu.StateId.Update);
					Assert.Equal(WebShopMenu.StateId.Update, shop.GetStateId());
					shop.Destroy();
				}
				finally
				{
					// Runs even when an assertion fails; the server is disposed afterwards by the
					// using block.
					web = false;
					Hardware.Terminate();
				}
			}
		}

		[Fact]
		public void MinorWithoutParentalConsentNeverReachesTheStore()
		{
			using (var server = new WebServer.WebApiServer())
			{
				server.Start();
				try
				{
					var context = CreateFieldContext();
					var shop = StartWebShop(context);
					Assert.True(shop.StartBuyGem("gem_100"));

					// Not an adult, and no parent's consent: the shop goes back to where it was.
					Answer(shop, "あなたは20歳以上ですか?", 0);
					Answer(shop, "保護者の同意を得ていますか?", 0);
					Pump(shop, () => shop.GetStateId() != WebShopMenu.StateId.AgeCheck);
					Assert.Equal(WebShopMenu.StateId.Update, shop.GetStateId());
					// One more Update does not move the shop out of its idle state after the
					// failed check.
					shop.Update();
					Assert.Equal(WebShopMenu.StateId.Update, shop.GetStateId());
					// Another purchase must go through the check again.
					Assert.True(shop.StartBuyGem("gem_100"));
					// The new purchase enters AgeCheck at once, so the earlier answers were not
					// kept.
					Assert.Equal(WebShopMenu.StateId.AgeCheck, shop.GetStateId());
					shop.Destroy();
				}
				finally
				{
					web = false;
					Hardware.Terminate();
				}
			}
		}

		[Fact]
		public void SurprisePresentIsTakenOnceAndAFailedClaimIsNotRetried()
		{
			var context = CreateFieldContext();
			var list = new SurpriseItemPresentList();
			var first = new SurpriseItemPresentInfoEvent { ItemMstId = 1, Stack = 2, UserCharacterName = "Alice" };
			var second = new SurpriseItemPresentInfoEvent { ItemMstId = 1, Stack = 1, UserCharacterName = "Bob" };
			list.Add(first);
			list.Add(second);

			var menu = new SurpriseItemPresentMenuMain();
			menu.Start(list, context, GlobalData.masterDatas);
			Pump(menu, () => OpenPopup() != null);
			Assert.NotNull(OpenPopup());

			// The bag is full: the present is dropped from the queue and the screen ends after the alert.
			menu.OnRecvInventoryUpdateEventForSurpriseItemPresent(new InventoryUpdateEvent { responseCode = InventoryUpdateResponseCode.BagIsFull });
			// The first present is no longer at the top of the queue; only the second remains.
			Assert.Same(second, list.GetTop());
			// The menu is not finished yet; it still shows the alert.
			Assert.False(menu.IsFinished());

			// A second menu over the same list claims the remaining present: 2 queued, 1 dropped,
			// 1 taken, leaving 0.
			var next = new SurpriseItemPresentMenuMain();
			next.Start(list, CreateFieldContext(), GlobalData.masterDatas);
			next.OnRecvInventoryUpdateEventForSurpriseItemPresent(new InventoryUpdateEvent { responseCode = InventoryUpdateResponseCode.Success });
			next.Update();
			Assert.True(next.IsFinished());
			Assert.Equal(0, list.Count);
			menu.Destroy();
		}

		static SortFilterTypeData Filter(RecipeFilterType type, LegacyUISortFilterRecipe.FilterGroup group)
		{
			// The label is empty because only the type and group are compared.
			return new SortFilterTypeData((int)type, (int)group, "");
		}

		[Fact]
		public void RecipeFilterOrsWithinAGroupAndAndsAcrossGroups()
		{
			var fireSword = new ItemData { itemCategory = ItemCategory.Sword, elementalType = ElementalType.Fire };
			var have = UIRecipeListData.DisplayType.HaveAllMaterial;
			var lacking = UIRecipeListData.DisplayType.NotHaveMaterial;

			// An empty filter list skips nothing.
			Assert.False(LegacyUISortFilterRecipe.IsSkipFilter(lacking, fireSword, new SortFilterTypeData[0]));
			// Dagger and Sword share group 0, so matching either one keeps the sword.
			var swordOrDagger = new[] { Filter(RecipeFilterType.Dagger, 0), Filter(RecipeFilterType.Sword, 0) };
			Assert.False(LegacyUISortFilterRecipe.IsSkipFilter(lacking, fireSword, swordOrDagger));

			var swordAndWater = new[] { Filter(RecipeFilterType.Sword, 0), Filter(RecipeFilterType.WaterElemental, LegacyUISortFilterRecipe.FilterGroup.Elemental) };
			// Across groups both must match: the sword passes the kind group but fails the water
			// element, so it is skipped.
			Assert.True(LegacyUISortFilterRecipe.IsSkipFilter(lacking, fireSword, swordAndWater));
			Assert.True(LegacyUISortFilterRecipe.IsSkipFilter(lacking, fireSword, new[] { Filter(RecipeFilterType.DarkElemental, LegacyUISortFilterRecipe.FilterGroup.Elemental) }));
			// The only kind named is housing, which the sword is not.
			Assert.True(LegacyUISortFilterRecipe.IsSkipFilter(lacking, fireSword, new[] { Filter(RecipeFilterType.HousingItem, 0) }));

			var allMaterial = new[] { Filter(RecipeFilterType.FireElemental, LegacyUISortFilterRecipe.FilterGroup.Elemental), Filter(RecipeFilterType.HaveAllMaterial, LegacyUISortFilterRecipe.FilterGroup.HaveAllMaterial) };
			// The fire element matches, but the HaveAllMaterial group depends on the display type,
			// so a recipe that lacks materials is skipped and one with all of them is kept.
			Assert.True(LegacyUISortFilterRecipe.IsSkipFilter(lacking, fireSword, allMaterial));
			Assert.False(LegacyUISortFilterRecipe.IsSkipFilter(have, fireSword, allMaterial));
		}

		[Fact]
		public void PartnerBuildUpFilterKeepsOnlyItemsWithTheMatchingFirstEffect()
		{
			var hpItem = new ItemData { itemEffects = new[] { new ItemEffectInfo { type = CommandEffectType.AddPartnerMaxHp } } };
			// Life matches the max-HP effect, Power does not, and All keeps any item.
			Assert.False(LegacyUISortFilterPartnerBuildUp.IsSkipPartnerBuildUpFilter(PartnerBuildUpFilterType.Life, hpItem));
			Assert.True(LegacyUISortFilterPartnerBuildUp.IsSkipPartnerBuildUpFilter(PartnerBuildUpFilterType.Power, hpItem));
			Assert.False(LegacyUISortFilterPartnerBuildUp.IsSkipPartnerBuildUpFilter(PartnerBuildUpFilterType.All, hpItem));
		}

		static string[] AllTexts()
		{
			// Only active texts are listed, so hidden windows with the same strings do not count.
			return EngineLoop.rootObjects.SelectMany(r => r.GetComponentsInChildren<Text>()).Where(t => t.gameObject.activeInHierarchy).Select(t => t.text).ToArray();
		}

		static void ClickText(string text)
		{
			// First throws when no active label has the text, which fails the test.
			Text label = EngineLoop.rootObjects.SelectMany(r => r.GetComponentsInChildren<Text>()).First(t => t.gameObject.activeInHierarchy && t.text == text);
			Vector2 at = EngineLoop.ScreenPointOf(label.gameObject);
			// The button is the pressable object laid over its label.
			CanvasPartsButtonComponent button = EngineLoop.rootObjects.SelectMany(r => r.GetComponentsInChildren<CanvasPartsButtonComponent>())
				.Where(b => b.gameObject.activeInHierarchy)
				.OrderBy(b => (EngineLoop.ScreenPointOf(b.gameObject) - at).sqrMagnitude).First();
			// The press goes to the active button whose screen point is nearest the label's point,
			// by squared distance.
			Assert.True(EngineLoop.Click(button.gameObject));
		}

		[Fact]
		public void BoxGachaDrawTakesThePrizeTheServerGaveOutOfTheBox()
		{
			// The box costs one 30001 and 100 zell a draw.
			OnField(3, (field, server) =>
			{
				// 1000 covers the 100 this draw costs.
				GlobalData.userData.inventory.gold.money = 1000;

				Assert.True(field.sceneDirector.TransitionBoxGachaMenuMode(true, 1));
				var menu = (BoxGachaMenuMain)field.GetModeScene();
				Func<bool> shown = () => Find("BoxGachaRewardItemList") != null;
				FrameUntil(field, shown);
				string[] lines = Texts(Find("BoxGachaRewardItemList").transform);
				// Before the draw, a prize line shows 3/3 left in the box.
				Assert.Contains(lines, t => t.EndsWith("3/3"));

				// Single draw, confirmed in the trade window; the server gives prize 1 into the bag.
				Assert.True(EngineLoop.Click(Find("BoxGachaInformation").GetComponentsInChildren<Transform>().First(t => t.name.Contains("Button")).gameObject));
				// The trade window lists what the draw takes: one Potion and 100 G.
				FrameUntil(field, () => AllTexts().Contains("- Potion x1\n- 100 G"));
				Assert.Contains("- Potion x1\n- 100 G", AllTexts());
				ClickText("決定");
				FrameUntil(field, () => AllTexts().Contains("+ Bronze Sword x1"));
				Assert.Contains("+ Bronze Sword x1", AllTexts());
				ClickText("決定");
				// After the draw, the prize's line drops from 3/3 to 2/3.
				FrameUntil(field, () => AllTexts().Contains("Bronze Sword x1  2/3"));
				Assert.Contains("Bronze Sword x1  2/3", AllTexts());
				// Two answers: the login and the draw.
				Assert.Equal(2, server.Answered);
			});
		}

		// Runs a test on a field logged in against the game server stand-in (StartField); both stop after it.
		static void OnField(int count, Action<FieldMain, Briletro.GameServer.StandInServer> test)
		{
			var server = StartServer();
			var client = new NetworkClient();
			try
			{
				// The finally destroys the client, stops the server and resets the engine even
				// when the test fails.
				test(StartField(server, client, count), server);
			}
			finally
			{
				client.Destroy();
				server.Stop();
				EngineLoop.Reset();
			}
		}

		// Logs a field in against the game server stand-in; the bag holds Potion (30001) x count.
		static FieldMain StartField(Briletro.GameServer.StandInServer server, NetworkClient client, int count)
		{
			ResourceManager.Initialize();
			Connect(server, client);
			var context = CreateFieldContext();
			context.sendBuffer = new NetworkCommandBuffer(client);
			// The server time is fixed so that date-dependent screens start the same in every run.
			context.serverDateTime = new DateTime(2026, 12, 14);
			var field = new FieldMain(context);
			field.Start(client);
			Frame(field);
			// The bag is filled after the first frame: items is replaced outright, and itemNum 1
			// matches its single entry.
			var inventory = GlobalData.userData.inventory;
			inventory.bag.items = new[] { new UniqueItemData { uniqueId = 4, itemId = 30001, stack = count } };
			inventory.bag.itemNum = 1;
			return field;
		}

		[Fact]
		public void GachaDrawIsPaidFromTheBagAndShowsTheServersPrize()
		{
			// A count of 0 leaves no Potion, so the first draw must be refused.
			OnField(0, (field, server) =>
			{
				field.fieldContext.authenticate = new Authenticate();
				Assert.True(field.sceneDirector.TransitionWebShopMode(true, WebShopBootType.Gacha, 0));
				FrameUntil(field, () => Find("GachaOnce0") != null);
				Assert.Contains("ガチャ 1  x1  (Potion x1)", AllTexts());

				// No Potion in the bag: the shop says so and sends nothing.
				Assert.True(EngineLoop.Click(Find("GachaOnce0")));
				FrameUntil(field, () => AllTexts().Contains("ガチャを引くのに必要なアイテムが足りません."));
				Assert.Contains("ガチャを引くのに必要なアイテムが足りません.", AllTexts());
				ClickPopupButton(OpenPopup(), 0);
				// Only the login has been answered, so the refused draw sent nothing to the
				// server.
				Assert.Equal(1, server.Answered);

				// The stack is changed in place, and the shop must be back in Update before the
				// second press is accepted.
				GlobalData.userData.inventory.bag.items[0].stack = 1;
				FrameUntil(field, () => ((WebShopMenu)field.GetModeScene()).GetStateId() == WebShopMenu.StateId.Update);
				Assert.True(EngineLoop.Click(Find("GachaOnce0")));
				FrameUntil(field, () => Find("gachaResultPage") != null && Find("gachaResultPage").transform.childCount > 0);
				// The result page's first button skips the movie; the server's prize comes out.
				Assert.True(EngineLoop.Click(Find("gachaResultPage").transform.GetChild(0).gameObject));
				FrameUntil(field, () => AllTexts().Contains("Bronze Sword x2  *"));
				Assert.Contains("Bronze Sword x2  *", AllTexts());
				// Two answers: the login and the draw.
				Assert.Equal(2, server.Answered);
			});
		}

		[Fact]
		public void QuestRewardIsTakenAfterTheTradeIsConfirmed()
		{
			OnField(1, (field, server) =>
			{
				Assert.True(field.sceneDirector.TransitionQuestRewardMode(1));
				FrameUntil(field, () => Find("ShopItem1") != null);
				Assert.Contains("Ether Set", AllTexts());

				// The server shows the trade (QuestRewardTrade), the player confirms, the server gives it.
				Assert.True(EngineLoop.Click(Find("ShopItem0")));
				FrameUntil(field, () => AllTexts().Contains("報酬と交換"));
				Assert.Contains("+ Bronze Sword x1\n- 100 G", AllTexts());
				ClickText("はい");
				FrameUntil(field, () => AllTexts().Contains("報酬を受け取りました."));
				Assert.Contains("報酬を受け取りました.", AllTexts());
				Assert.Equal(2, server.Answered);
			});
		}

		[Fact]
		public void PresentIsTakenFromThePresentBox()
		{
			OnField(1, (field, server) =>
			{
				Assert.True(field.sceneDirector.TransitionPresentBoxMenuMode(true));
				var menu = (PresentBoxMenuMain)field.GetModeScene();
				FrameUntil(field, () => menu.GetStateId() == PresentBoxMenuMain.StateId.Update);
				Assert.Contains("x1", AllTexts());

				// The row's take button (the list's table view takes the press).
				var list = (LegacyUIPresentBoxList)typeof(PresentBoxMenuMain).GetField("_list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(menu);
				var useButton = (LegacyUIRawImage)typeof(LegacyUIPresentBoxButton).GetField("_useButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(list.GetItem(0));
				EngineLoop.Click(useButton.GetRectTransform().gameObject);
				FrameUntil(field, () => AllTexts().Contains("プレゼントを受け取りました."));
				Assert.Contains("プレゼントを受け取りました.", AllTexts());
				// The count has its own wait, so it is not assumed to be reached when the message
				// shows.
				FrameUntil(field, () => server.Answered == 2);
				Assert.Equal(2, server.Answered);
			});
		}

		[Fact]
		public void ItemFilterKeepsTheRankTheKindAndTheElementItNames()
		{
			var fireSword = new ItemData { itemCategory = ItemCategory.Sword, elementalType = ElementalType.Fire, rareRank = 3 };
			var gloves = new ItemData { itemCategory = ItemCategory.Hands };
			// A rank 3 item is kept by SuperRare and skipped by Rare.
			Assert.False(LegacyUISortFilterPopup.IsSkipItemFilter(ItemFilterType.RareRankSuperRare, fireSword));
			Assert.True(LegacyUISortFilterPopup.IsSkipItemFilter(ItemFilterType.RareRankRare, fireSword));
			Assert.False(LegacyUISortFilterPopup.IsSkipItemFilter(ItemFilterType.Sword, fireSword));
			Assert.True(LegacyUISortFilterPopup.IsSkipItemFilter(ItemFilterType.Dagger, fireSword));
			Assert.False(LegacyUISortFilterPopup.IsSkipItemFilter(ItemFilterType.FireElemental, fireSword));
			Assert.True(LegacyUISortFilterPopup.IsSkipItemFilter(ItemFilterType.WaterElemental, fireSword));
			// 素手 takes the gloves too.
			Assert.False(LegacyUISortFilterPopup.IsSkipItemFilter(ItemFilterType.BareHands, gloves));
			// Armor skips a sword, so a weapon does not count as armour.
			Assert.True(LegacyUISortFilterPopup.IsSkipItemFilter(ItemFilterType.Armor, fireSword));
		}
	}
}
