namespace Briletro
{
	/// <summary>
	/// スキルレベルアップの要求 for one character's skill. Without Confirm it asks for the
	/// materials (answered by TradeEvent); with Confirm it spends them (answered by
	/// InventoryUpdateEvent).
	/// </summary>
	public class SkillLevelUpReq : RequestPacketBase
	{
		public int CharacterId;
		public int UniqueSkillId;
		public bool Confirm;

		public override RequestCode GetRequestCode()
		{
			return Confirm ? RequestCode.SkillLevelUpInventory : RequestCode.SkillLevelUpTrade;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(2);
			writer.WriteParameterCode(0);
			writer.WritePackInt32(CharacterId);
			writer.WriteParameterCode(1);
			writer.WritePackInt32(UniqueSkillId);
		}
	}
}
