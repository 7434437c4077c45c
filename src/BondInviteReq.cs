namespace Briletro
{
	/// <summary>
	/// Invites another player (their network id) to this player's bond; answered by
	/// BondInviteResponseEvent.
	/// </summary>
	public class BondInviteReq : RequestPacketBase
	{
		public int targetId;

		public BondInviteReq(int targetId)
		{
			this.targetId = targetId;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.BondInvite;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(1);
			writer.WriteParameterCode(0);
			writer.WriteInt(targetId);
		}
	}
}
