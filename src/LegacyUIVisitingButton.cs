namespace Briletro
{
	/// <summary>
	/// A line of the room's visitor list (UIVisitListingData); its extra button kind.
	/// </summary>
	public class LegacyUIVisitingButton
	{
		public enum ExtendButtonType
		{
			None,
		}
	}
}
