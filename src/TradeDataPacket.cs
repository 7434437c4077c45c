/*
 * Carries a trade's items, currencies and quota counters as numbered parameters. Read takes
 * whatever codes arrive, in any order, and skips unknown ones. Write always sends five fields and
 * adds seven more when GlobalData.gameConfigData.IsNetworkVersionLater(2) is true. The count and
 * the extra fields each check that same condition, so the count stays in step with the pairs
 * written.
 */
namespace Briletro
{
	public class TradeDataPacket : ParameterPacketBase
	{
		public ItemDataPacket[] itemDatas;
		public int gold;
		public int kariGold;
        public int gem;
		public int bazarQuota;
		public int baseExp;
		public int[] recipeIds;
		public int[] skillIds;
		public int composeQuota;
		public int bagQuota;
		public int bondQuota;
        public int likePoint;

        public TradeDataPacket() { }

		public override void Read(NetworkReader reader)
		{
			//---------- Read EventCode ----------
			reader.ReadEventCode();

			//---------- Read Parameters ----------
			int paramCount = reader.ReadParameterCount();
			for (int iParam = 0; iParam < paramCount; ++iParam)
			{
				int code = reader.ReadParameterCode();
				switch (code)
				{
					case 44: this.itemDatas = reader.ReadParameterPacketArray<ItemDataPacket>(); break;
					case 41: this.gold = reader.ReadPackInt32(); break;
                    case 242: this.kariGold = reader.ReadPackInt32(); break;
                    case 234: this.gem = reader.ReadPackInt32(); break;
					case 6: this.bazarQuota = reader.ReadPackInt32(); break;
					case 7: this.baseExp = reader.ReadPackInt32(); break;
					case 8: this.recipeIds = reader.ReadIntArray(); break;
					case 9: this.skillIds = reader.ReadIntArray(); break;
					case 10: this.composeQuota = reader.ReadPackInt32(); break;
					case 11: this.bagQuota = reader.ReadPackInt32(); break;
					// Code 12 is likePoint and 13 is bondQuota, the reverse of their field
					// declaration order, and Write uses the same pairing.
					case 12: this.likePoint = reader.ReadPackInt32(); break;
					case 13: this.bondQuota = reader.ReadPackInt32(); break;

					default: reader.SkipParameter(); break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			//---------- Write Parameters ----------
			int paramCount = 5;

			// Example: when the check is true the header says 5 + 7 = 12 pairs, and when it is
			// false it says 5, for codes 44, 41, 242, 234 and 7.
			if (GlobalData.gameConfigData.IsNetworkVersionLater(2))
			{
				paramCount += 7;
			}
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(paramCount);

			writer.WriteParameterCode(44);
			writer.WriteParameterPacketArray<ItemDataPacket>(this.itemDatas, 0, itemDatas.Length);

			writer.WriteParameterCode(41);
			writer.WriteInt(this.gold);

            writer.WriteParameterCode(242);
            writer.WriteInt(this.kariGold);

            writer.WriteParameterCode(234);
			writer.WriteInt(this.gem);

			writer.WriteParameterCode(7);
			writer.WriteInt(this.baseExp);
			// The check is repeated here and must give the same answer as above, or the written
			// count and the pairs would disagree.
			if (GlobalData.gameConfigData.IsNetworkVersionLater(2))
			{
				writer.WriteParameterCode(6);
				writer.WriteInt(this.bazarQuota);

				// A null id array is replaced in place by an empty one, so writing changes the
				// packet's own fields as a side effect.
				if (this.recipeIds == null)	{ this.recipeIds = new int[0]; }
				writer.WriteParameterCode(8);
				writer.WriteIntArray(this.recipeIds, 0, this.recipeIds.Length);

				if (this.skillIds == null) { this.skillIds = new int[0]; }
				writer.WriteParameterCode(9);
				writer.WriteIntArray(this.skillIds, 0, this.skillIds.Length);

				writer.WriteParameterCode(10);
				writer.WriteInt(this.composeQuota);

				writer.WriteParameterCode(11);
				writer.WriteInt(this.bagQuota);

				writer.WriteParameterCode(12);
				writer.WriteInt(this.likePoint);

				writer.WriteParameterCode(13);
				writer.WriteInt(this.bondQuota);
			}
		}
	}
}
