namespace Briletro
{
	public enum GroupFinderMatchResult
	{
		/// <summary>
		/// Failure is 0, so a default or zeroed value reads as a failure.
		/// </summary>
		Failure = 0,								///< 失敗
		ChangeWaitMatching = 1,         ///< マッチング開始可能状態へ変移
		ChangeEnterField = 2,           ///< ゲームフィールドへ入る状態へ変移
		CancelOwn = 3,                  ///< 自分がキャンセルした
		CancelOther = 4,                ///< 他の人がキャンセルしたことにより、キャンセル状態になった
		ShortfallOfJobLevel = 5,        ///< ジョブレベルが参加条件を満たしていない
		NotClearQuest = 6,              ///< クエストのクリア履歴がない
		NotReceiveQuest = 7,            ///< クエストの受注履歴がない
		NotHaveCostItem = 8,            ///< 参加に必要なアイテムを所持していない
		AddMember = 9,                  ///< マッチングメンバーの追加
		/// <summary>
		/// Results 5 to 8 and 11 to 14 are reasons for refusing or ending a match, while 1, 2 and 9
		/// are state changes; callers should treat them differently.
		/// </summary>
		OutOfInnerInterval = 10,        ///< マッチングしたサーバーのインナー間で通信時間ずれが大きくゲームレギュレーション違反になるためマッチングを抜ける
		ForbidGroupFinderMap = 11,      ///< グループファインダーマップに入場する事は出来ない
		PlayGroupFinder = 12,           ///< グループファインダーマップでマッチングプレイ中はクライアント機能制限
		ForceFieldExit = 13,            ///< マッチング後にクライアント事情でフィールド退場（ダンジョン移動不可、職人ワープ、サーバーチェンジ等）
		IsBAN = 14,					    ///< ゲームシステム又は運営側規約違反によりゲーム内行為禁止BANの為、グループファインダー参加不可
	} // enum GroupFinderMatchResult
} // namespace Briletro
