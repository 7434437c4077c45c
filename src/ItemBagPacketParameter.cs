/*
 * Decodes a bag: its capacity as an int under code 49 and its contents as an array of item records
 * under code 44. Other codes are skipped, and itemDatas stays null if code 44 never arrives.
 */
namespace Briletro
{
    public class ItemBagPacketParameter : ParameterPacketBase
    {
        public int bagMax;
        public ItemDataPacketParameter[] itemDatas;

        public ItemBagPacketParameter() { }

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
                    case 49:
                        this.bagMax = reader.ReadPackInt32();
                        break;
                    case 44:
                        // Code 44 here holds an array. Inside ItemDataPacketParameter the same
                        // number carries a long unique id, so code numbers only have meaning
                        // within one packet type.
                        this.itemDatas = reader.ReadParameterPacketArray<ItemDataPacketParameter>();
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
            writer.WriteParameterCount(2);
        }
    }
}
