/*
 * Pairs an item's unique id, as a long under code 0, with a property byte under code 1. Read and
 * Write use these two codes symmetrically. The nested enums give names to a property value and to
 * the two parameter codes.
 */
namespace Briletro
{
    public class ItemUniqueIdWithPropertyParameter : ParameterPacketBase
    {
        #region item property
        /// <summary>
        /// Backed by byte, the same type as the Property field, so a value converts between the two
        /// with a cast.
        /// </summary>
        public enum ItemProperty : byte
        {
            Locked = 1,	// ロック
        }
        #endregion

        #region parameter code
        /// <summary>
        /// These values equal the literal codes 0 and 1 that Read and Write use, so changing one
        /// means changing the other to keep them in step.
        /// </summary>
        private enum ParameterCode : byte
        {
            ItemUniqueId = 0,
            Property = 1,
        }
        #endregion

        public long ItemUniqueId;
        /// <summary>
        /// Stored as a raw byte, so Read keeps any value from 0 to 255 without checking it.
        /// </summary>
        public byte Property;

        public ItemUniqueIdWithPropertyParameter() { }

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
                        this.Property = reader.ReadByte();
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
            writer.WriteLong(this.ItemUniqueId);
            writer.WriteParameterCode(1);
            // Written as a single byte to match the ReadByte under code 1.
            writer.WriteByte(this.Property);
        }
    }
}
