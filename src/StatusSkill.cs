
/*
 * Keeps the player's learned skills in an array where only the first haveSkillNum slots are live,
 * alongside the skill decks and the current deck index. FromPacket loads the array with spare
 * room, LearnSkillId appends and grows it when full, and ContainsLearnSkill, GetSkill and
 * SkillLevelUp scan only the live prefix, matching on uniqueId.
 */
namespace Briletro
{
	/// <summary>
	/// プレイヤーが持つスキルデータ
	/// </summary>
	public class StatusSkill
	{
		/// <summary>
		/// 習得済みのスキル情報
		/// </summary>
		public UniqueSkillData[] haveSkills;

		/// <summary>
		/// 所持数
		/// </summary>
		public int haveSkillNum;

		/// <summary>
		/// スキルデッキ一覧
		/// </summary>
		public SkillDeck[] skillDecks;

		/// <summary>
		/// 現在のスキルデッキのインデックス
		/// </summary>
		public int currentSkillDeckIndex;

		/// <summary>
		/// セット可能数
		/// </summary>
		public int maxSkillSetNum;

		/// <summary>
		/// 最大デッキ数
		/// </summary>
		public int maxDeckNum;

		public StatusSkill()
		{
		}


		/// <summary>
		/// スキルをすべて削除
		/// </summary>
		public void RemoveAllHaveSkills()
		{
			// Clears every slot, not just the counted ones, but keeps the array's capacity so
			// later learning reuses it.
			for (int num = 0; num < this.haveSkills.Length; num++)
			{
				this.haveSkills[num] = null;
			}
			this.haveSkillNum = 0;
		}


		/// <summary>
		/// スキルを習得する
		/// </summary>
		public LearnSkillResult LearnSkillId(int learnSkillId, int learnSkillLevel)
		{
			// A skill that is already held is left as it is, and its level is not changed here.
			if (this.ContainsLearnSkill(learnSkillId))
			{
				return LearnSkillResult.CompletedSkill;
			}
			if (this.haveSkillNum >= this.haveSkills.Length)
			{
				// Doubles capacity when full: after FromPacket with 1000 skills the array has
				// length 1000, so learning one more grows it to 2000.
				this.Resize(this.haveSkillNum * 2);
			}
			UniqueSkillData uniqueSkillData = new UniqueSkillData();
			// A learned skill uses its skill id as its unique id too, and that is the value the
			// lookups below compare against.
			uniqueSkillData.uniqueId = learnSkillId;
			uniqueSkillData.skillId = learnSkillId;
			uniqueSkillData.level = learnSkillLevel;
			this.haveSkills[this.haveSkillNum++] = uniqueSkillData;
			return LearnSkillResult.Success;
		}


		/// <summary>
		/// スキルを習得する
		/// </summary>
		public LearnSkillResult LearnSkillId(int learnSkillId)
		{
			return this.LearnSkillId(learnSkillId, 1);
		}


		/// <summary>
		/// 習得スキルのレベルアップ
		/// </summary>
		public bool SkillLevelUp(int skillId, int addSkillLevel)
		{
			for (int num = 0; num < this.haveSkillNum; num++)
			{
				UniqueSkillData uniqueSkillData = this.haveSkills[num];
				if (uniqueSkillData.uniqueId == skillId)
				{
					// Changes the stored object in place, so there is no need to write it back
					// into the array.
					uniqueSkillData.level += addSkillLevel;
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// スキルを習得済みか
		/// </summary>
		public bool ContainsLearnSkill(int skillId)
		{
			for (int num = 0; num < this.haveSkillNum; num++)
			{
				UniqueSkillData uniqueSkillData = this.haveSkills[num];
				if (uniqueSkillData.uniqueId == skillId)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// スキルIDを指定して習得しているスキルを取得
		/// </summary>
		public UniqueSkillData GetSkill(int skillId)
		{
			for (int i = 0; i < this.haveSkillNum; i++)
			{
				UniqueSkillData uniqueSkillData = this.haveSkills[i];
				if (uniqueSkillData.uniqueId == skillId)
				{
					return uniqueSkillData;
				}
			}
			return null;
		}

		/// <summary>
		/// パケット情報から変換
		/// </summary>
		/// <param name="packets">パケット情報</param>
		public void FromPacket(HaveSkillPacket[] packets)
		{
			this.haveSkillNum = packets.Length;
			// Allocates at least 1000 slots: 3 packets give an array of length 1000 with
			// haveSkillNum 3, leaving room to learn skills without resizing.
			this.haveSkills = new UniqueSkillData[UnityEngine.Mathf.Max(this.haveSkillNum, 1000)];
			for (int num = 0; num < this.haveSkillNum; num++)
			{
				UniqueSkillData uniqueSkillData = new UniqueSkillData();
				uniqueSkillData.FromPacket(packets[num]);
				this.haveSkills[num] = uniqueSkillData;
			}
		}

		/// <summary>
		/// 現在使用しているスキルデッキを取得
		/// </summary>
		public SkillDeck GetCurrentSkillDeck()
		{
			// There is no bounds check, so currentSkillDeckIndex must lie within skillDecks.
			return skillDecks[currentSkillDeckIndex];
		}


		private void Resize(int size)
		{
			UniqueSkillData[] destinationArray = new UniqueSkillData[size];
			for (int i = 0; i < this.haveSkills.Length; i++)
			{
				destinationArray[i] = this.haveSkills[i];
			}
			this.haveSkills = destinationArray;
		}
	}
}
