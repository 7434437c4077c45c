namespace Briletro
{
	/// <summary>
	/// What a trade gives, takes or changes: items, currencies, experience, quotas and learned
	/// recipes and skills. Read with the codes of TradeDataPacket; casino medals and the item
	/// storage quota have codes 14 and 15. A field that is not sent stays 0 or null (items: none).
	/// </summary>
	public class TradePacketParameter : ParameterPacketBase
	{
		public ItemDataPacketParameter[] itemDatas = new ItemDataPacketParameter[0];
		public int gold;
		public int kariGold;
		public int gem;
		public int casinoMedal;
		public int bazarQuota;
		public int baseExp;
		public int[] recipeIds;
		public int[] skillIds;
		public int composeQuota;
		public int bagQuota;
		public int bondQuota;
		public int likePoint;
		public int itemStorageQuota;

		public TradePacketParameter() { }

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 44: this.itemDatas = reader.ReadParameterPacketArray<ItemDataPacketParameter>(); break;
					case 41: this.gold = reader.ReadPackInt32(); break;
					case 242: this.kariGold = reader.ReadPackInt32(); break;
					case 234: this.gem = reader.ReadPackInt32(); break;
					case 14: this.casinoMedal = reader.ReadPackInt32(); break;
					case 6: this.bazarQuota = reader.ReadPackInt32(); break;
					case 7: this.baseExp = reader.ReadPackInt32(); break;
					case 8: this.recipeIds = reader.ReadIntArray(); break;
					case 9: this.skillIds = reader.ReadIntArray(); break;
					case 10: this.composeQuota = reader.ReadPackInt32(); break;
					case 11: this.bagQuota = reader.ReadPackInt32(); break;
					case 12: this.likePoint = reader.ReadPackInt32(); break;
					case 13: this.bondQuota = reader.ReadPackInt32(); break;
					case 15: this.itemStorageQuota = reader.ReadPackInt32(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}

		/// <summary>
		/// Sends the items and the currencies (what a player offers in a dealing).
		/// </summary>
		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(5);
			writer.WriteParameterCode(44);
			writer.WriteParameterPacketArray<ItemDataPacketParameter>(this.itemDatas, 0, this.itemDatas.Length);
			writer.WriteParameterCode(41);
			writer.WriteInt(this.gold);
			writer.WriteParameterCode(242);
			writer.WriteInt(this.kariGold);
			writer.WriteParameterCode(234);
			writer.WriteInt(this.gem);
			writer.WriteParameterCode(14);
			writer.WriteInt(this.casinoMedal);
		}
	}
}
