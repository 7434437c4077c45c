namespace Briletro
{
	/// <summary>
	/// アイテムのカスタマイズ保存 (dyeing colours, accessory position): the item as a whole.
	/// </summary>
	public class CustomizeReq : RequestPacketBase
	{
		public ItemDataPacketParameter item;

		public CustomizeReq(ItemDataPacketParameter item)
		{
			this.item = item;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.Customize;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(1);
			writer.WriteParameterCode(0);
			writer.WriteParameterPacket(item);
		}
	}
}
