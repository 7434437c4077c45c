/*
 * Decodes a level up result. It holds the character's values after the level up and the job values
 * that JobChangeEvent also carries, plus an object type and a ride parameter. Read takes the event
 * code, then the parameter count, then for each parameter its code and a value whose reader
 * depends on that code. The fields are plain public storage with no checks between them, so a
 * partial packet leaves a mix of new values and defaults.
 */
namespace Briletro
{
    /// <summary>
    /// レベルアップ成功
    /// </summary>
    public class LevelUpEvent : EventPacketBase
    {
        /// <summary> キャラクターId </summary>
        public int characterId;

        /// <summary> レベルアップ後キャラクター レベル </summary>
        public int afterBaseLevel;

        /// <summary> レベルアップ後キャラクター 経験値 </summary>
        public int afterBaseExp;

        /// <summary> レベルアップ後キャラクター NEXT経験値 </summary>
        public int afterBaseNextExp;

        /// <summary> レベルアップ後キャラクターパラメータ </summary>
        public CharacterStatusBasePacket afterBaseStatus;

        /// <summary> レベルアップ後ジョブID </summary>
        public int afterJobId;

        /// <summary> レベルアップ後ジョブ / サブジョブ レベル </summary>
        public int afterJobLevel;

        /// <summary> レベルアップ後ジョブ / サブジョブ 経験値 </summary>
        public int afterJobExp;

        /// <summary> レベルアップ後ジョブ / サブジョブ NEXT経験値 </summary>
        public int afterJobNextExp;

        /// <summary> 獲得済みスキルID </summary>
        public int[] learnSkillIds;

        /// <summary> 最大スキルセット数 </summary>
        public int maxSkillSetNum;

        /// <summary> メイン切り替え時に死亡している場合(0:プレイヤー 1:パートナー) </summary>
        public ObjectType objectType;

        /// <summary> レベルアップ後の騎乗パラメータ </summary>
        public CharacterRideParameter LevelUpRideParameter;

        /// <summary>
        /// レベルアップ成功のコンストラクタ
        /// </summary>
        public LevelUpEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.LevelUp; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            // The event code is consumed and not compared with GetEventCode.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            // Parameters may come in any order; the loop count, not the codes, decides when
            // reading stops.
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                switch ( parameterCode )
                {
                    case ParameterCode.CharacterId: characterId = reader.ReadPackInt32(); break;
                    case ParameterCode.AfterBaseLevel: afterBaseLevel = reader.ReadPackInt32(); break;
                    case ParameterCode.AfterBaseExp: afterBaseExp = reader.ReadPackInt32(); break;
                    case ParameterCode.AfterBaseNextExp: afterBaseNextExp = reader.ReadPackInt32(); break;
                    case ParameterCode.AfterBaseStatus: afterBaseStatus = reader.ReadParameterPacket<CharacterStatusBasePacket>(); break;
                    case ParameterCode.AfterJobId: afterJobId = reader.ReadPackInt32(); break;
                    // AfterJobLv fills afterJobLevel; the other After codes map to fields with
                    // matching names.
                    case ParameterCode.AfterJobLv: afterJobLevel = reader.ReadPackInt32(); break;
                    case ParameterCode.AfterJobExp: afterJobExp = reader.ReadPackInt32(); break;
                    case ParameterCode.AfterJobNextExp: afterJobNextExp = reader.ReadPackInt32(); break;
                    case ParameterCode.LearnSkillIds: learnSkillIds = reader.ReadIntArray(); break;
                    case ParameterCode.MaxSkillSetNum: maxSkillSetNum = reader.ReadPackInt32(); break;
                    // objectType is one byte cast to ObjectType without a range check. Per its
                    // field comment, 0 is the player and 1 the partner.
                    case ParameterCode.ObjectType: objectType = (ObjectType)reader.ReadByte(); break;
                    // The CharacterRide code fills LevelUpRideParameter, which stays null if the
                    // code is absent.
                    case ParameterCode.CharacterRide: LevelUpRideParameter = reader.ReadParameterPacket<CharacterRideParameter>(); break;
                    // Unknown codes are skipped, so extra parameters from the sender do not stop
                    // decoding.
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
