namespace Briletro
{
    /// <summary>
    /// アクション実行結果
    /// </summary>
    public enum ActionResponse
    {
        /// <summary>
        /// Values 2 to 4 are unassigned, so new responses should not reuse numbers the other side
        /// may already read.
        /// </summary>
        Success = 0,             // 正常
        TargetNotFound = 1,      // 対象がいない

        AttackWarining = 5, // 攻撃の予兆
        NoOneHasCome = 6, // 誰かが助けにきてられない
        TargetChanged = 7, // ターゲットが変わった
        Revive = 8, // 蘇生された
        ResumeBuff = 9, // 蘇生された(バフ状態で復活)
        SuddenEffect = 10 ,//突然体力が減ったり増えたりした。
        Chain = 11, // チェインで戻る
        ComboSkip = 12, // コンボを飛ばして次のステートへ
    }
}
