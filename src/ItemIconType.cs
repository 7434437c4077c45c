/*
 * Icon type enum that defines only None, at -1.
 */
namespace Briletro
{
	public enum ItemIconType
	{
		None = -1
	}
}
