namespace Briletro
{
	/// <summary>
	/// スキルデッキの保存と選択: the character, the deck index left and the one chosen, and the
	/// deck's contents as a SkillDeckPacket.
	/// </summary>
	public class DeckChoiceReq : RequestPacketBase
	{
		public int CharacterId;
		public int BeforeDeckIndex;
		public int AfterDeckIndex;
		public SkillDeckPacket Deck;

		public override RequestCode GetRequestCode()
		{
			return RequestCode.DeckChoice;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(4);
			writer.WriteParameterCode(0);
			writer.WritePackInt32(CharacterId);
			writer.WriteParameterCode(1);
			writer.WritePackInt32(BeforeDeckIndex);
			writer.WriteParameterCode(2);
			writer.WritePackInt32(AfterDeckIndex);
			writer.WriteParameterCode(3);
			writer.WriteParameterPacket(Deck);
		}
	}
}
