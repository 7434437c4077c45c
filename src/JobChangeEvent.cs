/*
 * Decodes a job change result: the status packet, job id, level, experience values, learned skill
 * ids and maximum skill set count after the change. Read walks a counted list of tagged parameters
 * and assigns each known one. LevelUpEvent reads the same job parameter codes into its own fields.
 */
namespace Briletro
{
    /// <summary>
    /// ジョブチェンジ成功
    /// </summary>
    public class JobChangeEvent : EventPacketBase
    {
        /// <summary> ジョブチェンジ後キャラクターパラメータ </summary>
        public CharacterStatusBasePacket AfterBaseStatus;

        /// <summary> ジョブチェンジ後ジョブID </summary>
        public int AfterJobId;

        /// <summary> ジョブチェンジ後ジョブ / サブジョブ レベル </summary>
        public int AfterJobLv;

        /// <summary> ジョブチェンジ後ジョブ / サブジョブ 経験値 </summary>
        public int AfterJobExp;

        /// <summary> ジョブチェンジ後ジョブ / サブジョブ NEXT経験値 </summary>
        public int AfterJobNextExp;

        /// <summary> 獲得済みスキルID </summary>
        public int[] LearnSkillIds;

        /// <summary> 最大スキルセット数 </summary>
        public int MaxSkillSetNum;

        /// <summary>
        /// JobChangeEventのコンストラクタ
        /// </summary>
        public JobChangeEvent() { }

        /// <summary>
        /// イベントコード取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.JobChange; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            // The leading event code is consumed without being checked; GetEventCode alone names
            // this type.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            // One parameter is taken per pass, so parameterCount counts parameters. With a count
            // of 0, every field stays at its default.
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                switch ( parameterCode )
                {
                    // The status arrives as a nested packet. It and LearnSkillIds stay null if
                    // their codes are not sent.
                    case ParameterCode.AfterBaseStatus: AfterBaseStatus = reader.ReadParameterPacket<CharacterStatusBasePacket>(); break;
                    case ParameterCode.AfterJobId: AfterJobId = reader.ReadPackInt32(); break;
                    case ParameterCode.AfterJobLv: AfterJobLv = reader.ReadPackInt32(); break;
                    case ParameterCode.AfterJobExp: AfterJobExp = reader.ReadPackInt32(); break;
                    case ParameterCode.AfterJobNextExp: AfterJobNextExp = reader.ReadPackInt32(); break;
                    case ParameterCode.LearnSkillIds: LearnSkillIds = reader.ReadIntArray(); break;
                    case ParameterCode.MaxSkillSetNum: MaxSkillSetNum = reader.ReadPackInt32(); break;
                    // Unrecognized codes are skipped rather than rejected, and a repeated code
                    // overwrites the earlier value.
                    default: reader.SkipParameter(); break;
                }
            }
            return;
        }
    }
}
