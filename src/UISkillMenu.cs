namespace Briletro
{
	/// <summary>
	/// Names shared by the skill menu's widgets.
	/// </summary>
	public class UISkillMenu
	{
		//! スキルデッキの番号.
		public enum SkillDeckId
		{
			//! 先頭のデッキ.
			Front = 0,
		}
	}
}
