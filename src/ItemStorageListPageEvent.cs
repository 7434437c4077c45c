/*
 * Parses storage items as an ItemDataPacketParameter array under code 0, plus a filtered item
 * count under code 1. Read discards the event code, loops over the parameter count and skips other
 * codes. ItemData stays null without code 0.
 */
namespace Briletro
{
    public class ItemStorageListPageEvent : EventPacketBase
    {
        /// <summary>
        /// ストレージアイテム情報の配列
        /// </summary>
        public ItemDataPacketParameter[] ItemData;
        /// <summary>
        /// フィルターされたストレージ内アイテムの数 総アイテム数の指定がない場合はストレージ全体のアイテム数を表示する
        /// </summary>
        public int FilterdStorageNum;

        #region Constructor

        public ItemStorageListPageEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.ItemStorageListPage;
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
                        ItemData = reader.ReadParameterPacketArray<ItemDataPacketParameter>();
                        break;
                    case 1:
                        // FilterdStorageNum is stored separately from ItemData, and Read does not
                        // compare it with the array length.
                        FilterdStorageNum = reader.ReadPackInt32();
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
