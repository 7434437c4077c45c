/*
 * Input device modes numbered 0–2; Max is 3, the number of modes.
 */
namespace Briletro
{
	public enum InputMode
	{
		KeyBoard = 0,
		Joystick = 1,
		ICade = 2,
		Max = 3
	}
}
