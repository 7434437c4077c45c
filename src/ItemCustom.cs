/*
 * Pairs an item's unique id, as a long under code 44, with its customisation data, as a nested
 * ItemCustomBase under code 2. Read and Write use the same codes and value types, so one instance
 * round-trips through the other.
 */
namespace Briletro
{
    public class ItemCustom : ParameterPacketBase
    {
        public long ItemUniqueId;
        public ItemCustomBase BaseData;

        /// <summary>
        /// The only constructor takes both values. BaseData is stored as a reference to the
        /// caller's object, so later changes to that object show up here.
        /// </summary>
        public ItemCustom(long ItemUniqueId, ItemCustomBase BaseData)
        {
            this.ItemUniqueId = ItemUniqueId;
            this.BaseData = BaseData;
        }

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
                        // The id is read with ReadLong to match the WriteLong below; reading it as
                        // a packed int would leave the stream out of step for the following code.
                        this.ItemUniqueId = reader.ReadLong();
                        break;
                    case 2:
                        this.BaseData = reader.ReadParameterPacket<ItemCustomBase>();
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
            writer.WriteParameterCount(2);
            writer.WriteParameterCode(44);
            writer.WriteLong(this.ItemUniqueId);
            writer.WriteParameterCode(2);
            // BaseData goes out as a nested packet through ItemCustomBase's own Write.
            writer.WriteParameterPacket(this.BaseData);
        }
    }
}
