namespace Briletro
{
	/// <summary>
	/// 装備のステータス: the values an equipment item adds at its level (the base stats and the
	/// elemental attack and defense), as the build and blacksmith status windows show them.
	/// </summary>
	public class CharacterStatusEquipParameter
	{
		public int maxHitPoint;
		public int attack;
		public int magicAttack;
		public int defense;
		public int magicDefense;
		public ElementalData attackElemental;
		public ElementalData defenseElemental;
	}
}
