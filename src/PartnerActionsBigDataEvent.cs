/*
 * Decodes a partner action notice carrying a tally id, a first answer flag, an array of
 * PartnerActionsBigDataParam packets and a byte array of answers. Read assigns each recognized
 * tagged parameter in any order.
 */
namespace Briletro
{
    /// <summary>
    /// パートナーアクションのランダム受信用言動通知
    /// </summary>
    public class PartnerActionsBigDataEvent : EventPacketBase
    {
        /// <summary> 集計ID </summary>
        public int tallyId;

        /// <summary> 1問目の回答か否か </summary>
        public bool isFirstAnswer;

        /// <summary> ランダム選択した一つの言動 </summary>
        public PartnerActionsBigDataParam[] oneOfBigData;

        /// <summary> 回答リスト </summary>
        public byte[] answers;

        /// <summary>
        /// PartnerActionsBigDataEventのコンストラクタ
        /// </summary>
        public PartnerActionsBigDataEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.PartnerActionsBigData; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read(NetworkReader reader)
        {
            // The event code is consumed without being checked.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; ++i)
            {
                var parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    case ParameterCode.TallyId:     tallyId = reader.ReadPackInt32(); break;
                    case ParameterCode.IsFirstAnswer: isFirstAnswer = reader.ReadBool(); break;
                    // Although the field comment speaks of a single action, the value is read as a
                    // packet array.
                    case ParameterCode.oneOfBigData: oneOfBigData = reader.ReadParameterPacketArray<PartnerActionsBigDataParam>(); break;
                    // answers is a raw byte array and stays null if the Answers code is absent.
                    case ParameterCode.Answers:     answers = reader.ReadByteArray(); break;
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
