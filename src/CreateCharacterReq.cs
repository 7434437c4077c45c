namespace Briletro
{
	/// <summary>
	/// Creates the signed-in account's character with a name and a look; the server answers with a
	/// CreateCharacterEvent.
	/// </summary>
	public class CreateCharacterReq : RequestPacketBase
	{
		public string userName;
		public HumanAvatarPacket humanAvatar;
		public AuthReqParameter auth;

		public CreateCharacterReq(string userName, HumanAvatarPacket humanAvatar, AuthReqParameter auth)
		{
			this.userName = userName;
			this.humanAvatar = humanAvatar;
			this.auth = auth;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.CreateCharacter;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(3);
			writer.WriteParameterCode(0);
			writer.WriteParameterPacket(auth);
			writer.WriteParameterCode(ParameterCode.CharacterName);
			writer.WriteString(userName);
			writer.WriteParameterCode(ParameterCode.HumanAvatarPacket);
			writer.WriteParameterPacket(humanAvatar);
		}
	}
}
