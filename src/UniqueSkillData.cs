
namespace Briletro
{
	/// <summary>
	/// プレイヤーが持つスキルのユニーク情報
	/// </summary>
	public class UniqueSkillData
	{
		/// <summary>
		/// スキルのユニークID
		/// </summary>
		public int uniqueId;

		/// <summary>
		/// スキルID
		/// </summary>
		public int skillId;

		/// <summary>
		/// スキルのレベル
		/// </summary>
		public int level;

		/// <summary>
		/// スキルのマスターデータ
		/// </summary>
		public SkillData skillData;

		public UniqueSkillData()
		{
		}

		/// <summary>
		/// スキルのマスターデータを取得
		/// </summary>
		public SkillData GetSkillData(MasterDatas masterDatas)
		{
			if (skillData == null)
			{
				skillData = masterDatas.masterSkillData.GetById(skillId);
			}
			return skillData;
		}

		/// <summary>
		/// パケット情報から変換
		/// </summary>
		/// <param name="packet">パケット情報</param>
		public void FromPacket(HaveSkillPacket packet)
		{
			// The packet has one id, used both as the unique id and the master skill id.
			this.uniqueId = packet.skillId;
			this.skillId = packet.skillId;
			this.level = packet.skillLevel;
		}
	}
}
