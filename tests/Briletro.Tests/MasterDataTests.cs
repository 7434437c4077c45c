/*
 * Loads every master table once into a static instance shared by the tests, then checks lookups by
 * id, both through MasterHelper.BinarySearch and each table's own GetById. Other tests check that
 * Load and LoadBinary fail and leave an empty table on null, non-text or altered data. The gem
 * shop tests build binary streams byte by byte at versions 1 and 2 to pin down the row layout.
 */
using System;
using System.Reflection;
using Briletro;
using UnityEngine;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	// Master tables: MasterDatas loads every shipped table at start; each loader reads its file.
	public class MasterDataTests
	{
		/// <summary>
		/// Static initializers run in textual order and s_loadResult has none, so it keeps the
		/// value LoadAll writes through out. Giving it an initializer would overwrite that value.
		/// </summary>
		static readonly MasterDatas s_loaded = LoadAll(out s_loadResult);
		static readonly bool s_loadResult;

		static MasterDatas LoadAll(out bool result)
		{
			var datas = new MasterDatas();
			result = datas.Load();
			return datas;
		}

		[Fact]
		public void EveryShippedTableLoadsAtStart()
		{
			Assert.True(s_loadResult);
			// The GlobalData item table must be the very object held by GlobalData.masterDatas,
			// not a separate copy.
			Assert.Same(GlobalData.masterDatas.masterItemData, GlobalData.masterItemData);
			Assert.NotEmpty(GlobalData.masterItemData.records);
		}

		[Theory]
		[InlineData("masterAbilityEffectData", 2)]
		[InlineData("masterAvatarArmorData", 3)]
		[InlineData("masterAvatarArmorEffectData", 2)]
		[InlineData("masterAvatarAttachmentEffectData", 1)]
		[InlineData("masterAvatarBottomData", 2)]
		[InlineData("masterAvatarEquipData", 21002)]
		[InlineData("masterAvatarFaceData", 1)]
		[InlineData("masterAvatarRideData", 2)]
		[InlineData("masterBoxGachaData", 1)]
		[InlineData("masterBoxGachaItemData", 1)]
		[InlineData("masterColorPaletteData", 3)]
		[InlineData("masterComplexWeaponFamilyData", 2)]
		[InlineData("masterDailyBannerData", 2)]
		[InlineData("masterEmotionData", 3)]
		[InlineData("masterEquipPassiveData", 1)]
		[InlineData("masterFaceData", 2)]
		[InlineData("masterGachaAvatar", 2)]
		[InlineData("masterGemShop", 1)]
		[InlineData("masterGroupFinderData", 2)]
		[InlineData("masterHairData", 1)]
		[InlineData("masterHousingNpcuiGradeData", 3)]
		[InlineData("masterHousingObjectData", 4)]
		[InlineData("masterHousingRoomData", 4)]
		[InlineData("masterItemData", 21001)]
		[InlineData("masterJobData", 2)]
		[InlineData("masterJobFamilyRelationData", 2)]
		[InlineData("masterJobSkillData", 3)]
		[InlineData("masterJobSkillPassiveData", 5002)]
		[InlineData("masterJobStatusData", 1)]
		[InlineData("masterJobWeaponItemData", 21002)]
		[InlineData("masterJobWeaponPassiveData", 1)]
		[InlineData("masterJobWeaponQuestData", 2)]
		[InlineData("masterJobWeaponUniqueAbilityData", 2)]
		[InlineData("masterLoginBonusCardData", 2)]
		[InlineData("masterLotteryShopData", 1)]
		[InlineData("masterLotteryShopItemData", 1)]
		[InlineData("masterMapActionEventData", 2)]
		[InlineData("masterMapAmbientData", 1)]
		[InlineData("masterMapData", 3)]
		[InlineData("masterNoticeBoardData", 1)]
		[InlineData("masterQuestData", 2)]
		[InlineData("masterRarityBaseData", 3)]
		[InlineData("masterRideCharacterData", 1)]
		[InlineData("masterRideCoordinateData", 1)]
		[InlineData("masterRideLevelUpData", 1)]
		[InlineData("masterRideLimitBreakData", 2)]
		[InlineData("masterRideOpenLookData", 3)]
		[InlineData("masterRideRarityData", 2)]
		[InlineData("masterSequenceBattleData", 2)]
		[InlineData("masterShop", 2)]
		[InlineData("masterShopBannerData", 1)]
		[InlineData("masterSkillData", 1003)]
		[InlineData("masterSkillLevelUpData", 2)]
		[InlineData("masterStampData", 2)]
		[InlineData("masterSubscriptionShopData", 1)]
		[InlineData("masterTicketGacha", 1)]
		[InlineData("masterWeaponFamilyRelationData", 3)]
		public void ShippedTableFindsRecordById(string table, int id)
		{
			// The table name must match a public field of MasterDatas. Each table exposes a public
			// records field, and array covariance lets an array of any IdData subclass be read as
			// IdData[].
			object master = typeof(MasterDatas).GetField(table).GetValue(s_loaded);
			var records = (IdData[])master.GetType().GetField("records").GetValue(master);

			// The binary search only finds the id if the shipped records are sorted by id, so a
			// pass also shows the file's order.
			IdData found = MasterHelper.BinarySearch(id, records);

			Assert.NotNull(found);
			Assert.Equal(id, found.id);
			// Only tables with a GetById(int) returning an IdData type are checked this way, and
			// it must return the same instance as the binary search.
			MethodInfo getById = master.GetType().GetMethod("GetById", new[] { typeof(int) });
			if (getById != null && typeof(IdData).IsAssignableFrom(getById.ReturnType))
			{
				Assert.Same(found, getById.Invoke(master, new object[] { id }));
			}
		}

		[Fact]
		public void LookupsMissAnIdNotInTheTable()
		{
			Assert.Null(s_loaded.masterItemData.GetById(99999));
			Assert.Null(s_loaded.masterSkillLevelUpData.GetById(99999));
			// Skill 1001 takes its level cap from the level-up table; for it that cap is 3.
			Assert.Equal(3, s_loaded.masterSkillData.GetById(1001).GetLevelMax(s_loaded.masterSkillLevelUpData));
		}

		[Fact]
		public void NullOrNonTextResourceLeavesAnEmptyTable()
		{
			var shop = new MasterShop();
			Assert.False(shop.Load(null));
			// Assert.Empty throws on null, so a failed Load must leave an empty array in records,
			// not null.
			Assert.Empty(shop.records);
			var job = new MasterJobStatusData();
			// A plain Object stands for a resource that is not a TextAsset.
			Assert.False(job.Load(new UnityEngine.Object()));
			Assert.Empty(job.records);
		}

		[Fact]
		public void UnknownVersionEmptiesTheTable()
		{
			var items = new MasterItemData();
			// This first load fills the table, so the empty check below shows a failed LoadBinary
			// clears records left from an earlier load.
			Assert.True(items.Load(Resources.Load("master/item")));
			byte[] data = ((TextAsset)Resources.Load("master/item")).bytes;
			data[4] = 99;

			Assert.False(items.LoadBinary(data));
			Assert.Empty(items.records);
		}

		[Fact]
		public void OlderVersionFillsTheFieldsItLacks()
		{
			// Version 1 of the gem shop: one row (id, product, num, price, empty name, icon), no banner.
			var stream = new ByteArrayOutputStream();
			// The header is three ints: 0, the version (1) and the row count (1).
			stream.WriteInt(0);
			stream.WriteInt(1);
			stream.WriteInt(1);
			stream.WriteInt(7);
			stream.WriteCompressedUTF8("gem.7");
			stream.WriteInt(70);
			stream.WriteInt(80);
			// The zero byte is the empty name, followed by the icon id, 3.
			stream.WriteByte(0);
			stream.WriteInt(3);
			var shop = new MasterGemShop();

			Assert.True(shop.LoadBinary(stream.ToArray()));
			Assert.Equal("gem.7", shop.records[0].productId);
			Assert.Equal(3, shop.records[0].iconId);
			// Version 1 has no banner id, so the loader fills it with 0.
			Assert.Equal(0, shop.records[0].bannerId);
		}

		[Fact]
		public void Version2RowsFollowEachOther()
		{
			// Two rows of the gem shop's version 2: each ends with its banner and information ids.
			var stream = new ByteArrayOutputStream();
			stream.WriteInt(0);
			stream.WriteInt(2);
			stream.WriteInt(2);
			for (int id = 1; id <= 2; id++)
			{
				stream.WriteInt(id);
				stream.WriteCompressedUTF8("gem." + id);
				stream.WriteInt(70);
				stream.WriteInt(80);
				stream.WriteByte(0);
				stream.WriteInt(3);
				// Row 1 ends with 11 and 21, row 2 with 12 and 22.
				stream.WriteInt(10 + id);
				stream.WriteInt(20 + id);
			}
			var shop = new MasterGemShop();

			Assert.True(shop.LoadBinary(stream.ToArray()));
			// Reading 22 from the second row shows the first row consumed exactly its bytes, its
			// two trailing ints included.
			Assert.Equal("gem.2", shop.records[1].productId);
			Assert.Equal(22, shop.records[1].informationId);
		}
	}
}
