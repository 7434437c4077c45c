namespace Briletro
{
	/// <summary>
	/// Login that also tells the client's network version (version 4 on), and, when the game server
	/// language is set, the language and a further text. The server answers with a LoginEvent.
	/// </summary>
	public class LoginReq2 : RequestPacketBase
	{
		public AuthReqParameter auth;
		public int clientNetworkVersion;
		public bool hasLanguage;
		public ShopLanguageEnum language;
		public string text;

		public LoginReq2(AuthReqParameter auth, int clientNetworkVersion)
		{
			this.auth = auth;
			this.clientNetworkVersion = clientNetworkVersion;
		}

		public LoginReq2(AuthReqParameter auth, int clientNetworkVersion, ShopLanguageEnum language, string text)
		{
			this.auth = auth;
			this.clientNetworkVersion = clientNetworkVersion;
			this.hasLanguage = true;
			this.language = language;
			this.text = text;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.Login;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(hasLanguage ? 4 : 2);
			writer.WriteParameterCode(0);
			writer.WriteParameterPacket(auth);
			writer.WriteParameterCode(1);
			writer.WritePackInt32(clientNetworkVersion);
			if (hasLanguage)
			{
				writer.WriteParameterCode(2);
				writer.WritePackInt32((int)language);
				writer.WriteParameterCode(3);
				writer.WriteString(text ?? string.Empty);
			}
		}
	}
}
