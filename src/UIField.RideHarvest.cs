namespace Briletro
{
	/// <summary>
	/// The ride harvest icon of the field's UI: shown over the ridden character while a harvest
	/// can be taken (RideHarvestTimerCommand); the same canvas as the battle buttons.
	/// </summary>
	public partial class UIField
	{
		public UIRideHarvestIcon uiRideHarvestIcon;

		private void CreateRideHarvestIcon()
		{
			uiRideHarvestIcon = new UIRideHarvestIcon(UICanvasManager.getInstance().getCanvas(15), _uiCreator, _field.fieldResource);
			uiRideHarvestIcon.SetActive(false);
		}
	}
}
