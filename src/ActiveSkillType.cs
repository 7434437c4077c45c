namespace Briletro
{
    /// <summary>
    /// アクティブスキルタイプ
    /// </summary>
    public enum ActiveSkillType
    {
        /// <summary>
        /// PhysicalAndMagicalAttack is 3, the sum of physical 1 and magical 2, though the type is
        /// not marked as flags.
        /// </summary>
        None = 0,                   // 種別無し
        PhysicalAttack = 1,         // 物理攻撃
        MagicalAttack = 2,          // 魔法攻撃
        PhysicalAndMagicalAttack = 3,   // 物理攻撃+魔法攻撃
        Support = 4,                // 支援、回復
        Defense = 5,                // 防御系
        Avoid = 6,                  // 回避系
        Escape = 7,                 // 退避、縮地
    }
}
