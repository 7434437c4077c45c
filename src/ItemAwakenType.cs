/*
 * Awakening kinds: None is 0, Evolution is 1 and Divine is 2.
 */
namespace Briletro
{
	public enum ItemAwakenType
	{
		None = 0,
		Evolution = 1,
		Divine = 2
	}
}
