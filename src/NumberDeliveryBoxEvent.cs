/*
 * Decodes the number of unreceived present box entries from the DeliveryBoxCount parameter into
 * Number.
 */
namespace Briletro
{
    /// <summary>
    /// プレゼントボックス通知
    /// </summary>
    public class NumberDeliveryBoxEvent : EventPacketBase
    {
        /// <summary> プレゼントボックス 未受取の件数 </summary>
        public int Number;

        /// <summary>
        /// NumberDeliveryBoxEventのコンストラクタ
        /// </summary>
        public NumberDeliveryBoxEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.NumberDeliveryBox; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read(NetworkReader reader)
        {
            // The event code is consumed first.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; ++i)
            {
                var parameterCode = reader.ReadParameterCode();
                // Other codes are skipped. With no DeliveryBoxCount parameter, Number stays 0 on a
                // new instance, which is the same value an empty box would send.
                if (parameterCode == ParameterCode.DeliveryBoxCount)
                {
                    Number = reader.ReadPackInt32();
                    continue;
                }
                else
                {
                    reader.SkipParameter();
                }
            }
        }
    }
}
