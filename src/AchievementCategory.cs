namespace Briletro
{

    /// <summary>
    /// Numbers identify achievement conditions in stored data, so existing values must never change
    /// and new categories go at the end.
    /// </summary>
    public enum AchievementCategory
    {
        /// <summary>
        /// マスターIDに指定のマップに到達した。
        /// </summary>
        ARRIVAL_BEGIN_MAP = 0,

        /// <summary>
        /// 世話役と会話した
        /// </summary>
        YOME_TALK = 1,

        /// <summary>
        /// 世話役にプレゼントを渡した
        /// </summary>
        YOME_PRESENT = 2,

        /// <summary>
        /// 所持アイテム数(アクセサリーを除く)が指定以上になった。
        /// </summary>
        ITEM_HAVING_TOTAL = 3,

        /// <summary>
        /// マスターIDに指定したアイテムを取得した。
        /// </summary>
        ITEM_GET_MASTERID = 4,

        /// <summary>
        /// 宝箱を一定回数開けた
        /// </summary>
        TREASURE_TOTAL = 5,

        /// <summary>
        /// 展示品を購入した
        /// </summary>
        EXHIBIT_BUY = 6,

        /// <summary>
        ///  展示品数を指定回数達成した
        /// </summary>
        EXHIBIT_ITEM = 7,

        /// <summary>
        /// ガチャを一定回数引いた
        /// </summary>
        GACHA_TOTAL = 8,

        /// <summary>
        /// メインクエストを指定回数クリアした。
        /// </summary>
        MAINQUEST_CLEAR = 9,

        /// <summary>
        /// サブクエストを指定回数クリアした。
        /// </summary>
        SUBQUEST_CLEAR = 10,

        /// <summary>
        /// デイリークエストを指定回数クリアした。
        /// </summary>
        DAILY_CLEAR = 11,

        /// <summary>
        /// ウイークリークエストを指定回数クリアした。
        /// </summary>
        WEEKLY_CLEAR = 12,

        /// <summary>
        /// アチーブメントを指定回数クリアした。
        /// </summary>
        ACHIEVEMENT_CLEAR = 13,

        /// <summary>
        /// 合成を指定回数行った
        /// </summary>
        COMPOSITE_TOTAL = 14,

        /// <summary>
        /// レシピを指定回解放した
        /// </summary>
        RECIPE_TOTAL = 15,

        /// <summary>
        /// 採集を指定回実行した
        /// </summary>
        HARVEST_TOTAL = 16,

        /// <summary>
        /// 指定したモンスターカテゴリの敵を指定回討伐した。
        /// </summary>
        ENEMY_MASTERCATEGORY = 17,

        /// <summary>
        /// 指定した属性の敵を指定回討伐した。
        /// </summary>
        ENEMY_ATTRIBUTE = 18,

        /// <summary>
        /// 指定したマスターIDの敵を指定回討伐した。
        /// </summary>
        ENEMY_MASTERID = 19,

        /// <summary>
        /// 敵を指定回討伐した。
        /// </summary>
        BATTLE_TOTAL = 20,


        /// <summary>
        /// 無ダメージ
        /// </summary>
        NO_DAMAGE = 21,
        /// <summary>
        /// 戦闘状態を継続
        /// </summary>
        CONTINUE_BATTLE = 22,

        /// <summary>
        /// 歩数
        /// </summary>
        WALK_TOTAL = 23,

        /// <summary>
        /// プレイ時間
        /// </summary>
        PLAY_TIME = 24,

        /// <summary>
        /// スタンプを送った
        /// </summary>
        LIKE_SEND = 25,
        /// <summary>
        /// スタンプを受け取った
        /// </summary>
        LIKE_GET = 26,

        /// <summary>
        /// バンドを組んだ
        /// </summary>
        BOND_JOIN = 27,
        /// <summary>
        /// 合成を行った
        /// </summary>
        BUILD_UP_TOTAL = 28,
        /// <summary>
        /// 合成に成功した
        /// </summary>
        BUILD_UP_SUCSSES = 29,

        /// <summary>
        /// ログインした
        /// </summary>
        LOGIN_TOTAL = 30,
        /// <summary>
        /// 連続ログイン
        /// </summary>
        LOGIN_CONTINUATION = 31,

        /// <summary>
        /// アチーブメントの累計達成
        /// </summary>
        ACHIEVEMENT_TOTAL = 32,
        /// <summary>
        /// レベルアップし指定レベルになった
        /// </summary>
        LEVEL_UP = 33,
        /// <summary>
        /// ジョブ発見
        /// </summary>
        FIND_JOB = 34,
        /// <summary>
        /// ジョブレベルアップ
        /// </summary>
        JOBLEVEL_UP = 35,
        /// <summary>
        /// サブクエストクリア　IDで判定する
        /// </summary>
        SUBQUEST_CLEAR_BYID = 36,
        /// <summary>
        /// デイリークエストクリア　IDで判定する
        /// </summary>
        DAILY_CLEAR_BYID = 37,
        /// <summary>
        /// ウィークリークエストクリア　IDで判定する
        /// </summary>
        WEEKLY_CLEAR_BYID = 38,
        /// <summary>
        /// ストアレビューを行う
        /// </summary>
        STORE_REVIEW = 39,

        /// <summary>
        /// 釣りを実行した回数
        /// </summary>
        FISHING_TOTAL = 40,

        /// <summary>
        /// 釣りで指定の魚を釣り上げた回数
        /// </summary>
        FISHING_MST_ID = 41,

    }
}
