namespace Briletro
{
	/// <summary>
	/// アバターのチュートリアル: the steps the status menu is led through while it runs (the menu's
	/// tutorialContext; null outside the tutorial). Sequence 1: the avatar menu is open; 2: the
	/// avatar was put on. arg1 is the list row the tutorial has the player pick.
	/// </summary>
	public class AvatarTutorialFieldMain
	{
		private int _sequence;
		private int _arg1;

		public AvatarTutorialFieldMain(int arg1)
		{
			_arg1 = arg1;
		}

		public void TransitionSelectAvatarMenu()
		{
			_sequence = 1;
		}

		public void TransitionSuccess()
		{
			_sequence = 2;
		}

		public int GetSequence()
		{
			return _sequence;
		}

		public int GetArg1()
		{
			return _arg1;
		}
	}
}
