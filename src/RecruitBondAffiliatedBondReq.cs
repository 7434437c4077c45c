namespace Briletro
{
	/// <summary>
	/// Asks which bond this player belongs to, for the bond recruitment menu; answered by
	/// RecruitBondAffiliatedBondEvent.
	/// </summary>
	public class RecruitBondAffiliatedBondReq : RequestPacketBase
	{
		public override RequestCode GetRequestCode()
		{
			return RequestCode.RecruitBondAffiliatedBond;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(0);
		}
	}
}
