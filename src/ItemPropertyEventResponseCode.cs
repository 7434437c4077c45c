/*
 * Byte codes: Success is 0, ItemNotFound is 1 by implicit numbering, and UnknownError is 254.
 */
namespace Briletro
{
	public enum ItemPropertyEventResponseCode : byte
	{
		Success = 0,
		ItemNotFound,
		UnknownError = 254
	}
}
