namespace Briletro
{
	/// <summary>
	/// ゲーム全体で共有するデータ: the local save, the game settings and the master tables. The save is read from its
	/// file and every master table is loaded when GlobalData is first used, at the start of the game.
	/// </summary>
	public static partial class GlobalData
	{
		//! ローカルセーブデータ
		public static SaveData saveData = SaveData.Load();

		//! ゲーム設定 (接続先・URL), read from the shipped settings file
		public static GameConfigData gameConfigData = new GameConfigData();

		//! マスターデータ一式
		public static MasterDatas masterDatas = LoadMasterDatas();

		public static MasterItemData masterItemData { get { return masterDatas.masterItemData; } }
		public static MasterEmotionData masterEmotionData { get { return masterDatas.masterEmotionData; } }
		public static MasterHousingRoomData masterHousingRoomData { get { return masterDatas.masterHousingRoomData; } }
		public static MasterNoticeBoardData masterNoticeBoardData { get { return masterDatas.masterNoticeBoardData; } }
		public static MasterRarityBaseData masterRarityBaseData { get { return masterDatas.masterRarityBaseData; } }
		public static MasterStampData masterStampData { get { return masterDatas.masterStampData; } }

		//! A table whose file is missing stays empty; the others are still loaded.
		private static MasterDatas LoadMasterDatas()
		{
			MasterDatas datas = new MasterDatas();
			datas.Load();
			return datas;
		}

		/// <summary>
		/// 設定の保存: writes the local save (config included) to its file.
		/// </summary>
		public static void SaveConfig()
		{
			saveData.Save();
		}

		/// <summary>
		/// プレイヤーの騎乗モーションのパス (性別ごとのフォルダ)
		/// </summary>
		public static string GetPlayerRideAnimationPath(GenderType gender, string rideMotionPath)
		{
			string genderFolder = (gender == GenderType.Female) ? "f" : "m";
			return "animations/pc/" + genderFolder + "/" + rideMotionPath;
		}
	}

	// UI部品を作る(ui). 部品はLegacyUICreatorと同じもの.
	public static partial class GlobalData
	{
		private static LegacyUICreator uiCreator = new LegacyUICreator();

		public static CustomText CreateText()
		{
			return uiCreator.CreateText();
		}

		public static CustomText CreateClipRectText()
		{
			return uiCreator.CreateClipRectText();
		}

		public static UnityEngine.GameObject CreateTableView()
		{
			return uiCreator.CreateTableView();
		}

		public static NumberRawImage CreateNumberClipRectRawImage()
		{
			return uiCreator.CreateNumberClipRectRawImage();
		}

		//! キャラクターの足元の丸い影(地面に寝かせた画像).
		public static UnityEngine.GameObject CreateShadow()
		{
			UnityEngine.GameObject shadow = new UnityEngine.GameObject("Shadow");
			shadow.transform.localRotation = UnityEngine.Quaternion.Euler(90f, 0f, 0f);
			return shadow;
		}
	}

	public static partial class GlobalData
	{
		//! ゲームメインで使用するユーザーのデータ
		public static UserData userData = new UserData();

		//--- status: the weapon motion set the status menu compares when weapons change ---

		/// <summary>
		/// 武器モーションのカテゴリ of a main and sub weapon pair (their display ids, 0 for none). No
		/// motion table ships yet, so the display ids themselves name the set: the main weapon's
		/// alone, or main and sub together for a dual wield; 0 and "" without weapons.
		/// </summary>
		public static void GetWeaponMotionCategory(int mainItemId, int subItemId, out int motionCategory, out string motionLabel)
		{
			motionCategory = subItemId == 0 ? mainItemId : mainItemId * 10000 + subItemId;
			motionLabel = motionCategory == 0 ? string.Empty : "weapon_" + motionCategory;
		}
	}
}
