/*
 * Saves and loads SaveData through a file in a fresh temp folder set as
 * Application.persistentDataPath. Values written by one instance come back in a new Load, three
 * malformed files load as defaults, and equipment lookups find an item's character and slot. Each
 * test gets its own folder, made in the constructor and deleted with its contents in Dispose,
 * which also puts back the old path.
 */
using System;
using System.IO;
using Briletro;
using UnityEngine;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	// Local save: written to a file under Application.persistentDataPath and read back at the next start.
	public class SaveDataTests : IDisposable
	{
		/// <summary>
		/// A Guid in "N" form, 32 hex digits, keeps each test's folder apart from any other run's.
		/// </summary>
		readonly string _folder = Path.Combine(Path.GetTempPath(), "briletro-save-" + Guid.NewGuid().ToString("N"));
		readonly string _previous = Application.persistentDataPath;

		public SaveDataTests()
		{
			Directory.CreateDirectory(_folder);
			Application.persistentDataPath = _folder;
		}

		public void Dispose()
		{
			Application.persistentDataPath = _previous;
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void SettingsAreReadBackAfterRestart()
		{
			SaveData first = SaveData.Load();
			first.configData.SetAgreeTermsVersion(3);
			first.configData.SetHeadAvatarVisibleType(VisibleHeadAccessoryType.VisiblePartner);
			first.language = Language.English;
			first.itemSortType = ItemSortType.RareRankDesc;
			first.itemFilterList = new[] { (int)ItemFilterType.Weapon };
			first.SetEmotionUnlockFlag(9, true);
			first.Save();

			// A second Load reads the file back into a new instance, as at the next start.
			SaveData restarted = SaveData.Load();

			Assert.Equal(3, restarted.configData.GetAgreeTermsVersion());
			Assert.Equal(VisibleHeadAccessoryType.VisiblePartner, restarted.configData.GetHeadAvatarVisibleType());
			Assert.Equal(Language.English, restarted.language);
			Assert.Equal(ItemSortType.RareRankDesc, restarted.itemSortType);
			Assert.Equal(new[] { (int)ItemFilterType.Weapon }, restarted.itemFilterList);
			Assert.True(restarted.IsEmotionUnlockFlag(9));
			// Only flag 9 was set, so its neighbour 8 stays off.
			Assert.False(restarted.IsEmotionUnlockFlag(8));
		}

		[Theory]
		[InlineData(new byte[0])]
		[InlineData(new byte[] { 0x73, 0x61, 0x76, 0x65, 9, 0, 0, 0 })]
		[InlineData(new byte[] { 0x73, 0x61, 0x76, 0x65, 1, 0, 0, 0, 5 })]
		public void EmptyOtherVersionOrCutFileGivesDefaults(byte[] file)
		{
			// Overwrites the save file with the case's bytes before loading. For all three rows,
			// Load returns defaults: terms version 0, Circle shadows and Japanese.
			File.WriteAllBytes(Path.Combine(_folder, SaveData.FileName), file);

			SaveData saveData = SaveData.Load();

			Assert.Equal(0, saveData.configData.GetAgreeTermsVersion());
			Assert.Equal(ShadowType.Circle, saveData.configData.GetShadowType());
			Assert.Equal(Language.Japanese, saveData.language);
		}

		[Fact]
		public void EquippedItemIsFoundOnItsCharacterAndSlot()
		{
			var saveData = new SaveData();
			var player = new CharacterData { id = 10 };
			var partner = new CharacterData { id = 20 };
			partner.status.subEquipData.ChangeEquip((int)EquipsIndex.SubWeapon, 555);
			saveData.characterDatas.Add(player);
			saveData.characterDatas.Add(partner);
			saveData.playerId = 10;

			// The item sits only in the partner's sub-equipment, so the lookup gives 20, SubEquip
			// and the SubWeapon slot. An id no character wears, 556, gives 0, and GetLeader
			// returns the same object whose id matches playerId.
			int owner = saveData.GetEquipCharacterId(555, out ItemEquipType type, out int index);

			Assert.Equal(20, owner);
			Assert.Equal(ItemEquipType.SubEquip, type);
			Assert.Equal((int)EquipsIndex.SubWeapon, index);
			Assert.Equal(0, saveData.GetEquipCharacterId(556));
			Assert.Same(player, saveData.GetLeader());
		}
	}
}
