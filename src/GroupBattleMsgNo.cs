/*
 * Integer message numbers for the group battle screens, grouped by hundreds: 1 to 3 gauge, 101
 * timer, 201 to 207 ranking, 301 to 304 reward. A new number belongs in its section's hundred.
 */
using System;

namespace Briletro
{
	public static class GroupBattleMsgNo
	{
		#region ゲージ
		public const Int32 GROUP_BATTLE_GAUGE_POINT = 1; // メッセージ：ゲージ表示　{0}
		public const Int32 GROUP_BATTLE_GAUGE_POINT_PLAYER_ADD = 2; // メッセージ：ゲージ表示　プレイヤーチームを＋～増加
		public const Int32 GROUP_BATTLE_GAUGE_POINT_ENEMY_ADD = 3; // メッセージ：ゲージ表示　エネミーチームを＋～増加
		#endregion // ゲージ
		#region タイム表示
		public const Int32 GROUP_BATTLE_TIMER_LIMIT = 101; // メッセージ：タイマー表示　{0}
		#endregion // タイム表示
		#region ランキング
		public const Int32 GROUP_BATTLE_RANKING = 201; // メッセージ：ランキング表示　ってなにを？
		public const Int32 GROUP_BATTLE_RANKING_PLAYER_TEAM_POINT = 202; // メッセージ：プレイヤーチーム
		public const Int32 GROUP_BATTLE_RANKING_ENEMY_TEAM_POINT = 203; // メッセージ：エネミーチーム
		/// <summary>
		/// Takes one value, {0}, the point count; 1 and 101 also take one value each.
		/// </summary>
		public const Int32 GROUP_BATTLE_RANKING_POINT = 204; // メッセージ：{0}ポイント
		public const Int32 GROUP_BATTLE_RANKING_SORT_PLAYER_TEAM = 205; // メッセージ：ポイントの高い順
		public const Int32 GROUP_BATTLE_RANKING_SORT_ENEMY_TEAM = 206; // メッセージ：ポイントの低い順
		public const Int32 GROUP_BATTLE_RANKING_AGGREGATION = 207; // メッセージ：ランキング集計中...
		#endregion // ランキング
		#region 報酬
		/// <summary>
		/// Needs three values, {0} to {2}, one per reward line; each \n puts the next amount on its
		/// own line.
		/// </summary>
		public const Int32 GROUP_BATTLE_REWARD         = 301; // メッセージ：コイン：＋{0}\nエスケリオン：＋{1}\nソネット：＋{2}
		public const Int32 GROUP_BATTLE_REWARD_ERROR   = 302; // メッセージ：報酬情報の取得に失敗しました。
		public const Int32 GROUP_BATTLE_REWARD_SUCCESS = 303; // メッセージ：報酬を配布しました。
		/// <summary>
		/// 302 to 304 are the possible reward outcomes: fetch failed, handed out, or sent to the
		/// present box.
		/// </summary>
		public const Int32 GROUP_BATTLE_REWARD_TO_PRESENTBOX = 304; // メッセージ：配布に失敗したので、報酬をプレゼントボックスへ出力しました。
		#endregion // 報酬
	} // class GroupBattleMsgNo
} // namespace Briletro
