namespace Briletro
{
	/// <summary>
	/// One row of the house exterior list (LegacyUiHousingExteriorList): the name shown and
	/// whether the player has unlocked it.
	/// </summary>
	public class UiHousingExteriorData
	{
		public string viewName;
		public bool IsUnlock;
	}
}
