/*
 * Tests the status menu and the save-data, equipment-list, filter, sort and job-level rules
 * beneath it. Each test gets EngineLoop.Reset and an inactive GameMain from the constructor, so
 * the field's menus can register without starting the title. Dispose clears the GlobalData party,
 * character and bag state that the first test writes through the real UI. The first test drives
 * FieldMain by clicks and frames; the others call the rule methods directly with small hand-built
 * master data.
 */
using System;
using Briletro;
using UnityEngine;
using Xunit;
using static Briletro.Tests.FieldHarness;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// The status menu: opened from the field's side menu, its equipment page, and the rules it rests on.
	[Collection("Engine")]
	public class StatusTests : IDisposable
	{
		/// <summary>
		/// The character id used in the party packet, the status lookup and the equip reply; all
		/// three must agree for the slot checks to find the character.
		/// </summary>
		const int PlayerId = 7;
		const int WeaponItemId = 9001;
		/// <summary>
		/// The instance id, not the master id, is what an equipment slot stores and what the slot
		/// assertions compare.
		/// </summary>
		const long WeaponUniqueId = 500;

		/// <summary>
		/// xUnit builds a new instance per test, so this reset runs before every test.
		/// </summary>
		public StatusTests()
		{
			EngineLoop.Reset();
			GameMainSingleton.UseInactive();
		}

		/// <summary>
		/// Runs after each test, passed or failed, because GlobalData is static and the next test
		/// in the collection would see the party, characters and bag left here.
		/// </summary>
		public void Dispose()
		{
			GlobalData.saveData.characterDatas.Clear();
			GlobalData.saveData.partyMemberIds.Clear();
			GlobalData.userData.inventory.bag = new ItemBag();
			EngineLoop.Reset();
		}

		/// <summary>
		/// Returns a new ItemData on each call, so tests can change id, flags or rareRank without
		/// touching another test's copy; the tests below list it for EquipsIndex.MainWeapon.
		/// </summary>
		static ItemData Weapon()
		{
			var weapon = new ItemData();
			weapon.id = WeaponItemId;
			weapon.name = "TestSword";
			weapon.itemCategory = ItemCategory.Sword;
			weapon.equipFlags = ItemEquipFlag.RightArm | ItemEquipFlag.Weapon;
			return weapon;
		}

		[Fact]
		public void SideMenuOpensTheStatusMenuAndTheEquipmentPageEquipsAnItemFromTheBag()
		{
			// One sword in the bag.
			SaveData saveData = GlobalData.saveData;
			// The bag entry carries its ItemData directly and also points at it by itemId.
			var sword = new UniqueItemData { uniqueId = WeaponUniqueId, itemId = WeaponItemId, stack = 1 };
			sword.itemData = Weapon();
			GlobalData.userData.inventory.bag = new ItemBag { items = new[] { sword }, itemNum = 1 };
			// Keeps the shared master records so the finally block can put them back.
			ItemData[] records = GlobalData.masterDatas.masterItemData.records;
			// The master table holds only the sword, so any lookup by WeaponItemId finds it.
			GlobalData.masterDatas.masterItemData.records = new[] { sword.itemData };
			try
			{
				SoundManager.Initialize();
				ResourceManager.Initialize();
				// Canvases are emptied and a new UIManager is set so the field builds its menus
				// from nothing.
				UICanvasManager.getInstance().deleteAll();
				UIGlobal.uiManager = new UIManager();
				var context = new FieldContext();
				context.connectingIcon = new LegacyUIConnectingIcon(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.VERY_FRONT_MENU).canvasTransform);
				context.sendBuffer = new NetworkCommandBuffer(null);
				var field = new FieldMain(context);
				field.Start();
				// The party's status after the login (the player alone), handed to the receivers the title adds.
				var party = new StatusEvent { playerStatuses = new[] { new PlayerStatusPacket { characterId = PlayerId, name = "Hero" } } };
				// HandTo returns true only when the target took the event; both the save data and
				// the character manager must hold the party before the menu can show the player.
				Assert.True(FieldNetwork.HandTo(saveData, party));
				Assert.True(FieldNetwork.HandTo(field.fieldContext.characterManager, party));
				Frame(field);

				// The side menu's Character button: the status page with the player's profile.
				Assert.True(EngineLoop.Click(Find("SideMenuButton0")));
				// The frames let the click's effects run before the state is checked.
				for (int i = 0; i < 5; i++) Frame(field);
				Assert.Equal(FieldState.StatusMenuMode, field.GetState());
				Assert.NotNull(Find("ProfileWindow"));

				// The equipment page lists the sword for the main weapon part; choosing it and the
				// equip button puts it in the slot.
				Assert.True(EngineLoop.Click(Find("SideMenuButton2")));
				for (int i = 0; i < 3; i++) Frame(field);
				Assert.True(EngineLoop.Click(Find("EquipItem0")));
				for (int i = 0; i < 3; i++) Frame(field);
				Assert.True(EngineLoop.Click(Find("EquipButton")));
				for (int i = 0; i < 3; i++) Frame(field);
				// The status is fetched after equipping; the reply below changes this same object.
				CharacterStatus status = saveData.GetCharacterStatus(PlayerId);
				Assert.Equal(WeaponUniqueId, status.equipData.GetItemUniqueId(EquipsIndex.MainWeapon));

				// The server's reply decides: here it keeps the slot empty, and the menu follows it.
				var reply = new EquipEvent { characterId = PlayerId, classification = EquipReq.Classification.Main, itemUniqueIds = new long[CharacterStatus.EquipMax] };
				// The reply goes to the mode scene, the open status menu, which applies it to the
				// character's equipment.
				Assert.True(FieldNetwork.HandTo(field.GetModeScene(), reply));
				Assert.Equal(0, status.equipData.GetItemUniqueId(EquipsIndex.MainWeapon));
			}
			finally
			{
				// Runs even when an assertion throws, so later tests see the original item master.
				GlobalData.masterDatas.masterItemData.records = records;
			}
		}

		[Fact]
		public void APartyStatusMakesItsLeaderThePlayerKeepsEachMembersDataAndEmptiesTheSlotsItDoesNotSend()
		{
			// A fresh SaveData, not GlobalData, so nothing needs clearing afterwards.
			var saveData = new SaveData();
			// Equip ids are positional by slot: Member(7, 500, 0, 0, 501) puts 500 in the first
			// slot and 501 in the fourth.
			PlayerStatusPacket Member(int id, params long[] equips) => new PlayerStatusPacket { characterId = id, name = "m" + id, equips = equips };
			// LeaderIndex 1 picks the second packet, so character 8 becomes the player.
			saveData.OnRecvStatusEvent(new StatusEvent { LeaderIndex = 1, playerStatuses = new[] { Member(7, 500, 0, 0, 501), Member(8) } });
			Assert.Equal(8, saveData.GetPlayer().id);
			Assert.Equal(new[] { 7, 8 }, saveData.partyMemberIds);
			Assert.Equal(7, saveData.GetEquipCharacterId(501));
			CharacterData first = saveData.GetCharacterData(7);

			// Again with the first member's main weapon alone: the same data, the other slot empty; one who left is gone.
			saveData.OnRecvStatusEvent(new StatusEvent { playerStatuses = new[] { Member(7, 500) } });
			Assert.Same(first, saveData.GetCharacterData(7));
			Assert.Equal(0, saveData.GetEquipCharacterId(501));
			Assert.Null(saveData.GetCharacterData(8));
			Assert.Equal(7, saveData.GetPlayer().id);
		}

		[Fact]
		public void TheNormalTabListsAvatarEnabledEquipmentTooWhileTheAvatarTabsRequireIt()
		{
			ItemData plain = Weapon();
			ItemData avatarEnabled = Weapon();
			avatarEnabled.id = WeaponItemId + 1;
			avatarEnabled.flags = ItemFlag.AvatarEnabled;
			// Unique id 1 is the plain sword and 2 the avatar-enabled one.
			var items = new[] { new UniqueItemData { uniqueId = 1, itemId = plain.id, itemData = plain }, new UniqueItemData { uniqueId = 2, itemId = avatarEnabled.id, itemData = avatarEnabled } };
			var context = new StatusMenuContext { masterDatas = GlobalData.masterDatas, saveData = new SaveData(), userData = new UserData() };
			context.userData.inventory.bag = new ItemBag { items = items, itemNum = 2 };
			// An empty filter array lists every candidate; only the tab differs between the two
			// calls.
			long[] Listed(UIEquipItemListWindow.ItemListTabType tab) => UIEquipItemListWindow.CreateItemList(context, tab, EquipsIndex.MainWeapon, new SortFilterTypeData[0]).ConvertAll(d => d.uniqueData.uniqueId).ToArray();
			Assert.Equal(new long[] { 1, 2 }, Listed(UIEquipItemListWindow.ItemListTabType.Normal));
			Assert.Equal(new long[] { 2 }, Listed(UIEquipItemListWindow.ItemListTabType.Avatar));
		}

		[Fact]
		public void ASkillIsLearnedFromTheFirstJobThatTeachesIt()
		{
			// Both jobs teach skill 11: job 1 at level 5, job 2 at level 1.
			var master = new MasterJobSkillData();
			master.records = new[]
			{
				new JobSkillData { id = 1, levels = new[] { new JobSkillLevelData { level = 5, skillIds = new[] { 10, 11 } } } },
				new JobSkillData { id = 2, levels = new[] { new JobSkillLevelData { level = 1, skillIds = new[] { 11 } } } },
			};
			int jobId, level;
			// The answer is job 1 at level 5, the first record in order, although job 2 teaches it
			// at a lower level.
			Assert.True(LegacyUIStatusWindow.GetLearnSkillJobIdAndLevel(11, master, out jobId, out level));
			Assert.Equal((1, 5), (jobId, level));
			// A skill no job lists returns false.
			Assert.False(LegacyUIStatusWindow.GetLearnSkillJobIdAndLevel(99, master, out jobId, out level));
		}

		[Fact]
		public void ItemFilterGroupsAreAndedAndEntriesWithinAGroupOred()
		{
			ItemData weapon = Weapon();
			weapon.rareRank = 3;
			// Both entries carry 0 as their second value, so they share a group; rank 3 matches
			// one of them and the item stays.
			var rarity3or4 = new[] { new SortFilterTypeData(3, 0, "3"), new SortFilterTypeData(4, 0, "4") };
			Assert.False(LegacyUISortFilterItem.IsSkipFilter(weapon, rarity3or4));
			// The armor entry carries 1, a second group; the sword meets the rarity group but not
			// the armor one, so it is skipped.
			var rarity3AndArmor = new[] { new SortFilterTypeData(3, 0, "3"), new SortFilterTypeData((int)LegacyUISortFilterItem.ItemFilterType.Armor, 1, "armor") };
			Assert.True(LegacyUISortFilterItem.IsSkipFilter(weapon, rarity3AndArmor));
			// No filters never skip an item.
			Assert.False(LegacyUISortFilterItem.IsSkipFilter(weapon, new SortFilterTypeData[0]));
		}

		[Fact]
		public void ItemSortDescendingKeepsEqualKeysInReverseIdOrder()
		{
			// overLimit values 2, 5, 2: b has the largest key, while a and c tie.
			var a = new UniqueItemData { uniqueId = 1, itemId = 1, overLimit = 2 };
			var b = new UniqueItemData { uniqueId = 2, itemId = 2, overLimit = 5 };
			var c = new UniqueItemData { uniqueId = 3, itemId = 3, overLimit = 2 };
			foreach (var item in new[] { a, b, c }) item.itemData = Weapon();
			var items = new[] { a, b, c };
			var sort = new ItemSort();
			sort.SetItemSortType(ItemSortType.LimitBreakDesc);
			// The cache is filled for the same sort type and count before the sort runs.
			sort.CacheBySortType(ItemSortType.LimitBreakDesc, items, 3, GlobalData.masterDatas, null);
			sort.ExecuteItemSort(items, 3);
			// Descending gives b (5) first, then the tie in reverse unique id order: c (3) before
			// a (1).
			Assert.Equal(new long[] { 2, 3, 1 }, Array.ConvertAll(items, i => i.uniqueId));
		}

		[Fact]
		public void StatusTakesTheJobRowOfTheHighestLevelNotAboveTheCharacters()
		{
			var masterDatas = new MasterDatas();
			// nextExp is level times 100, so the row chosen can be read from it.
			JobStatusLevelData Row(int level, int hp) { var r = new JobStatusLevelData { level = level, nextExp = level * 100 }; r.baseParameter.maxHitPoint = hp; return r; }
			masterDatas.masterJobStatusData.records = new[] { new JobStatusData { id = 3, levels = new[] { Row(1, 50), Row(10, 120), Row(20, 300) } } };
			var status = new CharacterStatus();
			status.growth.jobId = 3;
			status.growth.baseLevel = 15;
			// Base level 15 falls between rows 10 and 20; the row for level 10 is taken, giving
			// maxHitPoint 120 and nextExp 10 × 100 = 1000.
			status.CalculateParameterAll(masterDatas, null, null);
			Assert.Equal(120, status.parameter.equipParam.maxHitPoint);
			Assert.Equal(1000, status.parameter.nextExp);

			// A job the master does not hold leaves every value 0.
			status.growth.jobId = 4;
			status.CalculateParameterAll(masterDatas, null, null);
			Assert.Equal(0, status.parameter.equipParam.maxHitPoint);
		}
	}
}
