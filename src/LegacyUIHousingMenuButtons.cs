namespace Briletro
{
	/// <summary>
	/// The buttons of the room editor's menu; a press stands until the frame's states have read
	/// it (ClearPushedFlags).
	/// </summary>
	public class LegacyUIHousingMenuButtons
	{
		public enum MenuButton
		{
			ChangeMode,
			SelectBlock,
			Exit,
			Max,
		}

		bool[] _pushed = new bool[(int)MenuButton.Max];

		public bool GetPushedFlag(MenuButton button)
		{
			return _pushed[(int)button];
		}

		public void Push(MenuButton button)
		{
			_pushed[(int)button] = true;
		}

		public void ClearPushedFlags()
		{
			for (int i = 0; i < _pushed.Length; i++)
			{
				_pushed[i] = false;
			}
		}
	}
}
