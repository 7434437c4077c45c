/*
 * Describes one socket on an item: the id of the jewel placed in it as a long under code 0, a slot
 * type byte under code 1 and an open flag under code 2. Read and Write agree on all three codes
 * and their value types.
 */
namespace Briletro
{
    public class ItemSlotBase : ParameterPacketBase
    {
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
                        // JewelUID is a long, so it uses ReadLong to match the WriteLong below.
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
            // Write declares 3 parameters and emits their code/value pairs.
            writer.WriteRequestCode(RequestCode.Parameter);
            writer.WriteParameterCount(3);
            writer.WriteParameterCode(0);
            writer.WriteLong(this.JewelUID);
            writer.WriteParameterCode(1);
            // Each value is written with the writer method that matches its reader call: WriteLong
            // with ReadLong, WriteByte with ReadByte, and WriteBool with ReadBool.
            writer.WriteByte(this.SlotType);
            writer.WriteParameterCode(2);
            writer.WriteBool(this.OpenFlg);
        }
    }
}
