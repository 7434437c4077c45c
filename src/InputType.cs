/*
 * Controller inputs with None at 0, the named buttons and d-pad directions at 1–17 and the four
 * stick-axis entries at 18–21. Max is 22 and counts None too.
 */
namespace Briletro
{
	public enum InputType
	{
		None = 0,
		DPadUp = 1,
		DPadRight = 2,
		DPadDown = 3,
		DPadLeft = 4,
		Action1 = 5,
		Action2 = 6,
		Action3 = 7,
		Action4 = 8,
		LeftShoulder = 9,
		LeftTrigger = 10,
		LeftStick = 11,
		RightShoulder = 12,
		RightTrigger = 13,
		RightStick = 14,
		Select = 15,
		Start = 16,
		Home = 17,
		LeftStickX = 18,
		LeftStickY = 19,
		RightStickX = 20,
		RightStickY = 21,
		Max = 22
	}
}
