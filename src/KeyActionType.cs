namespace Briletro
{
	/// <summary>
	/// Max sizes the key binding table; appending new actions keeps saved indices valid.
	/// </summary>
	public enum KeyActionType
	{
		CharacterMovementForward = 0,
		CharacterMovementBack = 1,
		CharacterMovementLeft = 2,
		CharacterMovementRight = 3,
		CharacterAutorun = 4,
		CameraMovementUp = 5,
		CameraMovementDown = 6,
		CameraMovementLeft = 7,
		CameraMovementRight = 8,
		MenuCursorMovementUp = 9,
		MenuCursorMovementDown = 10,
		MenuCursorMovementLeft = 11,
		MenuCursorMovementRight = 12,
		MenuDecide = 13,
		MenuCancel = 14,
		Jump = 15,
		Max = 16
	}
}
