/*
 * Describes one owned item instance: unique id, master item id, stack, accessory values,
 * customisations, slots, experience, limit break, lock flag and two timestamps. Read maps twelve
 * codes to these fields and skips others. Write emits ten of them, each as one code/value pair
 * after the count header.
 */
namespace Briletro
{
    public class ItemDataPacketParameter : ParameterPacketBase
    {
        /// <summary>
        /// A 64-bit id under code 44, read and written as a long rather than a packed int.
        /// </summary>
        public long itemUniqueId;

        public int itemId;

        public int buildup;

        public int Exp;
        public int LimitBreak;
        public bool Locked;
        public int itemStack;
        /// <summary>
        /// Under code 48. A null value is written as an empty array.
        /// </summary>
        public float[] accessoryValues;
        /// <summary>
        /// Each element is decoded by ItemCustomBase's Read, so an element's standard-position
        /// packet is present only if that element carried code 7.
        /// </summary>
        public ItemCustomBase[] Custom;
        public ItemSlotBase[] Slot;

        /// <summary>
        /// Both timestamps are nested DateTimePacket values under codes 231 and 232, and each stays
        /// null if its code is absent.
        /// </summary>
        public DateTimePacket obtainedTime;
        public DateTimePacket usedTime;

        public ItemDataPacketParameter() { }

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
                    case 44:
                        this.itemUniqueId = reader.ReadLong();
                        break;
                    case 45:
                        this.itemId = reader.ReadPackInt32();
                        break;
                    case 46:
                        this.buildup = reader.ReadPackInt32();
                        break;
                    case 47:
                        this.itemStack = reader.ReadPackInt32();
                        break;
                    case 48:
                        this.accessoryValues = reader.ReadFloatArray();
                        break;
                    case 231:
                        this.obtainedTime = reader.ReadParameterPacket<DateTimePacket>();
                        break;
                    case 232:
                        this.usedTime = reader.ReadParameterPacket<DateTimePacket>();
                        break;
                    case 2:
                        // Code 2 decodes an array of ItemCustomBase packets, each with its own
                        // nested count and codes.
                        this.Custom = reader.ReadParameterPacketArray<ItemCustomBase>();
                        break;
                    case 3:
                        this.Slot = reader.ReadParameterPacketArray<ItemSlotBase>();
                        break;
                    case 100:
                        this.Exp = reader.ReadPackInt32();
                        break;
                    case 101:
                        this.LimitBreak = reader.ReadPackInt32();
                        break;
                    case 102:
                        // Code 102 is read as a bool; Write does not emit it.
                        this.Locked = reader.ReadBool();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        // Writeメソッド
        public override void Write(NetworkWriter writer)
        {
            writer.WriteRequestCode(RequestCode.Parameter);
            // The ten pairs are codes 44, 45, 46, 47, 48, 2, 231, 232, 100 and 101. Slot (3) and
            // Locked (102) are decoded by Read but are not among them, so a copy that is written
            // and then read back keeps those two fields at their defaults.
            writer.WriteParameterCount(10);

            writer.WriteParameterCode(44);
            writer.WriteLong(this.itemUniqueId);
            writer.WriteParameterCode(45);
            writer.WriteInt(this.itemId);
            writer.WriteParameterCode(46);
            writer.WriteInt(this.buildup);
            writer.WriteParameterCode(47);
            writer.WriteInt(this.itemStack);
            writer.WriteParameterCode(48);
            // All elements of accessoryValues are passed; a null array is sent with a count of 0.
            writer.WriteFloatArray(this.accessoryValues, 0, this.accessoryValues == null ? 0 : this.accessoryValues.Length);
            writer.WriteParameterCode(2);
            // Unlike accessoryValues above, Custom has no null guard, so its Length must be
            // readable here.
            writer.WriteParameterPacketArray(this.Custom, 0, this.Custom.Length);
            writer.WriteParameterCode(231);
            // Both timestamps are written through DateTimePacket's own Write.
            writer.WriteParameterPacket(this.obtainedTime);
            writer.WriteParameterCode(232);
            writer.WriteParameterPacket(this.usedTime);
            writer.WriteParameterCode(100);
            writer.WriteInt(Exp);
            writer.WriteParameterCode(101);
            writer.WriteInt(this.LimitBreak);
        }
    }
}
