/*
 * Pairs an item's unique id, as a long under code 0, with a stack count, as an int under code 1.
 * It can be filled field by field or with Set, and Read and Write use the same two codes.
 */
namespace Briletro
{
    public class ItemUniqueIdWithStackParameter : ParameterPacketBase
    {
        public long ItemUniqueId;
        public int Stack;

        public ItemUniqueIdWithStackParameter() { }

        /// <summary>
        /// Assigns both fields in one call and returns nothing; it does not validate either value.
        /// </summary>
        public void Set(long itemUId, int stack)
        {
            ItemUniqueId = itemUId;
            Stack = stack;
        }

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
                        this.ItemUniqueId = reader.ReadLong();
                        break;
                    case 1:
                        // Stack is read as a packed int and written with WriteInt, the same
                        // pairing the other int fields in this namespace use.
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
            writer.WriteParameterCount(2);

            writer.WriteParameterCode(0);
            writer.WriteLong(ItemUniqueId);
            writer.WriteParameterCode(1);
            // The order of the pairs does not matter to Read, but here they go out as code 0 then
            // code 1.
            writer.WriteInt(Stack);
        }
    }
}
