namespace Briletro
{
    /// <summary>
    /// One socket on an item: the ID of the jewel in it, the slot type byte and whether the slot is
    /// open.
    /// </summary>
    public class ItemSlotBase : ParameterPacketBase
    {
        /// <summary>
        /// The jewel is referenced by its unique ID as a long.
        /// </summary>
        public long JewelUID;
        public byte SlotType;
        public bool OpenFlg;

        public ItemSlotBase() { }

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
                        this.JewelUID = reader.ReadLong();
                        break;
                    case 1:
                        this.SlotType = reader.ReadByte();
                        break;
                    case 2:
                        this.OpenFlg = reader.ReadBool();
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
            // Write declares 3 parameters but emits no code/value pairs.
            writer.WriteRequestCode(RequestCode.Parameter);
            writer.WriteParameterCount(3);
        }
    }
}
