namespace Briletro
{
	/// <summary>
	/// Moves a trade on to a step (or cancels it), with the codes of DealingStateEvent.
	/// </summary>
	public class DealingProgressReq : RequestPacketBase
	{
		public int dealingId;
		public DealingState state;

		public DealingProgressReq(int dealingId, DealingState state)
		{
			this.dealingId = dealingId;
			this.state = state;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.DealingProgress;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(2);
			writer.WriteParameterCode(0);
			writer.WriteInt(dealingId);
			writer.WriteParameterCode(2);
			writer.WriteByte((byte)state);
		}
	}
}
