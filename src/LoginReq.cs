namespace Briletro
{
	/// <summary>
	/// Login to the game server with the sign-in data only (network versions before 4). The server
	/// answers with a LoginEvent.
	/// </summary>
	public class LoginReq : RequestPacketBase
	{
		public AuthReqParameter auth;

		public LoginReq(AuthReqParameter auth)
		{
			this.auth = auth;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.Login;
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
