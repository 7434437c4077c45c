namespace Briletro
{
	/// <summary>
	/// ガチャを引く要求 (answered by GachaExecEvent): with in-game currency or a ticket
	/// (GachaExec: the ticket's unique id, 0 without one) or bought with gems (BuyGacha: the
	/// sign-in's token); the gacha and which of its sets (single or continuous). GachaList asks for
	/// the gachas (answered by GachaListEvent) and names none.
	/// </summary>
	public class GachaReq : RequestPacketBase
	{
		private RequestCode _requestCode;
		public int GachaId;
		public int GachaSetId;
		public long TicketUniqueId;
		public string AuthToken;

		public GachaReq(RequestCode requestCode, int gachaId, int gachaSetId)
		{
			_requestCode = requestCode;
			GachaId = gachaId;
			GachaSetId = gachaSetId;
		}

		public override RequestCode GetRequestCode()
		{
			return _requestCode;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(4);
			writer.WriteParameterCode(0);
			writer.WritePackInt32(GachaId);
			writer.WriteParameterCode(1);
			writer.WritePackInt32(GachaSetId);
			writer.WriteParameterCode(2);
			writer.WritePackInt64(TicketUniqueId);
			writer.WriteParameterCode(3);
			writer.WriteString(AuthToken ?? string.Empty);
		}
	}
}
