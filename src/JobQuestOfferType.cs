/*
 * Byte-backed outcomes of a job quest offer, with AcceptOffer at 0.
 */
namespace Briletro
{
	public enum JobQuestOfferType : byte
	{
		AcceptOffer = 0,
		NotAchievedQuest = 1,
		JobUnacquired = 2,
		LevelUnreached = 3
	}
}
