namespace Briletro
{
	/// <summary>フィールドの状態</summary>
	public enum FieldState : int
	{
		/// <summary>なし(初期値)</summary>
		None = 0,
		/// <summary>読み込み</summary>
		Load = 1,
		/// <summary>解放</summary>
		Release = 2,
		/// <summary>マップ変更</summary>
		MapChange = 3,
		/// <summary>Terraマップ変更準備完了</summary>
		MapChangeRequestForExitField = 4,
		/// <summary>歩行開始</summary>
		WalkStart = 5,
		/// <summary>歩行中</summary>
		WalkNormal = 6,
		/// <summary>エンカウント</summary>
		Encount = 7,
		/// <summary>戦闘進入</summary>
		EnterBattle = 8,
		/// <summary>戦闘中</summary>
		Battle = 9,
		/// <summary>戦闘終了スクリプト再生中</summary>
		AfterBattleScript = 10,
		/// <summary>マップ変更準備完了</summary>
		MapChangeRequest = 11,
		/// <summary>カットシーンモード</summary>
		CutsceneMode = 12,
		/// <summary>プレビューエリア演出モード</summary>
		ActorMode = 13,
		/// <summary>キャラクタ作成モード</summary>
		CharacterCreateMode = 14,
		/// <summary>キャラクタ作成前のマップを復元中 </summary>
		CharacterCreateRestoreMapMode = 15,
		/// <summary>キャラクタ作成後ワープ中</summary>
		CharacterCreateAfterWarpMode = 16,
		/// <summary>ステータスメニュー状態</summary>
		StatusMenuMode = 17,
		/// <summary>見た目チュートリアルモード状態</summary>
		AvatarTutorialMode = 18,
		/// <summary>賭博場チュートリアルモード状態</summary>
		GachaTutorialMode = 19,
		/// <summary>
		/// This and AlbumMode carry no summary; like every member, the number is fixed, so
		/// inserting a state must use a new value rather than shift the existing ones.
		/// </summary>
		ScreenshotMode = 20,
		/// <summary>移動練習用談話イベント状態</summary>
		MovementTutorialMode = 21,
		/// <summary>採取実習（採取練習用談話イベント）の状態</summary>
		HarvestTutorialMode = 22,
		/// <summary>合成実習（合成練習用談話イベント）の状態</summary>
		ItemSynthesisTutorialMode = 23,
		/// <summary>依頼書メニュー利用体験の状態</summary>
		QuestMenuTutorialMode = 24,
		/// <summary>プレゼント体験モードの状態 </summary>
		PresentTutorialMode = 25,
		/// <summary>パズルフレンド実習談話イベント状態 </summary>
		FriendTutorialMode = 26,
		/// <summary>匿名希望体験モード</summary>
		LikeTutorialMode = 27,
		/// <summary>依頼書自動参加体験モード</summary>
		QuestAutoRunTutorialMode = 28,
		/// <summary>アイテムメニューモード</summary>
		ItemMenuMode = 29,
		/// <summary>スキルメニューモード</summary>
		SkillMenuMode = 30,
		/// <summary>マーケットモード</summary>
		MarketMode = 31,
		/// <summary>倉庫モード</summary>
		Warehouse = 32,
		/// <summary>商店モード</summary>
		NpcShopMode = 33,
		/// <summary>鍛冶屋モード</summary>
		BlacksmithMode = 34,
		/// <summary>アイテム合成モード(Mono版はアイテム錬成モード)</summary>
		ItemSynthesisMenuMode = 35,
		/// <summary>依頼書報酬モード</summary>
		QuestRewardMode = 36,
		/// <summary>依頼書メニューモード</summary>
		QuestMenuMode = 37,
		/// <summary>プレゼントボックスメニューモード</summary>
		PresentBoxMenuMode = 38,
		/// <summary>ワープメニューモード</summary>
		WarpMenuMode = 39,
		/// <summary>ワールドマップメニューモード</summary>
		WorldMapMenuMode = 40,
		/// <summary>ヘルプメニューモード</summary>
		HelpMenuMode = 41,
		/// <summary>トレードのメニュー/横のメニュー</summary>
		TradeMenuMode = 42,
		/// <summary>発行するエラー</summary>
		ErrorAlertMode = 43,
		/// <summary>他プレイヤーとトレードを行う</summary>
		TradeWithOtherPlayer = 44,
		/// <summary>デュエルメニュー</summary>
		DuelMenuMode = 45,
		/// <summary>PvPを抜ける為のメニュー</summary>
		PvPExitMenu = 46,
		/// <summary>フレンドリスト</summary>
		FriendListMode = 47,
		/// <summary>フレンド登録開始</summary>
		FriendRegist = 48,
		/// <summary>ジョブチェンジメニューモード</summary>
		JobChangeMenuMode = 49,
		/// <summary>絆作成メニューモード</summary>
		BondCreateMenuMode = 50,
		/// <summary>絆メニューモード</summary>
		BondMenuMode = 51,
		/// <summary>絆お招待モード</summary>
		BondInviteMode = 52,
		/// <summary>絆お招きを報せるモード</summary>
		BondAcceptInviteMode = 53,
		/// <summary>掲示板モード</summary>
		NoticeBoard = 54,
		/// <summary>ログインボーナスモード</summary>
		LoginBonus = 55,
		/// <summary>復帰支援モード</summary>
		Comeback = 56,
		/// <summary>広告のスタンプ取得を目的に始まったやつ</summary>
		Advertising = 57,
		/// <summary>WebShopメニューモード</summary>
		WebShopMode = 58,
		/// <summary>対象指定のリモートコマンドメニューモード</summary>
		TargetOPCMenuMode = 59,
		/// <summary>吹き出しアクションモード</summary>
		ActionEvent = 60,
		/// <summary>パートナー育成メニューモード</summary>
		PartnerBuildup = 61,
		/// <summary>パートナーへの贈り物</summary>
		PartnerPresent = 62,
		/// <summary>チャンネル変更の画面</summary>
		ChannelChange = 63,
		/// <summary>コンフィグメニューモード</summary>
		ConfigMenuMode = 64,
		/// <summary>ダンジョンから出るかどうか</summary>
		DungeonExitMenu = 65,
		/// <summary>出発イベント</summary>
		DepertureQuestEvent = 66,
		/// <summary>終了イベント</summary>
		EndQuestEvent = 67,
		/// <summary>時間制限のイベントが出す、見守るメニュー</summary>
		QuestEventTimeOutMenu = 68,
		/// <summary>イベントをクリアした</summary>
		QuestEventClearMenu = 69,
		/// <summary>職人ワープ予約（タイタ用）</summary>
		SetHomePoint = 70,
		/// <summary>職人ワープからの受取</summary>
		ReceiveAssistant = 71,
		/// <summary>職人ワーポ予約対象に到着した(ドロップ受取なし）</summary>
		AssistantTargetFinished = 72,
		/// <summary>ゴールド取得確認モード</summary>
		GetCoin = 73,
		/// <summary>VRの選択</summary>
		VRSelect = 74,
		/// <summary>漁モード</summary>
		Fishing = 75,
		/// <summary>採掘モード</summary>
		Mining = 76,
		/// <summary>釣り図鑑モード</summary>
		DictionarySelect = 77,
        /// <summary>
        /// Values are explicit and run from 0 to 114 without gaps, so any stored or transmitted
        /// state number keeps its meaning only while no member is renumbered.
        /// </summary>
        AlbumMode = 78,
		/// <summary>選択肢 タイプの選択肢提示</summary>
		SelectChoiceMode = 79,
		/// <summary>選択肢 LISTタイプの選択肢提示</summary>
		SelectListMode = 80,
		/// <summary>選択肢 数値入力タイプの選択肢提示</summary>
		SelectNumberMode = 81,
		/// <summary>洋館メニューモード</summary>
		HousingMenuMode = 82,
        /// <summary>洋館編集モード</summary>
        HousingEditMode = 83,
        /// <summary>洋館部屋（ワーム）メニュー</summary>
        HousingRoomMenu = 84,
        /// <summary>洋館ワームスクリプト</summary>
        HousingScript = 85,
        /// <summary>レイド報酬確認モード</summary>
        RaidRewardMenuMode = 86,
        /// <summary>ログアウト確認モード</summary>
        LogoutMenuMode = 87,
        /// <summary>プレイモード変更確認モード</summary>
        ChangePlayModeMenuMode = 88,
        /// <summary>ゲーム内配信モード</summary>
        LiveStreamingMenuMode = 89,
        /// <summary>素敵な贈り物の演出メッセージモード</summary>
        SurpriseItemPresentMenuMode = 90,
        /// <summary>絆参加リクエストモード</summary>
        BondAutoRecruitmentMenuMode = 91,
        /// <summary>ガチャ型箱メニュー</summary>
        BoxGachaMenuMode = 92,
		/// <summary>くじ引き型ショップメニュー</summary>
		LotteryShopMenuMode = 93,
		/// <summary>パーティーメニューモード</summary>
		PartyMenuMode = 94,
		/// <summary>パーティーお誘いモード</summary>
		PartyInviteMenuMode = 95,
		/// <summary>パーティー参加リクエストモード</summary>
		PartyJoinMenuMode = 96,
		/// <summary>システム除法メニューモード</summary>
		SystemMenuMode = 97,
		/// <summary>アドレス帳メニューモード</summary>
		CommunityMenuMode = 98,
		/// <summary>アドレス帳確認モード</summary>
		CommunityConfirmMode = 99,
		/// <summary>ドレッサーメニュー</summary>
		DresserMenuMode = 100,
		/// <summary>グループ参加確認</summary>
		GroupAttendConfirmMode = 101,
		/// <summary>グループファインダー</summary>
		GroupBattleRankingMode = 102,
		/// <summary>ブラックジャック</summary>
		BlackjackMode = 103,
		/// <summary>ルーレット</summary>
		RouletteMode = 104,
		/// <summary>数字当て</summary>
		NumbersMode = 105,
        /// <summary>AlstCard ゲームに招待する</summary>
		AlstCardBattleInviteMode = 106,
        /// <summary>AlstCard ゲームに招かれる</summary>
		AlstCardBattleAcceptInviteMode = 107,
        /// <summary>AlstCard ゲーム</summary>
		AlstCardBattleMode = 108,
        /// <summary>AlstCard ゲームメニュー</summary>
		AlstCardMenuMode = 109,
        /// <summary>騎獣召喚モード</summary>
        RideStartMode = 110,
        /// <summary>騎獣収集モード</summary>
        RideHarvestMode = 111,
        /// <summary>クラスウェポン管理メニューモード</summary>
        JobWeaponMenuMode = 112,
        /// <summary>宝さがしマップモード</summary>
        TreasureHuntMapMode = 113,
        /// <summary>宝さがし報酬モード</summary>
        TreasureHuntRewardMode = 114,
        // menus: the ride menu (RideMenuMain), which no mode above hosts.
        /// <summary>騎乗キャラクターメニューモード</summary>
        RideMenuMode = 115,
	} // enum FieldState
} // namespace Briletro
