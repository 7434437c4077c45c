namespace Briletro
{
	/// <summary>
	/// Deletes the signed-in account's character; the server answers with a DeleteCharacterEvent.
	/// </summary>
	public class DeleteCharacterReq : RequestPacketBase
	{
		public AuthReqParameter auth;

		public DeleteCharacterReq(AuthReqParameter auth)
		{
			this.auth = auth;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.DeleteCharacter;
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
