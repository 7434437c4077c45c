/*
 * Drives a monster's body-shape customization. Init collects eight morph targets, and each of four
 * individuality settings is read or written as a pair of adjacent targets through CharacterCustom.
 */
using UnityEngine;

namespace Briletro {
    //---------------------------------
    // モンスター着せ替えのデータ
    //---------------------------------
    public class MonsterCustom {
        //
        // モンスター着せ替え
        //
        // 体型を操作するモーフターゲットの名前
        private static readonly string[] MorphNames =
        {
            "Cus_2", "Cus_1",
            "Cus_4", "Cus_3",
            "Cus_6", "Cus_5",
            "Cus_8", "Cus_7",
        };

        /// <summary>
        /// The order follows MorphNames, with each individuality's S entry placed directly before
        /// its B entry.
        /// </summary>
        private enum MorphType
        {
            Individual1S,
            Individual1B,
            Individual2S,
            Individual2B,
            Individual3S,
            Individual3B,
            Individual4S,
            Individual4B,
            Max,
        }

        // 体型を操作するモーフターゲット
        private MorphTarget[] _morphs;

        // 個性の最大数
        public const int IndividualMax = 4;

        /// <summary>
        /// 操作対象物を設定
        /// </summary>
        /// <param name="modelObject">操作対象物</param>
        public void Init(ModelObject modelObject)
        {
            // Must run before SetIndividual or GetIndividual, because both index into this array.
            _morphs = CharacterCustom.GetMorphTargets(MorphNames, modelObject);
        }

        /// <summary>
        /// 個性:設定
        /// </summary>
        /// <param name="value">個性の値</param>
        public void SetIndividual(int index, int value)
        {
            // index maps to index*8/4 = index*2. For example, index 2 gives Individual3S (4),
            // which pairs _morphs[4] with _morphs[5], so index must stay within 0..3.
            MorphType type = (MorphType)((int)MorphType.Individual1S + (index * (int)MorphType.Max / IndividualMax));
            CharacterCustom.SetMorphValue(_morphs[(int)type], _morphs[(int)type + 1], value);
        }

        /// <summary>
        /// 個性:取得
        /// </summary>
        /// <returns>個性の値</returns>
        public sbyte GetIndividual(int index)
        {
            // Uses the same pair mapping as SetIndividual, so the same index range applies.
            MorphType type = (MorphType)((int)MorphType.Individual1S + (index * (int)MorphType.Max / IndividualMax));
            return CharacterCustom.GetMorphValue(_morphs[(int)type], _morphs[(int)type + 1]);
        }
    };
}
