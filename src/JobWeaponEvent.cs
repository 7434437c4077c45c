/*
 * Decodes the result of a job weapon operation: which operation ran, its result, an ability index,
 * the affected weapons and quest offer ids. Read takes tagged parameters in any order and stores
 * each known one.
 */
namespace Briletro
{
    /// <summary>
    /// ジョブ武器耐久値回復操作の結果
    /// </summary>
    public class JobWeaponEvent : EventPacketBase
    {
        /// <summary> ジョブ武器耐久値回復操作 </summary>
        public JobWeaponOperationCode Operation;

        /// <summary> 操作処理結果 </summary>
        public JobWeaponResult Result;

        /// <summary> 解放可能か否か</summary>
        public int AbilityIndex;

        /// <summary>　対象武器リスト </summary>
        public JobWeaponParameter[] TargetWeapons;

        /// <summary>
        /// Filled from the QuestOfferIds parameter as an int array; it stays null when that
        /// parameter is not sent.
        /// </summary>
        public int[] questOfferIds;

        /// <summary>
        /// ジョブ武器耐久値回復操作の結果コンストラクタ
        /// </summary>
        public JobWeaponEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.JobWeapon; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                switch ( parameterCode )
                {
                    // The enum casts take a single byte and do not check that the value is a
                    // defined member, so an unknown byte yields an unnamed enum value.
                    case ParameterCode.Operation: Operation = (JobWeaponOperationCode)reader.ReadByte(); break;
                    case ParameterCode.Result: Result = (JobWeaponResult)reader.ReadByte(); break;
                    case ParameterCode.AbilityIndex: AbilityIndex = reader.ReadPackInt32(); break;
                    // The WeaponList code fills TargetWeapons.
                    case ParameterCode.WeaponList: TargetWeapons = reader.ReadParameterPacketArray<JobWeaponParameter>(); break;
                    case ParameterCode.QuestOfferIds: questOfferIds = reader.ReadIntArray(); break;
                    default: reader.SkipParameter(); break;
                }
            }
            return;
        }
    }
}
