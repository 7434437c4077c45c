namespace Briletro {
    /// <summary>
    /// Intパラメータ名定義.
    /// </summary>
    public enum IntParamName {
        /// <summary>
        /// 無効.
        /// </summary>
        Invalid,

        // ======================================================.
        // ユーザ変動属性.
        // ======================================================.
        /// <summary>
        /// 所持ゴールド.
        /// </summary>
        Gold,

        /// <summary>
        /// 仮所持ゴールド.
        /// </summary>
        KariGold,

        /// <summary>
        /// ジェム.
        /// </summary>
        Gem,
        /// <summary>
        /// バザー出品上限数.
        /// </summary>
        BazarQuota,
        /// <summary>
        /// バッグ所持上限数.
        /// </summary>
        BagQuota,
        /// <summary>
        /// 合成枠上限数.
        /// </summary>
        ComposeQuota,
        /// <summary>
        /// シートベルト枠上限数.
        /// </summary>
        BondQuota,

        // ======================================================.
        // キャラクター変動属性.
        // ======================================================.
        /// <summary>
        /// 探究経験値.
        /// </summary>
        Exp,
        /// <summary>
        /// レシピID.
        /// </summary>
        RecipeId,
        /// <summary>
        /// スキルID.
        /// </summary>
        SkillId,

        /// <summary>
        /// 好感度.
        /// </summary>
        LikePoint,
    }
}
