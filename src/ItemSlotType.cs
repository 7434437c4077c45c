/*
 * Slot colors with All at -1, so the implicit numbering gives Random 0 through White 5.
 */
namespace Briletro
{
	public enum ItemSlotType
	{
		All = -1,
		Random,
		Red,
		Blue,
		Yellow,
		Green,
		White
	}
}
