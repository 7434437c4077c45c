/*
 * Item family enum that defines only None, at 0.
 */
namespace Briletro
{
	public enum ItemFamily
	{
		None = 0
	}
}
