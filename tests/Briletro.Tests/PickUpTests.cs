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

	/// Picking things up on the field: a map's chest opened through the trade menu, and the present box
	/// that the story's progress opens in the system menu's partner menu.
	[Collection("Engine")]
	public class PickUpTests : IDisposable
	{
		public PickUpTests()
		{
			EngineLoop.Reset();
			GameMainSingleton.UseInactive();
			SoundManager.Initialize();
			ResourceManager.Initialize();
			UICanvasManager.getInstance().deleteAll();
			UIGlobal.uiManager = new UIManager();
		}

		public void Dispose()
		{
			ResourceManager.Terminate();
			UICanvasManager.getInstance().deleteAll();
			EngineLoop.Reset();
		}

		static Text Shown(string text)
		{
			return EngineLoop.rootObjects.SelectMany(r => r.GetComponentsInChildren<Text>()).FirstOrDefault(t => t.text == text && t.gameObject.activeInHierarchy);
		}

		[Fact]
		public void ChestOnTheMapIsOpenedThroughTheTradeMenu()
		{
			var server = StartServer("replies.chest.json");
			var client = new NetworkClient();
			try
			{
				Assert.True(GlobalData.masterDatas.Load());
				Connect(server, client);
				var context = new FieldContext();
				context.sendBuffer = new NetworkCommandBuffer(client);
				var field = new FieldMain(context);
				field.Start(client);
				FrameAndPostUpdate(field);

				// Map 3's chest (its trigger 20), activated as the target menu's entry does: the server
				// names what it holds, and its trade enters the trade menu.
				field.LoadMap(3);
				MapActionPoint chest = context.actionPointManager.dropChests.GetById(20);
				Assert.Equal("宝箱", chest.GetDisplayName());
				chest.OnActivate();
				Assert.Equal("open", chest.GetAnimation());
				FrameUntil(field, () => Shown("+ Bronze Sword x1\n+ 300 G") != null, FrameAndPostUpdate);
				Assert.Equal(FieldState.TradeMenuMode, field.GetState());

				// はい takes it; the server's inventory update for the chest ends the menu.
				Transform yes = Shown("はい").transform;
				Assert.True(EngineLoop.Click(yes.parent.GetChild(yes.GetSiblingIndex() + 1).gameObject));
				FrameUntil(field, () => field.GetState() == FieldState.WalkNormal, FrameAndPostUpdate);
				Assert.Equal(FieldState.WalkNormal, field.GetState());
				Assert.Null(Shown("+ Bronze Sword x1\n+ 300 G"));
				Assert.Equal(2, server.Answered);
			}
			finally
			{
				client.Destroy();
				server.Stop();
			}
		}

		[Fact]
		public void StoryProgressOpensThePartnerMenuWithThePresentBox()
		{
			SaveData savedSave = GlobalData.saveData;
			try
			{
				GlobalData.saveData = new SaveData();
				GlobalData.saveData.characterDatas.Add(new CharacterData { id = 1001 });
				GlobalData.saveData.characterDatas.Add(new CharacterData { id = 1002 });
				GlobalData.saveData.playerId = 1001;
				GlobalData.saveData.partnerId = 1002;
				GlobalData.saveData.partyMemberIds.AddRange(new[] { 1001, 1002 });
				var context = new FieldContext();
				context.sendBuffer = new NetworkCommandBuffer(null);
				var field = new FieldMain(context);
				field.Start();
				field.netField.AddReceiver(GlobalData.saveData);
				FrameAndPostUpdate(field);

				// The story's progress sets global flag 3 (the partner menu), as the title flow's receiver keeps it.
				var buffer = new ByteBuffer(4);
				buffer.WriteByte((byte)EventCode.StoryProgress);
				var writer = new NetworkWriter(buffer);
				writer.WriteParameterCount(1);
				writer.WriteParameterCode(205);
				buffer.WriteByte((byte)NetworkSerializeType.ParameterPacket);
				writer.WriteRequestCode(RequestCode.Parameter);
				writer.WriteParameterCount(1);
				writer.WriteParameterCode(0);
				writer.WriteIntArray(new[] { GlobalFlag.PartnerMenuEnabled }, 0, 1);
				var bytes = new byte[buffer.GetPosition()];
				Array.Copy(buffer.GetBuffer(), bytes, bytes.Length);
				field.netField.receiveBuffer.Add(new SerializedEventBytes(bytes));
				FrameAndPostUpdate(field);
				Assert.True(GlobalData.saveData.IsGlobalFlag(GlobalFlag.PartnerMenuEnabled));
				Assert.False(GlobalData.saveData.IsGlobalFlag(GlobalFlag.SkillDeckMenuEnabled));

				// The system menu lists パートナー; its partner menu offers the present box, which enters its mode.
				Assert.True(field.sceneDirector.TransitionSystemMenuMode());
				for (int i = 0; i < 10; i++) FrameAndPostUpdate(field);
				EngineLoop.Click(Shown("パートナー").GetComponentInParent<LegacyUITableViewCell>().gameObject);
				for (int i = 0; i < 10; i++) FrameAndPostUpdate(field);
				EngineLoop.Click(Shown("プレゼントボックス").GetComponentInParent<LegacyUITableViewCell>().gameObject);
				for (int i = 0; i < 10; i++) FrameAndPostUpdate(field);
				Assert.Equal(FieldState.PresentBoxMenuMode, field.GetState());
			}
			finally
			{
				GlobalData.saveData = savedSave;
			}
		}
	}
}
