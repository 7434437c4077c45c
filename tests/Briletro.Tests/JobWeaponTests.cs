using System;
using Briletro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Briletro.Tests.FieldHarness;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	// Job weapon menu: a weapon built through the menu, the quest mode, and the rules its lists rest on.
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

		static FieldMain StartField(NetworkClient client)
		{
			return FieldHarness.StartField(new FieldContext { sendBuffer = new NetworkCommandBuffer(client) }, client, FrameAndPostUpdate);
		}

		//! Frames until a shown text holds this line; that text, or null after ten seconds.
		static Text FrameUntilShown(FieldMain field, string line)
		{
			Poll(() => { if (Shown(line) != null) return true; FrameAndPostUpdate(field); return false; });
			return Shown(line);
		}

		[Fact]
		public void BuildsBronzeSwordAndTheListHoldsItWithTheServersNewAbility()
		{
			var server = StartServer();
			try
			{
				var client = Connect(server);
				FieldMain field = StartField(client);
				var save = new SaveData();
				save.characterDatas.Add(new CharacterData());
				var user = new UserData();
				user.inventory.bag.items = new[] { new UniqueItemData { uniqueId = 1, itemId = 21001, stack = 1, buildup = 1 }, new UniqueItemData { uniqueId = 5, itemId = 40001, stack = 5 } };	// Bronze Sword, Iron Ore
				user.inventory.bag.itemNum = 2;
				user.inventory.gold.money = 1000;
				var master = new MasterDatas();
				Assert.True(master.Load());
				GlobalData.saveData = save;
				GlobalData.userData = user;
				GlobalData.masterDatas = master;
				Assert.True(field.sceneDirector.TransitionJobWeaponMenuMode());

				// After the stand-in's job list the build list holds Bronze Sword (Warrior's); its 進化 button
				// opens the ability groups, a group's 選択 its abilities, the info panel's button the confirmation.
				Transform row = FrameUntilShown(field, "Bronze Sword").transform.parent;
				Assert.NotNull(FrameUntilShown(field, "TODO:Warrior専用武器"));
				for (int i = 0; i < 30; i++) FrameAndPostUpdate(field);	// the list opens; its rows take presses after
				EngineLoop.ClickAt(EngineLoop.ScreenPointOf(row.GetChild(2).gameObject));
				EngineLoop.ClickAt(EngineLoop.ScreenPointOf(FrameUntilShown(field, "TODO:選択").gameObject));	// グループA
				Assert.NotNull(FrameUntilShown(field, "TODO:グループA"));
				EngineLoop.ClickAt(EngineLoop.ScreenPointOf(Find("JobWeaponInfo").transform.Find("Button").gameObject));
				Assert.NotNull(FrameUntilShown(field, "武器を進化させてアビリティを付与しますか？"));
				EngineLoop.Click(Find("PopupButton1"));

				// The JobWeapon reply: the result names the new ability; the listed weapon holds it.
				Assert.NotNull(FrameUntilShown(field, "★2 : Sharpness+10"));
				EngineLoop.Click(Find("PopupButton0"));
				Assert.Same(row, FrameUntilShown(field, "Bronze Sword").transform.parent);
				JobWeaponAbilityParameter ability = Assert.Single(user.inventory.bag.GetItemData(1).jobWeaponAbilities);
				Assert.Equal(1, ability.abilityEffectId);
				client.Destroy();
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void QuestModeWaitsForTheServersJobListThenOpensTheQuestList()
		{
			var server = StartServer();
			try
			{
				var client = Connect(server);
				FieldMain field = StartField(client);
				FieldContext context = field.fieldContext;
				Action frame = () => FrameAndPostUpdate(field);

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
				Poll(() => { if (!save.GetPlayer().status.jobData.updateJobList) return true; frame(); return false; });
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
