/*
 * Parses a bag capacity (code 49), a one-byte packet number (code 1) and the same five currency
 * amounts, under the same codes, as InventoryAllGetEvent, but no item bag. Read discards the event
 * code, dispatches on each announced parameter and skips unmatched codes.
 */
namespace Briletro
{
    public class InventoryDividedTransEvent : EventPacketBase
    {
        /// <summary>
        /// 最大アイテム配列数
        /// </summary>
        public int bagMax;

        /// <summary>
        /// 分割No
        /// </summary>
        public byte bagPacketNum;

        /// <summary>
        /// 持ってるガメル
        /// </summary>
        public int gold;

        /// <summary>
        /// 持ってる仮ガメル
        /// </summary>
        public int kariGold;

        /// <summary>
        /// ゴールドリソース - ゴールド
        /// </summary>
        public int gem;

        /// <summary>
        /// ゴールドリソース - ライク
        /// </summary>
        public int likePoint;

        /// <summary>
        /// カジノメダル
        /// </summary>
        public int casinoMedal;

        #region Constructor

        public InventoryDividedTransEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.InventoryDividedTrans;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();

            for (var i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 49:
                        // bagMax is read as a packed int and is 0 when code 49 is absent.
                        bagMax = reader.ReadPackInt32();
                        break;
                    case 1:
                        // The packet number is read with ReadByte rather than as a packed int, so
                        // it ranges from 0 to 255, and a missing code 1 leaves it at 0.
                        bagPacketNum = reader.ReadByte();
                        break;
                    case 41:
                        gold = reader.ReadPackInt32();
                        break;
                    case 242:
                        kariGold = reader.ReadPackInt32();
                        break;
                    case 234:
                        gem = reader.ReadPackInt32();
                        break;
                    case 2:
                        // Code 2 means likePoint here and in InventoryAllGetEvent, although other
                        // events use code 2 for unrelated fields.
                        likePoint = reader.ReadPackInt32();
                        break;
                    case 3:
                        casinoMedal = reader.ReadPackInt32();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
        #endregion
    }
}
