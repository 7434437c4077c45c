/*
 * Decodes an inventory change as three single nested packets: gained under code 0, lost under 1
 * and changed under 2. Each is parsed by TradePacketParameter's Read and stays null if its code is
 * absent.
 */
namespace Briletro
{
    public class InventoryDiffPacketParameter : ParameterPacketBase
    {
        public TradePacketParameter ItemGet;
        public TradePacketParameter ItemLose;
        public TradePacketParameter ItemChange;

        public InventoryDiffPacketParameter() { }

        // Readメソッド: MessagePackでRead処理を独自に行う
        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                byte parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    // These codes are 0 to 2 and each value is one packet, not an array. The
                    // layout differs from InventoryDiffItemParameter's codes 72 to 74, so the two
                    // types cannot read each other's data.
                    case 0:
                        this.ItemGet = reader.ReadParameterPacket<TradePacketParameter>();
                        break;
                    case 1:
                        this.ItemLose = reader.ReadParameterPacket<TradePacketParameter>();
                        break;
                    case 2:
                        this.ItemChange = reader.ReadParameterPacket<TradePacketParameter>();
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
