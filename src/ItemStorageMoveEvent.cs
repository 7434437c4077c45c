/*
 * Parses the outcome of moving items between the bag and storage as a StorageMoveResult under code
 * 0. Read discards the event code, loops over the parameter count and skips other codes.
 */
namespace Briletro
{
    public class ItemStorageMoveEvent : EventPacketBase
    {
        public enum StorageMoveResult
        {
            /// <summary>
            /// Members start at 1, so the default 0 that result holds when code 0 is missing
            /// matches no named member.
            /// </summary>
            Success = 1,
            /// <summary>
            /// バッグがフルで移動に失敗した場合
            /// </summary>
            BagIsFull = 2,
            /// <summary>
            /// ストレージがフルで移動に失敗した場合
            /// </summary>
            StorageIsFull = 3,
        }

        public StorageMoveResult result;

        #region Constructor

        public ItemStorageMoveEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.ItemStorageMove;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var count = reader.ReadParameterCount();
            for (var i = 0; i < count; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 0:
                        // The value is a packed int cast to the nested enum without validation.
                        result = (StorageMoveResult)reader.ReadPackInt32();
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
