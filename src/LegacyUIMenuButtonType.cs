/*
 * Button kinds: each picks a colour, and Invalid rows ignore presses.
 */
namespace Briletro
{
	/// <summary>
	/// LegacyUIMenuButtonの種類(色と押せるか).
	/// </summary>
	public enum LegacyUIMenuButtonType
	{
		Normal,
		Selected,
		Invalid,
		Cansel,
	}
}
