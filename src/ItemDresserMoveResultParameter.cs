/*
 * Decodes the outcome of moving an item: a result byte, cast to ItemDresserMoveResult, under code
 * 0, and the item's unique id as a long under code 1. Write is empty, so serialising this type
 * emits nothing at all, not even a header.
 */
namespace Briletro
{
    public class ItemDresserMoveResultParameter : ParameterPacketBase
    {
        public ItemDresserMoveResult moveResult;
        public long itemUniqueId;

        public ItemDresserMoveResultParameter() { }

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
                        // The byte is cast with no range check, so a value outside the enum's
                        // named members is kept as it is.
                        this.moveResult = (ItemDresserMoveResult)reader.ReadByte();
                        break;
                    case 1:
                        this.itemUniqueId = reader.ReadLong();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        // Writeメソッド: MessagePackでWrite処理を独自に行う
        public override void Write(NetworkWriter writer) { }
    }
}
