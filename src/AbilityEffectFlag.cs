/*
 * Bit flags for ability extra effects; SkillLevelPowerUp | SubEquipEnabled combines to 3, and None
 * is 0.
 */
using System;

namespace Briletro
{
    /// <summary>
    /// 技能追加効果パラメータのフラグ
    /// </summary>
    [Flags]
    public enum AbilityEffectFlag
    {
        None                = 0,        // なし
        SkillLevelPowerUp   = 1 << 0,   // 技能のLV上昇による効果UPの影響を受けるかどうか
        SubEquipEnabled     = 1 << 1,   // サブ装備中であっても発動するかどうか
    }
}
