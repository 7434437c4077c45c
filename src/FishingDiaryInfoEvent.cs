/*
 * Parses a fishing-diary notice into a category, a fish master id and a size. Read skips the event
 * code, then handles codes 0, 1 and 2 for each announced parameter. Other codes go to
 * SkipParameter, and a missing code leaves its field at 0, which for category means SignUpByFish.
 */
namespace Briletro
{
    public class FishingDiaryInfoEvent : EventPacketBase
    {
        /// <summary>
        /// 情報カテゴリー(0:新規魚のサイン [魚図鑑Lv＋2]　1:[魚図鑑Lv＋3]＜獲得魚のサイズが規定値を上回る＞　2:[魚図鑑Lv＋3]＜獲得魚のサイズが規定値を下回る＞）　※turn通信値
        /// </summary>
        public FishingInfoCategory category;

        /// <summary>
        /// 対象魚を表すMstID
        /// </summary>
        public int FishID;

        /// <summary>
        /// サイズ超過のサイズ情報（上限サイズor下限サイズ）
        /// </summary>
        public int Size;

        #region Constructor

        public FishingDiaryInfoEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.FishingDiaryInfo;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var parameterCount = reader.ReadParameterCount();
            for (var i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 0:
                        // The category travels as a single byte, matching the enum's byte base. A
                        // byte other than 0, 1 or 2 is still cast, without error, to an unnamed
                        // FishingInfoCategory value.
                        category = (FishingInfoCategory) reader.ReadByte();
                        break;
                    case 1:
                        FishID = reader.ReadPackInt32();
                        break;
                    case 2:
                        // When code 2 is absent, Size stays 0, which a reader cannot tell apart
                        // from a 0 that was sent.
                        Size = reader.ReadPackInt32();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// カテゴリ
        /// </summary>
        public enum FishingInfoCategory : byte
        {
            /// <summary>
            /// 新規魚のサイン
            /// </summary>
            SignUpByFish = 0,

            /// <summary>
            /// 獲得魚のサイズが規定値を上回る
            /// </summary>
            UpdateMaxSize = 1,

            /// <summary>
            /// 獲得魚のサイズが規定値を下回る
            /// </summary>
            UpdateMinSize = 2
        }
    }
}
