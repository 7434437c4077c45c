namespace Briletro
{
	/// <summary>
	/// Asks whether the signed-in account has a character; the server answers with a
	/// CharacterListEvent.
	/// </summary>
	public class CharacterListReq : RequestPacketBase
	{
		public AuthReqParameter auth;

		public CharacterListReq(AuthReqParameter auth)
		{
			this.auth = auth;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.CharacterList;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(1);
			writer.WriteParameterCode(0);
			writer.WriteParameterPacket(auth);
		}
	}
}
