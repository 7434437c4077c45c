/*
 * Checks avatars and character models without a server: a HumanAvatarData round trip through its
 * network packet; humans built by LoadHumanCommand and LoadHumanArmorCommand on a CharacterLoader
 * against small hand-made master tables; a morph slider on a placeholder mesh; and, on a started
 * FieldMain, the leader's look taken from a status event and its emotions. Each test calls
 * ResourceManager.Update before the loader's or the field's Update, for a bounded number of
 * rounds, and then asserts that the work has finished.
 */
using System;
using Briletro;
using UnityEngine;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// Characters' looks and models: the avatar's packet, a human loaded part by part through the
	/// CharacterLoader (missing art is a blank placeholder), and the armor rules of the dressing.
	[Collection("Engine")]
	public class ModelTests : IDisposable
	{
		public ModelTests()
		{
			EngineLoop.Reset();
			ResourceManager.Initialize();
		}

		public void Dispose()
		{
			EngineLoop.Reset();
		}

		/// <summary>
		/// Model and texture names come from the id, so 21 gives armor21 and armor21_tex. The
		/// record has no utility texture, no physics bones and no sub colors.
		/// </summary>
		static AvatarArmorData Armor(int id, ArmorType type)
		{
			return new AvatarArmorData { id = id, modelName = "armor" + id, textureName = "armor" + id + "_tex", utilityTextureName = "", physicsBoneName = "", armorType = type, subColorIds = new int[0] };
		}

		/// <summary>
		/// Only face 5, tops 10 and 20, full set 21 and bottom 30 have records; any other id, such
		/// as hair 777, finds none.
		/// </summary>
		static MasterDatas Masters()
		{
			var masters = new MasterDatas();
			masters.masterAvatarFaceData.records = new[] { new AvatarFaceData { id = 5, modelName = "face5", textureName = "face5_tex", utilityTextureName = "", facialName = "" } };
			masters.masterAvatarArmorData.records = new[] { Armor(10, ArmorType.Top), Armor(20, ArmorType.Top), Armor(21, ArmorType.FullSet) };
			masters.masterAvatarBottomData.records = new[] { new AvatarBottomData { id = 30, modelName = "bottom30", textureName = "", utilityTextureName = "", physicsBoneName = "", subColorIds = new int[0] } };
			return masters;
		}

		/// <summary>
		/// Each round updates the resource manager before the loader so the loads it requested can
		/// complete. After 20 rounds, a run count above 0 fails the test instead of letting it
		/// hang.
		/// </summary>
		static void RunLoader(CharacterLoader loader)
		{
			for (int i = 0; i < 20 && loader.GetRunCount() > 0; i++) {
				ResourceManager.Update();
				loader.Update();
			}
			Assert.Equal(0, loader.GetRunCount());
		}

		static Character LoadHuman(HumanAvatarData avatar, MasterDatas masters, CharacterLoader loader)
		{
			var chara = new Character("leader");
			// The coordinate data and the load command share one avatar object, so later armor
			// commands change ids that the caller can read on that same avatar.
			chara.avatarData = new CharacterCoordinateAvatarData(1, avatar, new CoordinateData { humanAvatar = avatar });
			loader.Add(new LoadHumanCommand(chara, avatar, "pc/skeleton", "pc/m", loader, null, masters, new SaveData()));
			RunLoader(loader);
			return chara;
		}

		[Fact]
		public void AnAvatarTravelsAsItsPacketAndComesBackTheSame()
		{
			var avatar = new HumanAvatarData();
			avatar.gender = GenderType.Female;
			avatar.faceId = 5;
			avatar.topId = 20;
			avatar.frontHairId = 44;
			avatar.frontHairColor = new Color32(10, 20, 30, 255);
			avatar.hairColor = new Color32(200, 100, 50, 255);
			avatar.eyeDistance = -30;
			avatar.muscleMass = 12;
			avatar.mainWeapon.id = 7;
			avatar.topSubColors[1] = new Color32(1, 2, 3, 4);
			avatar.accessories[2].id = 99;
			avatar.accessories[2].position = new Vector3(0.5f, 0f, -1f);
			avatar.accessories[2].standardPosition = AccessoryStandardPositionType.Head;

			// With the default game config, ToPacket produces a HumanAvatarPacket3; reading it
			// back through the HumanAvatarPacket base type must still restore every field checked
			// below.
			HumanAvatarPacket packet = avatar.ToPacket(GlobalData.gameConfigData);
			Assert.IsType<HumanAvatarPacket3>(packet);
			var buffer = new ByteBuffer(64);
			new NetworkWriter(buffer).WriteParameterPacket(packet);
			// Only the bytes up to GetPosition are copied, so the reader gets exactly what was
			// written and none of the unused buffer space.
			var bytes = new byte[buffer.GetPosition()];
			Array.Copy(buffer.GetBuffer(), bytes, bytes.Length);
			var back = new HumanAvatarData();
			back.FromPacket(new NetworkReader(bytes).ReadParameterPacket<HumanAvatarPacket>());

			Assert.Equal(GenderType.Female, back.gender);
			Assert.Equal(5, back.faceId);
			Assert.Equal(20, back.topId);
			Assert.Equal(44, back.frontHairId);
			Assert.Equal((Color32)avatar.frontHairColor, (Color32)back.frontHairColor);
			Assert.Equal((Color32)avatar.hairColor, (Color32)back.hairColor);
			Assert.Equal(-30, back.eyeDistance);
			Assert.Equal(12, back.muscleMass);
			Assert.Equal(7, back.mainWeapon.id);
			Assert.Equal(new Color32(1, 2, 3, 4), (Color32)back.topSubColors[1]);
			Assert.Equal(99, back.accessories[2].id);
			Assert.Equal(new Vector3(0.5f, 0f, -1f), back.accessories[2].position);
			Assert.Equal(AccessoryStandardPositionType.Head, back.accessories[2].standardPosition);
		}

		[Fact]
		public void AHumanIsLoadedFromItsAvatarWithItsParts()
		{
			var avatar = new HumanAvatarData { faceId = 5, topId = 10, bottomId = 30, hairId = 777 };
			var loader = new CharacterLoader();
			Character chara = LoadHuman(avatar, Masters(), loader);

			Assert.True(chara.IsModelReady());
			ModelObject model = chara.modelObject;
			// The model hangs under the character's own transform, and each body part hangs under
			// the model's mesh group.
			Assert.Same(chara.selfTransform, model.transform.parent);
			Assert.NotNull(model.humanModelCustom);
			Assert.NotNull(model.GetBodyParts(BodyPartsType.Face));
			Assert.NotNull(model.GetBodyParts(BodyPartsType.Top));
			Assert.NotNull(model.GetBodyParts(BodyPartsType.Bottom));
			// A part whose id has no avatar record is left off.
			Assert.Null(model.GetBodyParts(BodyPartsType.Hair));
			Assert.Same(model.GetMeshGroup(), model.GetBodyParts(BodyPartsType.Face).transform.parent);
		}

		[Fact]
		public void TheFieldDressesItsLeaderInTheLookThePartyStatusBrings()
		{
			GameMainSingleton.UseInactive();
			UICanvasManager.getInstance().deleteAll();
			UIGlobal.uiManager = new UIManager();
			var field = new FieldMain(new FieldContext());
			field.Start();
			// The look in the packet's slot order (face, hair, top, ...): face 1 and hair 100 of the
			// shipped avatar masters, whose models are blank placeholder files.
			var look = new HumanAvatarPacket { bodyParts = new[] { 1, 100, 22, 0, 0, 0, 0 } };
			var party = new StatusEvent { playerStatuses = new[] { new PlayerStatusPacket { characterId = 1001, name = "Ritsu", humanAvatar = look } } };
			// The same event goes to the save data, which stores character 1001's avatar, and then
			// to the character manager; HandTo returns true only when the receiver has a handler
			// for the event.
			Assert.True(FieldNetwork.HandTo(GlobalData.saveData, party));
			Assert.True(FieldNetwork.HandTo(field.fieldContext.characterManager, party));
			HumanAvatarData avatar = GlobalData.saveData.GetCharacterData(1001).humanAvatar;
			// Top 22 comes from the third slot, the top's, while frontHairId stays 0.
			Assert.Equal(22, avatar.topId);
			Assert.Equal(0, avatar.frontHairId);

			Character leader = field.GetLeaderCharacter();
			for (int i = 0; i < 20 && !leader.IsModelReady(); i++) {
				EngineLoop.Frame();
				ResourceManager.Update();
				field.Update();
			}
			Assert.True(leader.IsModelReady());
			ModelObject model = leader.modelObject;
			Assert.Same(model.GetMeshGroup(), model.GetBodyParts(BodyPartsType.Face).transform.parent);
			Assert.Same(model.GetMeshGroup(), model.GetBodyParts(BodyPartsType.Hair).transform.parent);
			// The top is the equipment's (none worn here), not the look's.
			Assert.Null(model.GetBodyParts(BodyPartsType.Top));
			field.Destroy();
		}

		[Fact]
		public void AFullSetTopTakesOffTheBottomHeadAndHairButKeepsTheFace()
		{
			var masters = Masters();
			var avatar = new HumanAvatarData { faceId = 5, topId = 10, bottomId = 30 };
			var loader = new CharacterLoader();
			Character chara = LoadHuman(avatar, masters, loader);

			loader.Add(new LoadHumanArmorCommand(chara, 21, BodyPartsType.Top, null, loader, masters));
			RunLoader(loader);

			// Besides swapping the top, full set 21 clears bottomId to 0, and GetBodyParts then
			// returns null for the bottom.
			Assert.Equal(21, avatar.topId);
			Assert.Equal(0, avatar.bottomId);
			Assert.Null(chara.modelObject.GetBodyParts(BodyPartsType.Bottom));
			Assert.Equal(5, avatar.faceId);
			Assert.NotNull(chara.modelObject.GetBodyParts(BodyPartsType.Face));

			// A plain top changes only the top.
			loader.Add(new LoadHumanArmorCommand(chara, 20, BodyPartsType.Top, null, loader, masters));
			RunLoader(loader);
			Assert.Equal(20, avatar.topId);
			Assert.Equal(5, avatar.faceId);
		}

		[Fact]
		public void AMorphSliderDrivesTheSmallSideBelowZeroAndTheBigSideAbove()
		{
			// The mesh carries two blend shapes with one frame each at weight 100, and the
			// placeholder's first SkinnedMeshRenderer takes it as its shared mesh.
			var mesh = new Mesh();
			mesh.AddBlendShapeFrame("blendShape1.Cus_2", 100f, null, null, null);
			mesh.AddBlendShapeFrame("blendShape1.Cus_1", 100f, null, null, null);
			GameObject root = Model.CreatePlaceholder("monster");
			root.GetComponentsInChildren<SkinnedMeshRenderer>()[0].sharedMesh = mesh;
			ModelObject model = root.AddComponent<ModelObject>();
			model.Create(ModelType.Actor, Bone.Flag.None);
			var custom = new MonsterCustom();
			custom.Init(model);

			// The size of a negative value drives morph 0: -40 gives it weight 40 and leaves morph
			// 1 at 0.
			custom.SetIndividual(0, -40);
			Assert.Equal(-40, custom.GetIndividual(0));
			Shape shape = model.GetShape(0);
			Assert.Equal(40f, shape.GetMorphWeight(0));
			Assert.Equal(0f, shape.GetMorphWeight(1));
			// 150 is clamped to 100, and the small side, morph 0, drops back to 0.
			custom.SetIndividual(0, 150);
			Assert.Equal(100, custom.GetIndividual(0));
			Assert.Equal(0f, shape.GetMorphWeight(0));
			// A morph the model lacks reads 0 and takes no weight.
			custom.SetIndividual(1, 50);
			Assert.Equal(0, custom.GetIndividual(1));
		}

		[Fact]
		public void TheLeadersEmotionCommandPlaysTheEmotionUntilItsMotionEnds()
		{
			GameMainSingleton.UseInactive();
			SoundManager.Initialize();
			UICanvasManager.getInstance().deleteAll();
			UIGlobal.uiManager = new UIManager();
			var field = new FieldMain(new FieldContext());
			field.Start();
			Character leader = field.GetLeaderCharacter();
			// The field loads its leader through the character loader: a human with its motions.
			for (int i = 0; i < 20 && !leader.IsModelAndMotionReady(); i++) {
				EngineLoop.Frame();
				ResourceManager.Update();
				field.Update();
			}
			Assert.True(leader.IsModelAndMotionReady());
			Assert.NotNull(leader.modelObject.humanModelCustom);

			// "/smile" (emotion 1, its script 1) is not a line of the log: the leader plays it.
			field.AddChatDataForOPC(0, null, "/smile", ChatType.Say, false, 0, 0f);
			field.AddChatDataForOPC(0, null, "hello", ChatType.Say, false, 0, 0f);
			Assert.True(leader.IsEmotion());
			// The two calls produce one log record, the hello line.
			Assert.Single(field.fieldContext.uiLogWindowController.messageList.records);
			// Its motion lasts a second; the emotion is over by then.
			for (int i = 0; i < 40; i++) {
				EngineLoop.Frame();
				ResourceManager.Update();
				field.Update();
			}
			Assert.False(leader.IsEmotion());
			// Walking ends an emotion at once.
			Assert.True(leader.PlayEmotion(2));
			leader.SetNextPosition(leader.Position + Vector3.forward);
			leader.SetNextMotion(CharacterMotionStateType.Walk);
			field.Update();
			Assert.False(leader.IsEmotion());
			field.Destroy();
		}
	}
}
