/*
 * Control states Normal 0, Highlighted 1, Disabled 2 and Selected 4, with no value at 3.
 */
namespace Briletro
{
	public enum LegacyUIControlState
	{
		Normal = 0,
		Highlighted = 1,
		Disabled = 2,
		Selected = 4
	}
}
