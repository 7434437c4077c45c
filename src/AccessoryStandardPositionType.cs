/*
 * Lists standard attachment points for accessories as byte values, each tagged by an attribute
 * with the skeleton bone it maps to. Values are implicit, running from None at 0 to Root at 30.
 * The remarks require them to stay contiguous and unchanged because they are stored as bytes in
 * inspector-set arrays.
 */
namespace Briletro
{
    /// <summary>
    /// アクセサリー標準配置位置
    /// </summary>
    /// <remarks>
    /// インスペクター設定でByte配列として登録可能なクラスに埋め込むため
    /// Enumの値は必ず連番になるよう記述する（本elemとして.1→2で登録したものを、再登録で.1→3にしたり、変更することも禁止）
    /// </remarks>
    public enum AccessoryStandardPositionType : byte
    {
        /// <summary>
        /// None maps to BoneName.None, and as 0 it is also the value of an unset byte.
        /// </summary>
        [AccessoryStandardPositionType(BoneName: BoneName.None)]
        None = 0,

        [AccessoryStandardPositionType(BoneName: BoneName.Head)]
        Head,

        [AccessoryStandardPositionType(BoneName: BoneName.Neck)]
        Neck,

        [AccessoryStandardPositionType(BoneName: BoneName.Spine1)]
        Spine1,

        /// <summary>
        /// IsLeft is passed only here and on RightShoulder, LeftUpLeg and RightUpLeg; the limb
        /// members after each of these don't pass it.
        /// </summary>
        [AccessoryStandardPositionType(BoneName: BoneName.LeftShoulder, IsLeft: true)]
        LeftShoulder,

        [AccessoryStandardPositionType(BoneName: BoneName.LeftArm)]
        LeftArm,

        [AccessoryStandardPositionType(BoneName: BoneName.LeftForeArm)]
        LeftForeArm,

        [AccessoryStandardPositionType(BoneName: BoneName.LeftHand)]
        LeftHand,

        [AccessoryStandardPositionType(BoneName: BoneName.LeftFingerBase)]
        LeftFingerBase,

        [AccessoryStandardPositionType(BoneName: BoneName.LeftHandThumb1)]
        LeftHandThumb1,

        [AccessoryStandardPositionType(BoneName: BoneName.LeftHandMiddle1)]
        LeftHandMiddle1,

        [AccessoryStandardPositionType(BoneName: BoneName.LeftWeapon)]
        LeftWeapon,

        /// <summary>
        /// RightShoulder is 12, directly after LeftWeapon at 11, and stored bytes depend on that
        /// position.
        /// </summary>
        [AccessoryStandardPositionType(BoneName: BoneName.RightShoulder, IsLeft: false)]
        RightShoulder,

        [AccessoryStandardPositionType(BoneName: BoneName.RightArm)]
        RightArm,

        [AccessoryStandardPositionType(BoneName: BoneName.RightForeArm)]
        RightForeArm,

        [AccessoryStandardPositionType(BoneName: BoneName.RightHand)]
        RightHand,

        [AccessoryStandardPositionType(BoneName: BoneName.RightFingerBase)]
        RightFingerBase,

        [AccessoryStandardPositionType(BoneName: BoneName.RightHandThumb1)]
        RightHandThumb1,

        [AccessoryStandardPositionType(BoneName: BoneName.RightHandMiddle1)]
        RightHandMiddle1,

        [AccessoryStandardPositionType(BoneName: BoneName.RightWeapon)]
        RightWeapon,

        /// <summary>
        /// Spine is 20 while Spine1 is 3, so the members are not in body order. Inserting a member
        /// anywhere before Root would shift every later stored byte, for example Root from 30 to
        /// 31.
        /// </summary>
        [AccessoryStandardPositionType(BoneName: BoneName.Spine)]
        Spine,

        [AccessoryStandardPositionType(BoneName: BoneName.Hips)]
        Hips,

        [AccessoryStandardPositionType(BoneName: BoneName.LeftUpLeg, IsLeft: true)]
        LeftUpLeg,

        [AccessoryStandardPositionType(BoneName: BoneName.LeftLeg)]
        LeftLeg,

        [AccessoryStandardPositionType(BoneName: BoneName.LeftFoot)]
        LeftFoot,

        [AccessoryStandardPositionType(BoneName: BoneName.LeftToeBase)]
        LeftToeBase,

        [AccessoryStandardPositionType(BoneName: BoneName.RightUpLeg, IsLeft: false)]
        RightUpLeg,

        [AccessoryStandardPositionType(BoneName: BoneName.RightLeg)]
        RightLeg,

        [AccessoryStandardPositionType(BoneName: BoneName.RightFoot)]
        RightFoot,

        [AccessoryStandardPositionType(BoneName: BoneName.RightToeBase)]
        RightToeBase,

        /// <summary>
        /// Root is last at 30, so a member appended after it would take 31 and leave every stored
        /// value unchanged.
        /// </summary>
        [AccessoryStandardPositionType(BoneName: BoneName.Root)]
        Root
    }
}
