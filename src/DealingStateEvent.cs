namespace Briletro
{
	/// <summary>
	/// The state of the trade this player is in: its id, the partner, the new step, why it was
	/// cancelled, and the items the partner offers.
	/// </summary>
	public class DealingStateEvent : EventPacketBase
	{
		public int DealingId;
		public int PartnerId;
		public DealingState dealingState;
		public DealingCancelResponse CancelResponse;
		public TradePacketParameter itemListFromPartner;

		public DealingStateEvent() : base()
		{
		}

		public override EventCode GetEventCode()
		{
			return EventCode.DealingState;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			var parameterCount = reader.ReadParameterCount();
			for (var i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0: DealingId = reader.ReadPackInt32(); break;
					case 1: PartnerId = reader.ReadPackInt32(); break;
					case 2: dealingState = (DealingState)reader.ReadByte(); break;
					case 3: CancelResponse = (DealingCancelResponse)reader.ReadPackInt32(); break;
					case 4: itemListFromPartner = reader.ReadParameterPacket<TradePacketParameter>(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}
	}
}
