/*
 * Integer message numbers for the friend list and the community (contact and block list) screens;
 * each trailing comment shows the text and its {n} placeholders. Numbers are grouped into ranges
 * by region: 1 to 3 for a debug side menu, 101 to 105 for the friend list menu, 1001 to 1203 for
 * the list itself, 2001 for talk, 3001 to 3002 for the community side panel, and 3100 to 4002 for
 * contact popups, alerts and lists. Each id is independent, so constants with identical text still
 * have separate numbers.
 */
using System;

namespace Briletro
{
	public static class FriendListMenuMsgNo
	{
		#region デバッグで使用するサイドメニュー
		/// <summary>
		/// These restart at 1 as FishingMsgNo and GroupBattleMsgNo do, so a number is unique only
		/// within FriendListMenuMsgNo and must be read against this class's texts.
		/// </summary>
		public const Int32 FRIEND_LIST_MENU_MSG_ROOT_TITLE                 = 1; // メッセージ：
		public const Int32 FRIEND_LIST_MENU_MSG_SIDE_MENU_TALK             = 2; // メッセージ：トーク
		public const Int32 FRIEND_LIST_MENU_MSG_SIDE_MENU_REMOVE           = 3; // メッセージ：フレンド削除
		#endregion // デバッグで使用するサイドメニュー
		#region フレンドリストメニュー
		/// <summary>
		/// 101 to 105 cover loading and the remove-friend dialog: 102 and 103 are its title and
		/// body, and 104 and 105 are the success and failure results.
		/// </summary>
		public const Int32 FRIEND_LIST_MENU_MSG_CONNECTING                 = 101; // メッセージ：フレンド情報を読み込み中です。
		public const Int32 FRIEND_LIST_MENU_MSG_REMOVE_FRIEND_TITLE        = 102; // メッセージ：確認
		public const Int32 FRIEND_LIST_MENU_MSG_REMOVE_FRIEND_MSG          = 103; // メッセージ：フレンドを解消してもよろしいですか？
		public const Int32 FRIEND_LIST_MENU_MSG_REMOVE_SUCCESS             = 104; // メッセージ：通信に成功しました。
		public const Int32 FRIEND_LIST_MENU_MSG_REMOVE_FAILED              = 105; // メッセージ：通信に失敗しました。
		#endregion // フレンドリストメニュー
		#region フレンドリスト
		public const Int32 FRIEND_LIST_MENU_MSG_LIST_TITLE                 = 1001; // メッセージ：フレンド一覧
		public const Int32 FRIEND_LIST_MENU_MSG_LIST_EMPTY                 = 1002; // メッセージ：リストが空っぽです。
		/// <summary>
		/// 1101 and 1102 name the same two orders as FriendListSortType.InOutDateDesc (0) and
		/// LastMsgDateDesc (1). That enum stops at Max = 2, so a new friend-list order needs both a
		/// new enum member and its own number here.
		/// </summary>
		public const Int32 FRIEND_LIST_MENU_MSG_LIST_SORT_IN_OUT_DATE_DESC = 1101; // メッセージ：フレンド登録している順序（新→旧
		public const Int32 FRIEND_LIST_MENU_MSG_LIST_SORT_LAST_MSG_DATE_DESC  = 1102; // メッセージ：最新ログインの順番（新→旧
		/// <summary>
		/// These four carry the COMMUNITY_ prefix but sit in the friend list range; they give each
		/// of the two orders a descending and an ascending variant, 1103/1104 and 1105/1106.
		/// </summary>
		public const Int32 COMMUNITY_MENU_MSG_LIST_SORT_IN_OUT_DATE_DESC   = 1103; // メッセージ：フォロー登録している順番（新→旧）
		public const Int32 COMMUNITY_MENU_MSG_LIST_SORT_IN_OUT_DATE_ASC    = 1104; // メッセージ：フォロー登録している順番（旧→新）
		public const Int32 COMMUNITY_MENU_MSG_LIST_SORT_LAST_MSG_DATE_DESC = 1105; // メッセージ：最新ログインの順番（新→旧
		public const Int32 COMMUNITY_MENU_MSG_LIST_SORT_LAST_MSG_DATE_ASC  = 1106; // メッセージ：最新ログインの順番（旧→新）
		/// <summary>
		/// 1111 to 1113 label the sort, filter and refresh controls, and 1121 to 1123 are the
		/// filter choices.
		/// </summary>
		public const Int32 FRIEND_LIST_MENU_MSG_LIST_SORT                  = 1111; // メッセージ：並び順
		public const Int32 FRIEND_LIST_MENU_MSG_LIST_FILTER                = 1112; // メッセージ：絞込み
		public const Int32 FRIEND_LIST_MENU_MSG_LIST_UPDATE                = 1113; // メッセージ：更新
		/// <summary>
		/// The three filter choices share names with FriendState.Friend, Follower and Follow;
		/// FriendState.Refused has no filter text in this range.
		/// </summary>
		public const Int32 FRIEND_LIST_MENU_MSG_LIST_FILTER_FRIEND         = 1121; // メッセージ：フレンド
		public const Int32 FRIEND_LIST_MENU_MSG_LIST_FILTER_FOLLOWER       = 1122; // メッセージ：フォロワー
		public const Int32 FRIEND_LIST_MENU_MSG_LIST_FILTER_FOLLOW         = 1123; // メッセージ：フォローした
		/// <summary>
		/// Takes one value, {0}, the ID shown after the label; 3704 and 3804 use the same layout.
		/// </summary>
		public const Int32 FRIEND_LIST_MENU_MSG_LIST_ID                    = 1201; // メッセージ：　ID：{0}
		public const Int32 FRIEND_LIST_MENU_MSG_LIST_BUTTON_TALK           = 1202; // メッセージ：トーク
		public const Int32 FRIEND_LIST_MENU_MSG_LIST_BUTTON_REMOVE         = 1203; // メッセージ：解消の申請を取消
		#endregion //　フレンドリスト
		#region フレンドトーク
		public const Int32 FRIEND_LIST_MENU_MSG_TALK_BUTTON_CANCEL         = 2001; // メッセージ：パスワード登録をする
		#endregion //　フレンドトーク
		#region コミュニティ(アドレス帳,旧コンタクトリスト)
		/// <summary>
		/// 3001 and 3002 label the two side-panel tabs, whose list screens use 3801 onward and 3701
		/// onward.
		/// </summary>
		public const Int32 COMMUNITY_SIDE_PANEL_CONTACT                    = 3001; // メッセージ：アドレス帳
		public const Int32 COMMUNITY_SIDE_PANEL_BLOCK                      = 3002; // メッセージ：拒否リスト
		#endregion //　コミュニティ(アドレス帳,旧コンタクトリスト)
		#region コンタクトリスト
		/// <summary>
		/// 3100 is the popup heading, and 3101 to 3108 follow FriendPopupButtonType in order, so
		/// each number equals 3101 plus the enum value: Talk = 6 gives 3107. Reordering either list
		/// breaks that match. FriendPopupButtonType.None (-1) would give 3100, the heading, not a
		/// button.
		/// </summary>
		public const Int32 FRIEND_POPUP_BUTTON_TITLE                       = 3100; // メッセージ：何をしますか？
		public const Int32 FRIEND_POPUP_BUTTON_FOLLOW                      = 3101; // メッセージ：フォローする
		public const Int32 FRIEND_POPUP_BUTTON_UNFOLLOW                    = 3102; // メッセージ：フォローをやめる
		public const Int32 FRIEND_POPUP_BUTTON_BLOCK                       = 3103; // メッセージ：拒否する
		public const Int32 FRIEND_POPUP_BUTTON_UNBLOCK                     = 3104; // メッセージ：拒否をやめる
		public const Int32 FRIEND_POPUP_BUTTON_INVITE_PARTY                = 3105; // メッセージ：パーティーに誘う
		public const Int32 FRIEND_POPUP_BUTTON_INVITE_GUILD                = 3106; // メッセージ：ギルドに誘う
		public const Int32 FRIEND_POPUP_BUTTON_TALK                        = 3107; // メッセージ：トークをする
		public const Int32 FRIEND_POPUP_BUTTON_LIKE                        = 3108; // メッセージ：挨拶する
		/// <summary>
		/// 3201 and 3202 are common to the popups; 3202 takes the person's name as {0}.
		/// </summary>
		public const Int32 COMMUNITY_POPUP_CONFIRM_OK                      = 3201; // メッセージ：OK
		public const Int32 COMMUNITY_POPUP_NAME_AND_ID_TITLE               = 3202; // メッセージ：{0}～さん
		/// <summary>
		/// From here each dialog is a title/message pair on consecutive numbers, title first
		/// (3251/3252, 3302/3303 and so on). Titles that read the same still get their own ids, so
		/// one can be reworded without touching the rest.
		/// </summary>
		public const Int32 COMMUNITY_POPUP_UNFOLLOW_CONFIRM_TITLE          = 3251; // メッセージ：確認
		public const Int32 COMMUNITY_POPUP_UNFOLLOW_CONFIRM_MESSAGE        = 3252; // メッセージ：フォローを解除しても\nよろしいですか？
		public const Int32 COMMUNITY_POPUP_BLOCK_CONFIRM_TITLE             = 3302; // メッセージ：確認
		/// <summary>
		/// Takes three values: {0} in the opening line and {1}, {2} in the limits line; each \n
		/// starts a new line.
		/// </summary>
		public const Int32 COMMUNITY_POPUP_BLOCK_CONFIRM_MESSAGE           = 3303; // メッセージ：\n{0}やブログなどの管理された\n双方向の交流ツールより、拒否リスト*を利用することを推奨します。\nまた、拒否が設定されていても、\n相手から話しかけられることはあります。\n拒否リストには、以下の制限があります。\n・登録できるのは ID をご存知の方のみ\n・名前の変更には対応しない\n・一定数以上の申請はできない\n（拒否数：{1}／依頼数：{2}／それ以上は1日後）\n拒否する際には拒否リストに登録してください（解除も同様）。
		/// <summary>
		/// 3304 to 3315 cover block results and errors: registered, removed, then failure, deleted
		/// ID, already blocked and limit reached.
		/// </summary>
		public const Int32 COMMUNITY_POPUP_BLOCK_RESULT_TITLE               = 3304; // メッセージ：結果
		public const Int32 COMMUNITY_POPUP_BLOCK_RESULT_MESSAGE             = 3305; // メッセージ：{0}を拒否リストに登録しました。
		public const Int32 COMMUNITY_POPUP_BLOCK_CANCEL_RESULT_TITLE        = 3306; // メッセージ：結果
		public const Int32 COMMUNITY_POPUP_BLOCK_CANCEL_RESULT_MESSAGE      = 3307; // メッセージ：{0}を拒否リストから削除しました。
		public const Int32 COMMUNITY_ALERT_BLOCK_FAILURE_TITLE              = 3308; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_BLOCK_FAILURE_MESSAGE            = 3309; // メッセージ：通信に失敗しました。
		public const Int32 COMMUNITY_ALERT_BLOCK_INVALID_ID_TITLE           = 3310; // メッセージ：エラー
		/// <summary>
		/// Referenced by exactly this name, with two underscores before INVALID.
		/// </summary>
		public const Int32 COMMUNITY_ALERT_BLOCK__INVALID_ID_MESSAGE        = 3311; // メッセージ：このIDは、すでに削除されています。
		public const Int32 COMMUNITY_ALERT_BLOCK_ALREADY_BLOCK_TITLE        = 3312; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_BLOCK_ALREADY_BLOCK_MESSAGE      = 3313; // メッセージ：この{0}は、すでに拒否リストに登録されています。
		public const Int32 COMMUNITY_ALERT_BLOCK_REACH_LIMIT_TITLE          = 3314; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_BLOCK_REACH_LIMIT_MESSAGE        = 3315; // メッセージ：ブロックの拒否の登録回数が制限を超えました。
		/// <summary>
		/// 3401 to 3412 repeat the block layout for unblocking: confirmation, result, cancelled
		/// result, then failure, deleted ID and already-unblocked errors.
		/// </summary>
		public const Int32 COMMUNITY_POPUP_UNBLOCK_CONFIRM_TITLE            = 3401; // メッセージ：確認
		public const Int32 COMMUNITY_POPUP_UNBLOCK_CONFIRM_MESSAGE          = 3402; // メッセージ：{0}の拒否を解除してもよろしいですか？
		public const Int32 COMMUNITY_POPUP_UNBLOCK_RESULT_TITLE             = 3403; // メッセージ：結果
		public const Int32 COMMUNITY_POPUP_UNBLOCK_RESULT_MESSAGE           = 3404; // メッセージ：{0}の拒否を解除しました。
		public const Int32 COMMUNITY_POPUP_UNBLOCK_CANCEL_RESULT_TITLE      = 3405; // メッセージ：結果
		public const Int32 COMMUNITY_POPUP_UNBLOCK_CANCEL_RESULT_MESSAGE    = 3406; // メッセージ：解除をキャンセルしました（状態更新なし）。
		public const Int32 COMMUNITY_ALERT_UNBLOCK_FAILURE_TITLE            = 3407; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_UNBLOCK_FAILURE_MESSAGE          = 3408; // メッセージ：通信に失敗しました。
		public const Int32 COMMUNITY_ALERT_UNBLOCK_INVALID_ID_TITLE         = 3409; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_UNBLOCK_INVALID_ID_MESSAGE       = 3410; // メッセージ：このIDは、すでに削除されています。
		public const Int32 COMMUNITY_ALERT_UNBLOCK_ALREADY_UNBLOCK_TITLE    = 3411; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_UNBLOCK_ALREADY_UNBLOCK_MESSAGE  = 3412; // メッセージ：この{0}は、すでにブロック解除されています。
		/// <summary>
		/// 3501 to 3514 cover following: one confirmation pair, then error pairs for failure,
		/// unknown ID, deleted ID, busy, already friends and limit reached. Only the unknown-ID and
		/// already-friends texts take {0}.
		/// </summary>
		public const Int32 COMMUNITY_POPUP_FOLLOW_TITLE                     = 3501; // メッセージ：確認
		public const Int32 COMMUNITY_POPUP_FOLLOW_MESSAGE                   = 3502; // メッセージ：フォローを行う場合は、\nBBSと異なり、\n1対1の交流になり、会話が保留になることがあります。\nMMORPGには、関係の変化があります。\nパズルフレンドの操作をしてください。
		public const Int32 COMMUNITY_ALERT_FOLLOW_FAILURE_TITLE             = 3503; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_FOLLOW_FAILURE_MESSAGE           = 3504; // メッセージ：通信に失敗しました。
		public const Int32 COMMUNITY_ALERT_FOLLOW_NOT_EXIST_TITLE           = 3505; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_FOLLOW_NOT_EXIST_MESSAGE         = 3506; // メッセージ：{0}は存在しないIDです。
		public const Int32 COMMUNITY_ALERT_FOLLOW_INVALID_ID_TITLE          = 3507; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_FOLLOW_INVALID_ID_MESSAGE        = 3508; // メッセージ：このIDは、すでに削除されています。
		public const Int32 COMMUNITY_ALERT_FOLLOW_ACCESS_BUSY_TITLE         = 3509; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_FOLLOW_ACCESS_BUSY_MESSAGE       = 3510; // メッセージ：現在すでにフォローが処理中です。
		public const Int32 COMMUNITY_ALERT_FOLLOW_ALREADY_FRIEND_TITLE      = 3511; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_FOLLOW_ALREADY_FRIEND_MESSAGE    = 3512; // メッセージ：{0}とは、すでにフレンドです。
		public const Int32 COMMUNITY_ALERT_FOLLOW_REACH_LIMIT_TITLE         = 3513; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_FOLLOW_REACH_LIMIT_MESSAGE       = 3514; // メッセージ：フォローの依頼回数が制限を超えました。
		/// <summary>
		/// 3601 to 3612 are the matching unfollow set, with 3609/3610 added for a friend that no
		/// longer exists.
		/// </summary>
		public const Int32 COMMUNITY_POPUP_UNFOLLOW_TITLE                   = 3601; // メッセージ：確認
		public const Int32 COMMUNITY_POPUP_UNFOLLOW_MESSAGE                 = 3602; // メッセージ：{0}はフレンドを解除しますか？
		public const Int32 COMMUNITY_ALERT_UNFOLLOW_FAILURE_TITLE           = 3603; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_UNFOLLOW_FAILURE_MESSAGE         = 3604; // メッセージ：通信に失敗しました。
		public const Int32 COMMUNITY_ALERT_UNFOLLOW_NOT_EXIST_TITLE         = 3605; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_UNFOLLOW_NOT_EXIST_MESSAGE       = 3606; // メッセージ：{0}は存在しないIDです。
		public const Int32 COMMUNITY_ALERT_UNFOLLOW_INVALID_ID_TITLE        = 3607; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_UNFOLLOW_INVALID_ID_MESSAGE      = 3608; // メッセージ：このIDは、すでに削除されています。
		public const Int32 COMMUNITY_ALERT_UNFOLLOW_INVALID_FRIEND_TITLE    = 3609; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_UNFOLLOW_INVALID_FRIEND_MESSAGE  = 3610; // メッセージ：このフレンドは、すでに削除されています。
		public const Int32 COMMUNITY_ALERT_UNFOLLOW_ACCESS_BUSY_TITLE       = 3611; // メッセージ：エラー
		public const Int32 COMMUNITY_ALERT_UNFOLLOW_ACCESS_BUSY_MESSAGE     = 3612; // メッセージ：現在は、すでにフォロー解除が処理中です。
		/// <summary>
		/// The block list (3701 to 3704) and contact list (3801 to 3804) are laid out the same way:
		/// title, empty-list text, row button, row ID.
		/// </summary>
		public const Int32 COMMUNITY_BLOCK_LIST_TITLE                       = 3701; // メッセージ：拒否リスト
		public const Int32 COMMUNITY_BLOCK_LIST_EMPTY                       = 3702; // メッセージ：リストが空っぽです。
		public const Int32 COMMUNITY_BLOCK_LIST_ITEM_BUTTON                 = 3703; // メッセージ：拒否を取消します
		public const Int32 COMMUNITY_BLOCK_LIST_ITEM_ID                     = 3704; // メッセージ：　ID：{0}
		public const Int32 COMMUNITY_CONTACT_LIST_TITLE                     = 3801; // メッセージ：アドレス帳
		public const Int32 COMMUNITY_CONTACT_LIST_EMPTY                     = 3802; // メッセージ：リストが空っぽです。
		public const Int32 COMMUNITY_CONTACT_LIST_ITEM_BUTTON               = 3803; // メッセージ：ポップアップを開く
		public const Int32 COMMUNITY_CONTACT_LIST_ITEM_ID                   = 3804; // メッセージ：　ID：{0}
		/// <summary>
		/// 3831 to 3838 label the kinds of contact. 3871 to 3877 are the filters for the first
		/// seven, each 40 above its type number (3831 + 40 = 3871). 3838 has no filter.
		/// </summary>
		public const Int32 COMMUNITY_CONTACT_TYPE_BATTLE                    = 3831; // メッセージ：共闘
		public const Int32 COMMUNITY_CONTACT_TYPE_PARTY                     = 3832; // メッセージ：パーティー
		public const Int32 COMMUNITY_CONTACT_TYPE_GROUP_FINDER              = 3833; // メッセージ：グループファインダー
		public const Int32 COMMUNITY_CONTACT_TYPE_GROUP_BATTLE              = 3834; // メッセージ：グループバトル
		public const Int32 COMMUNITY_CONTACT_TYPE_DUEL                      = 3835; // メッセージ：デュエル
		public const Int32 COMMUNITY_CONTACT_TYPE_TRADE                     = 3836; // メッセージ：トレード
		public const Int32 COMMUNITY_CONTACT_TYPE_LIKE                      = 3837; // メッセージ：挨拶（告白 +ハッシュタグ）
		public const Int32 COMMUNITY_CONTACT_TYPE_LIKE_TO                   = 3838; // メッセージ：挨拶をした（した）
		/// <summary>
		/// Only one contact order exists, as descending 3861 and ascending 3862.
		/// </summary>
		public const Int32 COMMUNITY_CONTACT_SORT_LAST_PLAY_TIME_DESC       = 3861; // メッセージ：最近の採掘の順（新→旧
		public const Int32 COMMUNITY_CONTACT_SORT_LAST_PLAY_TIME_ASC        = 3862; // メッセージ：最近の採掘の順（旧→新）
		public const Int32 COMMUNITY_CONTACT_FILTER_BATTLE                  = 3871; // メッセージ：共闘
		public const Int32 COMMUNITY_CONTACT_FILTER_PARTY                   = 3872; // メッセージ：パーティー
		public const Int32 COMMUNITY_CONTACT_FILTER_GROUP_FINDER            = 3873; // メッセージ：グループファインダー
		public const Int32 COMMUNITY_CONTACT_FILTER_GROUP_BATTLE            = 3874; // メッセージ：グループバトル
		public const Int32 COMMUNITY_CONTACT_FILTER_DUEL                    = 3875; // メッセージ：デュエル
		public const Int32 COMMUNITY_CONTACT_FILTER_TRADE                   = 3876; // メッセージ：トレード
		public const Int32 COMMUNITY_CONTACT_FILTER_LIKE                    = 3877; // メッセージ：挨拶
		public const Int32 COMMUNITY_ALERT_NEW_FOLLOWER_TITLE               = 4001; // メッセージ：フォロー通知
		/// <summary>
		/// Takes two values, {0} the name and {1} the ID.
		/// </summary>
		public const Int32 COMMUNITY_ALERT_NEW_FOLLOWER_MESSAGE             = 4002; // メッセージ：{0}さん（ID:{1}）からフォローがきました。フォローIDを登録してください。
		#endregion //　コンタクトリスト
	} // class FriendListMenuMsgNo
} // namespace Briletro
