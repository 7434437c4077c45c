namespace Briletro
{
	/// <summary>
	/// Sign-in data that every account request (login, character list, create, delete) carries: the
	/// method, the token of the sign-in service, the platform and the account's origin.
	/// </summary>
	public class AuthReqParameter : ParameterPacketBase
	{
		public AuthMethod authMethod;
		public string authToken;
		public PlatformType platform;
		public GarnorexAuthOrigin origin;

		public AuthReqParameter() { }

		public AuthReqParameter(AuthMethod authMethod, string authToken, PlatformType platform, GarnorexAuthOrigin origin)
		{
			this.authMethod = authMethod;
			this.authToken = authToken;
			this.platform = platform;
			this.origin = origin;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0: this.authMethod = (AuthMethod)reader.ReadByte(); break;
					case 1: this.authToken = reader.ReadString(); break;
					case 2: this.platform = (PlatformType)reader.ReadByte(); break;
					case 3: this.origin = (GarnorexAuthOrigin)reader.ReadByte(); break;
					default: reader.SkipParameter(); break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(4);
			writer.WriteParameterCode(0);
			writer.WriteByte((byte)this.authMethod);
			writer.WriteParameterCode(1);
			// A missing token goes out as an empty string.
			writer.WriteString(this.authToken ?? string.Empty);
			writer.WriteParameterCode(2);
			writer.WriteByte((byte)this.platform);
			writer.WriteParameterCode(3);
			writer.WriteByte((byte)this.origin);
		}
	}
}
