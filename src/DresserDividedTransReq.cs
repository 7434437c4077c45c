namespace Briletro
{
	/// <summary>
	/// ドレッサーの一覧: asks for the items the character's dresser holds for one equipment part.
	/// </summary>
	public class DresserDividedTransReq : RequestPacketBase
	{
		public int characterId;
		public int partsIndex;

		public DresserDividedTransReq(int characterId, int partsIndex)
		{
			this.characterId = characterId;
			this.partsIndex = partsIndex;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.DresserDividedTrans;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(2);
			writer.WriteParameterCode(30);
			writer.WriteInt(characterId);
			writer.WriteParameterCode(1);
			writer.WriteInt(partsIndex);
		}
	}
}
