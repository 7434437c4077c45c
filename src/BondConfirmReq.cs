namespace Briletro
{
	/// <summary>
	/// This player's reply to a bond invite: join (true) or decline; answered by BondConfirmEvent.
	/// </summary>
	public class BondConfirmReq : RequestPacketBase
	{
		public int bondId;
		public bool accept;

		public BondConfirmReq(int bondId, bool accept)
		{
			this.bondId = bondId;
			this.accept = accept;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.BondConfirm;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(2);
			writer.WriteParameterCode(0);
			writer.WriteInt(bondId);
			writer.WriteParameterCode(1);
			writer.WriteBool(accept);
		}
	}
}
