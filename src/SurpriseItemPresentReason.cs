namespace Briletro
{
	/// <summary>
	/// Why a surprise item present was given (SurpriseItemPresentInfoEvent).
	/// </summary>
	public enum SurpriseItemPresentReason : byte
	{
		ItemEffectByField,
		TreasureHuntRewardByField,
	}
}
