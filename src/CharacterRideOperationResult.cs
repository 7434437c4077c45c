/*
 * Result codes a ride answer carries as one byte. The byte is cast straight from the wire, so a
 * value outside these names stays unnamed.
 */
namespace Briletro
{
	/// <summary>
	/// 騎乗キャラクター操作の結果 (CharacterRideEvent.Result).
	/// </summary>
	public enum CharacterRideOperationResult : byte
	{
		Success = 0,
		Failure = 1,
		NotFoundCharacter = 2,
		NotFoundItem = 3,
		AlreadyOpenCharacter = 4,
		NotFoundLookCharacter = 5,
		LimitBreakCountOver = 6,
		HarvestTimeLimit = 7,
		NotFoundRideHarvestCostItem = 8,
		BagIsFulll = 9,
	}
}
