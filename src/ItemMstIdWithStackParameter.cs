/*
 * Pairs a master item id with a stack size, both as ints under codes 0 and 1. Read and Write use
 * the same codes, so a value written here reads back into the same fields.
 */
namespace Briletro
{
    public class ItemMstIdWithStackParameter : ParameterPacketBase
    {
        public int ItemMstId;
        public int Stack;

        public ItemMstIdWithStackParameter() { }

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
                    case 0:
                        // The id is a packed int here, not a long, which sets it apart from the
                        // unique-id types that use ReadLong.
                        this.ItemMstId = reader.ReadPackInt32();
                        break;
                    case 1:
                        this.Stack = reader.ReadPackInt32();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        // Writeメソッド: MessagePackでWrite処理を独自に行う
        public override void Write(NetworkWriter writer)
        {
            writer.WriteRequestCode(RequestCode.Parameter);
            // Two pairs are declared and two are written, codes 0 and 1 in that order.
            writer.WriteParameterCount(2);

            writer.WriteParameterCode(0);
            writer.WriteInt(ItemMstId);
            writer.WriteParameterCode(1);
            writer.WriteInt(Stack);
        }
    }
}
