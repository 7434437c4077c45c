/*
 * Decides the elemental relation between two elements using a four-element cycle.
 */
using UnityEngine;

using GameData;
using Ability = GameData.Ability;
namespace Briletro
{
	public static class ElementalUtil
	{
		/// <summary>
		/// 有利属性、不利属性、通常属性、有利属性無効
		/// </summary>
		public static ElementalWeakType GetWeak(ElementalType lhs, ElementalType rhs)
		{
			// Fire over Wind, Wind over Earth, Earth over Water and Water over Fire give Weak, and
			// the reversed pairs give ReverseWeak. For example, (Fire, Wind) is Weak and (Wind,
			// Fire) is ReverseWeak. Any other pair, including two equal elements, stays Normal.
			ElementalWeakType weak = ElementalWeakType.Normal;

			if (lhs == ElementalType.Fire)
			{
				if (rhs == ElementalType.Wind)
				{
					weak = ElementalWeakType.Weak;
				}
				else if (rhs == ElementalType.Water)
				{
					weak = ElementalWeakType.ReverseWeak;
				}
			}
			else if (lhs == ElementalType.Water)
			{
				if (rhs == ElementalType.Fire)
				{
					weak = ElementalWeakType.Weak;
				}
				else if (rhs == ElementalType.Earth)
				{
					weak = ElementalWeakType.ReverseWeak;
				}
			}
			else if (lhs == ElementalType.Wind)
			{
				if (rhs == ElementalType.Earth)
				{
					weak = ElementalWeakType.Weak;
				}
				else if (rhs == ElementalType.Fire)
				{
					weak = ElementalWeakType.ReverseWeak;
				}
			}
			else if (lhs == ElementalType.Earth)
			{
				if (rhs == ElementalType.Water)
				{
					weak = ElementalWeakType.Weak;
				}
				else if (rhs == ElementalType.Wind)
				{
					weak = ElementalWeakType.ReverseWeak;
				}
			}

			return weak;
		}
	}
	
}
