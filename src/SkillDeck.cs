
namespace Briletro
{
	public class SkillDeck
	{
		/// <summary>
		/// スキルデック名
		/// </summary>
		public string deckName;

		/// <summary>
		/// オートスキルのユニークスキルid
		/// </summary>
		public int autoSkillId;

		/// <summary>
		/// 装備スキルのユニークid
		/// </summary>
		public int[] skillIds;

		public SkillDeck()
		{
		}

		/// <summary>
		/// パケットデータから変換
		/// </summary>
		/// <param name="packet">パケットデータ</param>
		public void FromPacket(
			SkillDeckPacket packet
		)
		{
			deckName     = packet.name;
			autoSkillId  = packet.autoSkillId;
			// The packet's array is stored as is, not copied, so the deck and the packet share it.
			skillIds     = packet.skillIds;
		}
	}
}
