/*
 * Holds the integer message IDs for the album menu texts, grouped by hundreds and thousands into
 * menu items, list titles, empty-list messages, buttons, sort labels and talk lines.
 */
namespace Briletro
{
    /// <summary>
    /// 日記メニューメッセージIDテーブル
    /// </summary>
    public static class AlbumMenuMsgNo
    {
        public const int ALBUM_MENU_MSG_ROOT_TITLE                  = 1;        // ルートメニュータイトル

        /// <summary>
        /// Menu item IDs end in a section digit, from 1 for main quest to 6 for job quest. List
        /// titles add 100 to that ID and empty messages add 200 for the same section.
        /// </summary>
        public const int ALBUM_MENU_MSG_MENU_MAIN_QUEST             = 101;      // メインクエストメニュー項目
        public const int ALBUM_MENU_MSG_MENU_SUB_QUEST              = 102;      // サブクエストメニュー項目
        public const int ALBUM_MENU_MSG_MENU_EVENT                  = 103;      // イベントメニュー項目
        public const int ALBUM_MENU_MSG_MENU_SCENE_LIST             = 104;      // シーン一覧メニュー項目
        /// <summary>
        /// Map has no matching list title or empty message, so 205 and 305 are not defined here.
        /// </summary>
        public const int ALBUM_MENU_MSG_MENU_MAP                    = 105;      // マップメニュー項目
        public const int ALBUM_MENU_MSG_MENU_JOB_QUEST              = 106;      // ジョブクエストメニュー項目

        public const int ALBUM_MENU_MSG_LIST_TITLE_MAIN_QUEST       = 201;      // メインクエスト一覧タイトル
        public const int ALBUM_MENU_MSG_LIST_TITLE_SUB_QUEST        = 202;      // サブクエスト一覧タイトル
        public const int ALBUM_MENU_MSG_LIST_TITLE_EVENT            = 203;      // イベント一覧タイトル
        public const int ALBUM_MENU_MSG_LIST_TITLE_SCENE_LIST       = 204;      // シーン一覧タイトル
        public const int ALBUM_MENU_MSG_LIST_TITLE_JOB_QUEST        = 206;      // ジョブクエストタイトル

        public const int ALBUM_MENU_MSG_LIST_EMPTY_MAIN_QUEST       = 301;      // メインクエスト一覧空メッセージ
        public const int ALBUM_MENU_MSG_LIST_EMPTY_SUB_QUEST        = 302;      // サブクエスト一覧空メッセージ
        public const int ALBUM_MENU_MSG_LIST_EMPTY_EVENT            = 303;      // イベント一覧空メッセージ
        public const int ALBUM_MENU_MSG_LIST_EMPTY_SCENE_LIST       = 304;      // シーン一覧空メッセージ
        public const int ALBUM_MENU_MSG_LIST_EMPTY_JOB_QUEST        = 306;      // ジョブクエスト空メッセージ

        /// <summary>
        /// Button IDs sit in 11xx and list item title IDs in 12xx, apart from the 1xx to 3xx list
        /// range.
        /// </summary>
        public const int ALBUM_MENU_MSG_LIST_BUTTON_SELECT          = 1101;     // 決定ボタン
        public const int ALBUM_MENU_MSG_LIST_BUTTON_PLAY            = 1102;     // 再生ボタン
        public const int ALBUM_MENU_MSG_LIST_ITEM_TITLE_ALBUM       = 1201;     // 日記タイトルアイテム
        public const int ALBUM_MENU_MSG_LIST_ITEM_TITLE_SCENE       = 1202;     // シーンタイトルアイテム

        /// <summary>
        /// Sort labels use 21xx: 2101 for ascending and 2102 for descending.
        /// </summary>
        public const int ALBUM_MENU_MSG_LIST_SORT_ASC               = 2101;     // 昇順
        public const int ALBUM_MENU_MSG_LIST_SORT_DESC              = 2102;     // 降順

        /// <summary>
        /// Male talk IDs run from 3001 to 3004, and each female ID is the male ID plus 100; for
        /// example, 3003 + 100 = 3103 for the unacquired album line.
        /// </summary>
        public const int ALBUM_MENU_MSG_TALK_ABOUT_ALBUM_MALE       = 3001;     // 日記説明
        public const int ALBUM_MENU_MSG_TALK_ABOUT_SCENE_MALE       = 3002;     // シーン説明
        public const int ALBUM_MENU_MSG_TALK_EMPTY_ALBUM_MALE       = 3003;     // 未取得の日記
        public const int ALBUM_MENU_MSG_TALK_EMPTY_SCENE_MALE       = 3004;     // 未取得のシーン

        public const int ALBUM_MENU_MSG_TALK_ABOUT_ALBUM_FEMALE     = 3101;     // 日記説明
        public const int ALBUM_MENU_MSG_TALK_ABOUT_SCENE_FEMALE     = 3102;     // シーン説明
        public const int ALBUM_MENU_MSG_TALK_EMPTY_ALBUM_FEMALE     = 3103;     // 未取得の日記
        public const int ALBUM_MENU_MSG_TALK_EMPTY_SCENE_FEMALE     = 3104;     // 未取得のシーン
    }
}
