namespace Briletro
{
	/// <summary>
	/// What one present-box entry gives: an item and its stack, gold, gems and kari gold, with the
	/// title and message to show (empty ones are filled from the item's master data).
	/// </summary>
	public class LoginBonusCatalogParameter : ParameterPacketBase
	{
		public int ItemMstId;
		public int ItemStack;
		public int Gold;
		public int Gem;
		public int KariGold;
		public string Title = string.Empty;
		public string Message = string.Empty;

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0: ItemMstId = reader.ReadPackInt32(); break;
					case 1: ItemStack = reader.ReadPackInt32(); break;
					case 2: Gold = reader.ReadPackInt32(); break;
					case 3: Gem = reader.ReadPackInt32(); break;
					case 4: KariGold = reader.ReadPackInt32(); break;
					case 5: Title = reader.ReadString(); break;
					case 6: Message = reader.ReadString(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(7);
			writer.WriteParameterCode(0); writer.WritePackInt32(ItemMstId);
			writer.WriteParameterCode(1); writer.WritePackInt32(ItemStack);
			writer.WriteParameterCode(2); writer.WritePackInt32(Gold);
			writer.WriteParameterCode(3); writer.WritePackInt32(Gem);
			writer.WriteParameterCode(4); writer.WritePackInt32(KariGold);
			writer.WriteParameterCode(5); writer.WriteString(Title ?? string.Empty);
			writer.WriteParameterCode(6); writer.WriteString(Message ?? string.Empty);
		}
	}
}
