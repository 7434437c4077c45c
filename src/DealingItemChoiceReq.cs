namespace Briletro
{
	/// <summary>
	/// The items and money this player offers in a trade, with the codes of DealingStateEvent.
	/// </summary>
	public class DealingItemChoiceReq : RequestPacketBase
	{
		public int dealingId;
		public TradePacketParameter items;

		public DealingItemChoiceReq(int dealingId, TradePacketParameter items)
		{
			this.dealingId = dealingId;
			this.items = items;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.DealingItemChoice;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(2);
			writer.WriteParameterCode(0);
			writer.WriteInt(dealingId);
			writer.WriteParameterCode(4);
			writer.WriteParameterPacket(items);
		}
	}
}
