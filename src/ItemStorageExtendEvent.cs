/*
 * Parses the outcome of a storage extension: a WebApiResponse under code 0, the storage capacity
 * under code 2 and the gold held afterwards under code 46. Read discards the event code, loops
 * over the parameter count and skips other codes. Any missing code leaves its field at 0.
 */
namespace Briletro
{
    public class ItemStorageExtendEvent : EventPacketBase
    {
        public WebApiResponse Result;
        /// <summary>
        /// ストレージキャパシティ
        /// </summary>
        public int StorageMax;
        /// <summary>
        /// 拡張後の所持ゴールド
        /// </summary>
        public int AfterGem;

        #region Constructor

        public ItemStorageExtendEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.ItemStorageExtend;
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
                        // Result is read as a packed int and cast to WebApiResponse without
                        // checking that the value is defined.
                        Result = (WebApiResponse)reader.ReadPackInt32();
                        break;
                    case 2:
                        StorageMax = reader.ReadPackInt32();
                        break;
                    case 46:
                        AfterGem = reader.ReadPackInt32();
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
