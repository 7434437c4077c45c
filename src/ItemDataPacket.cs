/*
 * Serializes one item's state as numbered parameters in both directions. Read accepts the pairs in
 * any order and skips unknown codes, while Write emits all ten fields in a fixed order under a
 * Parameter header. The item customisations and the obtained and used times are nested parameter
 * packets, handled through the reader's and writer's packet helpers. Here code 44 is the unique
 * id, while ItemBagPacket and TradeDataPacket use 44 for their item arrays, because each Read's
 * switch defines its own codes.
 */
namespace Briletro
{
	public class ItemDataPacket : ParameterPacketBase
	{
		public long itemUniqueId;
		public int itemId;
		public int buildup;
		public int Exp;
		public int LimitBreak;
		public int itemStack;
		public float[] accessoryValues;
		public ItemCustomBase[] Custom;
		public DateTimePacket obtainedTime;
		public DateTimePacket usedTime;

		public ItemDataPacket() { }

		public override void Read(NetworkReader reader)
		{
			//---------- Read EventCode ----------
			reader.ReadEventCode();

			//---------- Read Paramerters ----------
			int paramCount = reader.ReadParameterCount();
			for (int iParam = 0; iParam < paramCount; ++iParam)
			{
				int code = reader.ReadParameterCode();
				switch (code)
				{
					case 44: this.itemUniqueId = reader.ReadLong(); break;
					case 45: this.itemId = reader.ReadPackInt32(); break;
					case 46: this.buildup = reader.ReadPackInt32(); break;
					case 47: this.itemStack = reader.ReadPackInt32(); break;
					case 48: this.accessoryValues = reader.ReadFloatArray(); break;
					case 231: this.obtainedTime = reader.ReadParameterPacket<DateTimePacket>(); break;
					case 232: this.usedTime = reader.ReadParameterPacket<DateTimePacket>(); break;
                    case 2: this.Custom = reader.ReadParameterPacketArray<ItemCustomBase>(); break;
                    case 100: this.Exp = reader.ReadPackInt32(); break;
                    case 101: this.LimitBreak = reader.ReadPackInt32(); break;

                    default: reader.SkipParameter(); break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			//---------- Write Parameters ----------
			writer.WriteRequestCode(RequestCode.Parameter);
			// Read loops exactly this many times over code/value pairs, so this count must match
			// the ten pairs written below.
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
			// A null accessory array is written with a length of 0 instead of being dereferenced.
			writer.WriteFloatArray(this.accessoryValues, 0, this.accessoryValues != null ? this.accessoryValues.Length : 0);

            writer.WriteParameterCode(2);
            writer.WriteParameterPacketArray<ItemCustomBase>(this.Custom, 0, this.Custom.Length);

            writer.WriteParameterCode(231);
			writer.WriteParameterPacket(this.obtainedTime);

			writer.WriteParameterCode(232);
			writer.WriteParameterPacket(this.usedTime);

			writer.WriteParameterCode(100);
			writer.WriteInt(this.Exp);

			writer.WriteParameterCode(101);
			writer.WriteInt(this.LimitBreak);
		}
	}
}
