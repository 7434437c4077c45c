/*
 * Byte-backed result codes for a dresser move, with Success at 0.
 */
namespace Briletro
{
	public enum ItemDresserMoveResult : byte
	{
		Success = 0,
		Failure = 1,
		NotFoundItem = 2,
		Registered = 3,
		Equipped = 4
	}
}
