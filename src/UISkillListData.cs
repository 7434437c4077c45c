using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// One card of the skill lists (owned skills, deck slots, job skills). Pooled list items
	/// are rebound while scrolling, so the per-card state lives here.
	/// </summary>
	public class UISkillListData
	{
		//! 所持スキル (デッキの空き枠, 未習得のスキルは null).
		public UniqueSkillData uniqueData;
		//! マスターのスキルデータ (デッキの空き枠は null).
		public SkillData masterData;

		//! 並べ替え後の一覧での位置 (デッキではスロット番号).
		public int allIndex;
		//! いまこのデータを表示している表示部品の番号.
		public int buttonIndex;
		//! 並べ替え前の順番.
		public int cardIndex;

		//! 選択中か.
		public bool selected;
		//! 現在のデッキにセット済みか.
		public bool isEquip;
		//! デッキ編集の一覧か (装備マークを出す).
		public bool isEquipMode;
		//! 武器や職業の制限で使えないか.
		public bool cantUse;

		//! 表示する攻撃力.
		public int attack;
		//! 表示するコスト.
		public int cost;

		//! 協力技の一覧で, この技につながる所持スキル.
		public SkillData[] comboTrigger;

		//! 表示位置 (デッキの枠).
		public Vector2 pos;

		public UISkillListData(UniqueSkillData uniqueData, SkillData masterData)
		{
			this.uniqueData = uniqueData;
			this.masterData = masterData;
		}

		public UISkillListData(int index, UniqueSkillData uniqueData, SkillData masterData) : this(uniqueData, masterData)
		{
			allIndex = index;
		}

		public void SetPosition(float x, float y)
		{
			pos = new Vector2(x, y);
		}
	}
}
