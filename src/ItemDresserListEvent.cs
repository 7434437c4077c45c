/*
 * Holds an item data array and has no Read method or event code.
 */
namespace Briletro
{
    public class ItemDresserListEvent
    {
        public ItemDataPacketParameter[] itemDatas;

        #region Constructor

        public ItemDresserListEvent()
        {
        }

        #endregion
    }
}
