/*
 * Icon kinds numbered 0–2: none, item and fish.
 */
namespace Briletro
{
	public enum IconType
	{
		NONE = 0,
		ITEM = 1,
		FISH = 2
	}
}
