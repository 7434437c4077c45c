/*
 * Level comparers for sorting job skill items. Asc returns lhs minus rhs; for levels 3 and 7 it
 * gives -4, so lower levels come first. Desc reverses the order.
 */
using UnityEngine;

namespace Briletro
{
	public class UIJobSkillListSort
	{
		public static int CompareByLvAsc(UIJobSkillMenuItemData lhs, UIJobSkillMenuItemData rhs)
		{
			return lhs.levelData.level - rhs.levelData.level;
		}

		public static int CompareByLvDesc(UIJobSkillMenuItemData lhs, UIJobSkillMenuItemData rhs)
		{
			return rhs.levelData.level - lhs.levelData.level;
		}
	}
}
