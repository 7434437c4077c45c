/*
 * Decodes an inventory change as three arrays of item records: gained items under code 72, lost
 * under 73 and changed under 74. Each element is parsed by ItemDataPacketParameter's Read, an
 * array stays null when its code is absent, and any other code is skipped.
 */
namespace Briletro
{
    public class InventoryDiffItemParameter : ParameterPacketBase
    {
        public ItemDataPacketParameter[] InventoryGet;
        public ItemDataPacketParameter[] InventoryLose;
        public ItemDataPacketParameter[] InventoryChange;

        public InventoryDiffItemParameter() { }

        // Readメソッド: MessagePackでRead処理を独自に行う
        public override void Read(NetworkReader reader)
        {
            // The leading event code is read and discarded, so the reader must be at the start of
            // this packet.
            reader.ReadEventCode();

            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                byte parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    case 72:
                        // If a code repeats, the later array replaces the earlier one instead of
                        // being added to it.
                        this.InventoryGet = reader.ReadParameterPacketArray<ItemDataPacketParameter>();
                        break;
                    case 73:
                        this.InventoryLose = reader.ReadParameterPacketArray<ItemDataPacketParameter>();
                        break;
                    case 74:
                        this.InventoryChange = reader.ReadParameterPacketArray<ItemDataPacketParameter>();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        public override void Write(NetworkWriter writer)
        {
            writer.WriteRequestCode(RequestCode.Parameter);
            // Write emits only the request code and the count header.
            writer.WriteParameterCount(3);
        }
    }
}
