/*
 * Holds one object per master table of the game and fills them from binary TextAssets under the
 * Resources folder master/. Load() builds each path as Folder plus a table name and hands the
 * loaded asset to that table's own Load. It folds every boolean result into one, so the caller
 * learns whether all of these tables read. The housing script and emotion script tables are filled
 * by static helpers called from field initializers, so they load as soon as the object is
 * constructed, before Load() runs, and their results never reach Load's return value. The
 * coordinate and motion tables are only created here and are not filled anywhere in this class.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// マスターデータ一式: every master table of the game, loaded at start from the binary
	/// TextAssets shipped under Resources/master/ (one file per table, named as in Load).
	/// </summary>
	public class MasterDatas
	{
		//! マスターデータの置き場所 (Resources 相対)
		public const string Folder = "master/";

		//! アビリティ効果
		public MasterAbilityEffectData masterAbilityEffectData = new MasterAbilityEffectData();
		//! 防具アバター
		public MasterAvatarArmorData masterAvatarArmorData = new MasterAvatarArmorData();
		//! 防具エフェクト
		public MasterAvatarArmorEffectData masterAvatarArmorEffectData = new MasterAvatarArmorEffectData();
		//! 付属エフェクト
		public MasterAvatarAttachmentEffectData masterAvatarAttachmentEffectData = new MasterAvatarAttachmentEffectData();
		//! ボトムアバター
		public MasterAvatarBottomData masterAvatarBottomData = new MasterAvatarBottomData();
		//! 装備アバター
		public MasterAvatarEquipData masterAvatarEquipData = new MasterAvatarEquipData();
		//! 顔アバター
		public MasterAvatarFaceData masterAvatarFaceData = new MasterAvatarFaceData();
		//! 騎乗アバター
		public MasterAvatarRideData masterAvatarRideData = new MasterAvatarRideData();
		//! ボックスガチャ
		public MasterBoxGachaData masterBoxGachaData = new MasterBoxGachaData();
		//! ボックスガチャ景品
		public MasterBoxGachaItemData masterBoxGachaItemData = new MasterBoxGachaItemData();
		//! カラーパレット
		public MasterColorPaletteData masterColorPaletteData = new MasterColorPaletteData();
		//! 二刀流の組み合わせ
		public MasterComplexWeaponFamilyData masterComplexWeaponFamilyData = new MasterComplexWeaponFamilyData();
		//! デイリーバナー
		public MasterDailyBannerData masterDailyBannerData = new MasterDailyBannerData();
		//! エモーション
		public MasterEmotionData masterEmotionData = new MasterEmotionData();
		//! 装備パッシブ名
		public MasterEquipPassiveData masterEquipPassiveData = new MasterEquipPassiveData();
		//! コアの強化値ごとのアビリティ
		public MasterEquipSlotCoreAbilityData masterEquipSlotCoreAbilityData = new MasterEquipSlotCoreAbilityData();
		//! 顔
		public MasterFaceData masterFaceData = new MasterFaceData();
		//! ガチャのアバター表示
		public MasterGachaAvatar masterGachaAvatar = new MasterGachaAvatar();
		//! ジェムショップ
		public MasterGemShop masterGemShop = new MasterGemShop();
		//! グループファインダー
		public MasterGroupFinderData masterGroupFinderData = new MasterGroupFinderData();
		//! 髪型
		public MasterHairData masterHairData = new MasterHairData();
		//! ハウジング配置物
		public MasterHousingObjectData masterHousingObjectData = new MasterHousingObjectData();
		//! 部屋グレード
		public MasterHousingNpcuiGradeData masterHousingNpcuiGradeData = new MasterHousingNpcuiGradeData();
		//! 部屋パーツ
		public MasterHousingRoomData masterHousingRoomData = new MasterHousingRoomData();
		//! アイテム
		public MasterItemData masterItemData = new MasterItemData();
		//! ジョブ
		public MasterJobData masterJobData = new MasterJobData();
		//! ジョブ系統
		public MasterJobFamilyRelationData masterJobFamilyRelationData = new MasterJobFamilyRelationData();
		//! ジョブスキル
		public MasterJobSkillData masterJobSkillData = new MasterJobSkillData();
		//! ジョブパッシブスキル
		public MasterJobSkillPassiveData masterJobSkillPassiveData = new MasterJobSkillPassiveData();
		//! ジョブステータス
		public MasterJobStatusData masterJobStatusData = new MasterJobStatusData();
		//! ジョブ武器
		public MasterJobWeaponItemData masterJobWeaponItemData = new MasterJobWeaponItemData();
		//! ジョブ武器パッシブ
		public MasterJobWeaponPassiveData masterJobWeaponPassiveData = new MasterJobWeaponPassiveData();
		//! ジョブ武器クエスト
		public MasterJobWeaponQuestData masterJobWeaponQuestData = new MasterJobWeaponQuestData();
		//! ジョブ武器固有アビリティ
		public MasterJobWeaponUniqueAbilityData masterJobWeaponUniqueAbilityData = new MasterJobWeaponUniqueAbilityData();
		//! ログインボーナスカード
		public MasterLoginBonusCardData masterLoginBonusCardData = new MasterLoginBonusCardData();
		//! ラッキーくじショップ
		public MasterLotteryShopData masterLotteryShopData = new MasterLotteryShopData();
		//! ラッキーくじ景品
		public MasterLotteryShopItemData masterLotteryShopItemData = new MasterLotteryShopItemData();
		//! マップアクションイベント
		public MasterMapActionEventData masterMapActionEventData = new MasterMapActionEventData();
		//! マップ環境音
		public MasterMapAmbientData masterMapAmbientData = new MasterMapAmbientData();
		//! マップ
		public MasterMapData masterMapData = new MasterMapData();
		//! 掲示板
		public MasterNoticeBoardData masterNoticeBoardData = new MasterNoticeBoardData();
		//! クエスト
		public MasterQuestData masterQuestData = new MasterQuestData();
		//! レアリティ基本
		public MasterRarityBaseData masterRarityBaseData = new MasterRarityBaseData();
		//! 騎乗キャラクター
		public MasterRideCharacterData masterRideCharacterData = new MasterRideCharacterData();
		//! 騎乗座標
		public MasterRideCoordinateData masterRideCoordinateData = new MasterRideCoordinateData();
		//! 騎乗レベルアップ
		public MasterRideLevelUpData masterRideLevelUpData = new MasterRideLevelUpData();
		//! 騎乗限界突破
		public MasterRideLimitBreakData masterRideLimitBreakData = new MasterRideLimitBreakData();
		//! 騎乗見た目解放
		public MasterRideOpenLookData masterRideOpenLookData = new MasterRideOpenLookData();
		//! 騎乗レアリティ
		public MasterRideRarityData masterRideRarityData = new MasterRideRarityData();
		//! 連戦
		public MasterSequenceBattleData masterSequenceBattleData = new MasterSequenceBattleData();
		//! ショップ
		public MasterShop masterShop = new MasterShop();
		//! ショップバナー
		public MasterShopBannerData masterShopBannerData = new MasterShopBannerData();
		//! スキル
		public MasterSkillData masterSkillData = new MasterSkillData();
		//! スキルレベルアップ
		public MasterSkillLevelUpData masterSkillLevelUpData = new MasterSkillLevelUpData();
		//! スタンプ
		public MasterStampData masterStampData = new MasterStampData();
		//! 月額コース
		public MasterSubscriptionShopData masterSubscriptionShopData = new MasterSubscriptionShopData();
		//! チケットガチャ
		public MasterTicketGacha masterTicketGacha = new MasterTicketGacha();
		//! 武器系統
		public MasterWeaponFamilyRelationData masterWeaponFamilyRelationData = new MasterWeaponFamilyRelationData();

		/// <summary>
		/// The constructor body can stay empty because the field initializers already create every
		/// table and, for the two script tables, already load them. Tables such as
		/// MasterEmotionData or MasterFaceData keep records null until Load() runs, so loops like
		/// GetListByFaceId or GetAbilityId need Load() to have been called first. GetById calls
		/// still cope, because MasterHelper.BinarySearch returns null for null records.
		/// </summary>
		public MasterDatas()
		{
		}

		/// <summary>
		/// Loads every table; a missing or unreadable file leaves that table empty and makes the
		/// result false, the other tables still load.
		/// </summary>
		public bool Load()
		{
			// Starts true so that a single failing table turns it false and nothing turns it back;
			// when every table loads, it stays true.
			bool result = true;
			// On bools, &= evaluates its right side every time, unlike &&, so a failed table does
			// not stop the rest: if "ability_effect" is missing, result becomes false here yet
			// every later table still loads. Folder + name gives a Resources-relative path without
			// extension, e.g. "master/ability_effect". Resources.Load returns null when no asset
			// is there, and each shown table's Load turns that into an empty records array and
			// false.
			result &= masterAbilityEffectData.Load(Resources.Load(Folder + "ability_effect"));
			result &= masterAvatarArmorData.Load(Resources.Load(Folder + "avatar_armor"));
			result &= masterAvatarArmorEffectData.Load(Resources.Load(Folder + "avatar_armor_effect"));
			result &= masterAvatarAttachmentEffectData.Load(Resources.Load(Folder + "avatar_attachment_effect"));
			result &= masterAvatarBottomData.Load(Resources.Load(Folder + "avatar_bottom"));
			result &= masterAvatarEquipData.Load(Resources.Load(Folder + "avatar_equip"));
			result &= masterAvatarFaceData.Load(Resources.Load(Folder + "avatar_face"));
			result &= masterAvatarRideData.Load(Resources.Load(Folder + "avatar_ride"));
			result &= masterBoxGachaData.Load(Resources.Load(Folder + "box_gacha"));
			result &= masterBoxGachaItemData.Load(Resources.Load(Folder + "box_gacha_item"));
			result &= masterColorPaletteData.Load(Resources.Load(Folder + "color_palette"));
			result &= masterComplexWeaponFamilyData.Load(Resources.Load(Folder + "complex_weapon_family"));
			result &= masterDailyBannerData.Load(Resources.Load(Folder + "daily_banner"));
			result &= masterEmotionData.Load(Resources.Load(Folder + "emotion"));
			result &= masterEquipPassiveData.Load(Resources.Load(Folder + "equip_passive"));
			result &= masterEquipSlotCoreAbilityData.Load(Resources.Load(Folder + "equip_slot_core_ability"));
			result &= masterFaceData.Load(Resources.Load(Folder + "face"));
			result &= masterGachaAvatar.Load(Resources.Load(Folder + "gacha_avatar"));
			result &= masterGemShop.Load(Resources.Load(Folder + "gem_shop"));
			result &= masterGroupFinderData.Load(Resources.Load(Folder + "group_finder"));
			result &= masterHairData.Load(Resources.Load(Folder + "hair"));
			result &= masterHousingObjectData.Load(Resources.Load(Folder + "housing_object"));
			// The housing_npcui_grade file fills MasterHousingNpcuiGradeData, whose rows are
			// HousingNpcuiChoiceData holding an id and an item name, not a grade number.
			result &= masterHousingNpcuiGradeData.Load(Resources.Load(Folder + "housing_npcui_grade"));
			result &= masterHousingRoomData.Load(Resources.Load(Folder + "housing_room"));
			// Each table has its own reader and version switch, so a file whose version a table
			// does not know fails only that table; in the shown classes that table Unloads to an
			// empty array.
			result &= masterItemData.Load(Resources.Load(Folder + "item"));
			result &= masterJobData.Load(Resources.Load(Folder + "job"));
			result &= masterJobFamilyRelationData.Load(Resources.Load(Folder + "job_family_relation"));
			result &= masterJobSkillData.Load(Resources.Load(Folder + "job_skill"));
			result &= masterJobSkillPassiveData.Load(Resources.Load(Folder + "job_skill_passive"));
			result &= masterJobStatusData.Load(Resources.Load(Folder + "job_status"));
			result &= masterJobWeaponItemData.Load(Resources.Load(Folder + "job_weapon_item"));
			result &= masterJobWeaponPassiveData.Load(Resources.Load(Folder + "job_weapon_passive"));
			result &= masterJobWeaponQuestData.Load(Resources.Load(Folder + "job_weapon_quest"));
			result &= masterJobWeaponUniqueAbilityData.Load(Resources.Load(Folder + "job_weapon_unique_ability"));
			result &= masterLoginBonusCardData.Load(Resources.Load(Folder + "login_bonus_card"));
			result &= masterLotteryShopData.Load(Resources.Load(Folder + "lottery_shop"));
			result &= masterLotteryShopItemData.Load(Resources.Load(Folder + "lottery_shop_item"));
			result &= masterMapActionEventData.Load(Resources.Load(Folder + "map_action_event"));
			result &= masterMapAmbientData.Load(Resources.Load(Folder + "map_ambient"));
			result &= masterMapData.Load(Resources.Load(Folder + "map"));
			result &= masterNoticeBoardData.Load(Resources.Load(Folder + "notice_board"));
			result &= masterQuestData.Load(Resources.Load(Folder + "quest"));
			result &= masterRarityBaseData.Load(Resources.Load(Folder + "rarity_base"));
			result &= masterRideCharacterData.Load(Resources.Load(Folder + "ride_character"));
			result &= masterRideCoordinateData.Load(Resources.Load(Folder + "ride_coordinate"));
			// Each path string must match the asset name exactly, including spellings such as
			// "ride_levelup" and "skill_levelup" that lack the underscore the field names would
			// suggest.
			result &= masterRideLevelUpData.Load(Resources.Load(Folder + "ride_levelup"));
			result &= masterRideLimitBreakData.Load(Resources.Load(Folder + "ride_limit_break"));
			result &= masterRideOpenLookData.Load(Resources.Load(Folder + "ride_open_look"));
			result &= masterRideRarityData.Load(Resources.Load(Folder + "ride_rarity"));
			result &= masterSequenceBattleData.Load(Resources.Load(Folder + "sequence_battle"));
			result &= masterShop.Load(Resources.Load(Folder + "shop"));
			result &= masterShopBannerData.Load(Resources.Load(Folder + "shop_banner"));
			result &= masterSkillData.Load(Resources.Load(Folder + "skill"));
			result &= masterSkillLevelUpData.Load(Resources.Load(Folder + "skill_levelup"));
			result &= masterStampData.Load(Resources.Load(Folder + "stamp"));
			result &= masterSubscriptionShopData.Load(Resources.Load(Folder + "subscription_shop"));
			result &= masterTicketGacha.Load(Resources.Load(Folder + "ticket_gacha"));
			result &= masterWeaponFamilyRelationData.Load(Resources.Load(Folder + "weapon_family_relation"));
			// Only the tables read above count toward this value; the script tables loaded by the
			// initializers below and the two model tables have no effect on it.
			return result;
		}
	
		// models: コーディネート (no table shipped yet; empty until loaded)
		public MasterCoordinateData masterCoordinateData = new MasterCoordinateData();
	
		// models: the blend trees of the motions (no table shipped yet; empty until loaded)
		public AnimationPlayableList animPlayableList = new AnimationPlayableList();
	
		// ---- world helper ----

		/// <summary>
		/// Which housing gimmick scripts have an event for each timing (master/housing_script).
		/// </summary>
		public MasterScriptEventData masterHousingScriptData = LoadScriptEventData("housing_script");

		/// <summary>
		/// Static because a C# field initializer cannot call instance members; it runs while the
		/// object is being constructed, before the constructor body. The bool from data.Load is
		/// dropped, so a missing "master/housing_script" goes unreported, and the table holds
		/// whatever MasterScriptEventData.Load leaves after a failure.
		/// </summary>
		static MasterScriptEventData LoadScriptEventData(string name)
		{
			MasterScriptEventData data = new MasterScriptEventData();
			// This is the untyped overload returning UnityEngine.Object; the table's Load does the
			// TextAsset cast, so an asset of another type at this path is handled as if it were
			// missing.
			data.Load(Resources.Load(Folder + name));
			return data;
		}
	
		// ---- models: emotions ----

		/// <summary>
		/// The scripts of the emotions and action events (master/emotion_script).
		/// </summary>
		public MasterEmotionScriptData masterEmotionScriptData = LoadEmotionScriptData();

		/// <summary>
		/// Follows the same pattern for "master/emotion_script": a missing or non-text asset makes
		/// MasterEmotionScriptData.Load call Unload. Its records then become an empty array,
		/// GetById returns null for any id, and the false it returns is discarded here.
		/// </summary>
		static MasterEmotionScriptData LoadEmotionScriptData()
		{
			MasterEmotionScriptData data = new MasterEmotionScriptData();
			data.Load(Resources.Load(Folder + "emotion_script"));
			return data;
		}
	}
}
