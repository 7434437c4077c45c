/*
 * Bit flags set when an action event fires; there is no zero member.
 */
using System;

namespace Briletro
{
    /// <summary>
    /// アクションイベント発動時のフラグ
    /// </summary>
    [Flags]
    public enum ActionEventFlag
    {
        EnableGravity           = 0x0001,   // 重力の影響を受けるかどうか
        EnableNotifyOtherUser   = 0x0002,   // 他ユーザに通知するかどうか
        EnablePhysicsBone       = 0x0004,   // 物理挙動ボーンの影響を受けるかどうか
        /// <summary>
        /// Movement and placement flags start at 0x0100, so for example EnableGravity |
        /// EnableMoveInAction combines to 0x0101.
        /// </summary>
        EnableMoveInAction      = 0x0100,   // アクション中の移動を許可するかどうか
        EnableWarpToStart       = 0x0200,   // アクション中テンキー操作でお尻に戻るかどうか
        EnableActionHere        = 0x0400,   // アクション開始地点変更可否（入力・ジャンプ・ダッシュ store）
    }
}
