namespace Briletro
{
	/// <summary>
	/// 所持技リストの行のボタン: what pressing a selected row of LegacyUIHaveSkillList asks for.
	/// </summary>
	public class LegacyUIHaveSkillListButton
	{
		public enum ButtonType
		{
			//! デッキに装備
			Set,
			//! 装着を解除
			Remove,
			//! 成長
			LevelUp,
		}
	}
}
