namespace Briletro
{
    /// <summary>
    /// 技能追加効果発動条件
    /// </summary>
    public enum AbilityEffectCondition
    {
        /// <summary>
        /// Values are stored numbers read from data, so gaps such as 2 to 5 must stay unused and
        /// existing numbers must not be renumbered.
        /// </summary>
        Always = 0, // 常に発動
        AtDamageCalculationByEnemyFamilyWeak = 1, // ダメージ計算時に敵が反属性
        EquippedWeapon = 6, // 装備武器
        AtDamageCalculationByCardOfJobFamily = 7, // 現在のジョブと同じ属性のカードを装備していたら
        EquippedWeaponFamily = 8, // 武器種で条件判定
        BuffEffectGroupUnder = 9, // 特定のバフ効果所持数が設定値以上
        BuffEffectGroupOver = 10, // 特定のバフ効果所持数が設定値同以下
        DualWeaponMainEquippedWeaponFamily = 11, // 双剣装着時武器種で条件判定(メイン武器用)
        DualWeaponSubEquippedWeaponFamily = 12, // 双剣装着時武器種で条件判定(サブ武器用)
    }
}
