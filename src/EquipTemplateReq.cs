/*
 * Writes the template-list request: the request code, then one parameter, code 30 (the code
 * EquipTemplateEvent reads the id from), holding the character id.
 */
namespace Briletro
{
	/// <summary>
	/// 装備テンプレート一覧の要求: answered by EquipTemplateEvent.
	/// </summary>
	public class EquipTemplateReq : RequestPacketBase
	{
		public int characterId;

		public EquipTemplateReq(int characterId)
		{
			this.characterId = characterId;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.EquipTemplateList;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			// This count must match the parameters written after it.
			writer.WriteParameterCount(1);
			writer.WriteParameterCode(30);
			writer.WriteInt(characterId);
		}
	}
}
