namespace Briletro
{
	/// <summary>
	/// Whether the player is in a group battle; the field's menus offer less while it is active.
	/// </summary>
	public class GroupBattleInfo
	{
		private bool _active;

		public bool IsActive()
		{
			return _active;
		}

		public void SetActive(bool active)
		{
			_active = active;
		}
	}
}
