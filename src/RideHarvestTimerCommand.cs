/*
 * Command that shows the ride harvest icon while the ride harvest time limit runs and removes it
 * once time is up. Start loads the effect and reserves the icon as active, and it shows the icon
 * at once unless the field UI is suspended or full screen. Update shows the icon again once that
 * state clears. When time runs out, Update plays the end effect if the icon is visible, otherwise
 * it unreserves the icon, and then it calls Stop.
 */
namespace Briletro {
	public class RideHarvestTimerCommand : ICommand {
		private RideHarvestInfo rideHarvestInfo;
		private FieldContext fieldContext;
		private FieldResource fieldResource;

		public RideHarvestTimerCommand(RideHarvestInfo inRideHarvestInfo, FieldContext inFieldContext, FieldResource inFieldResource) {
			this.rideHarvestInfo = inRideHarvestInfo;
			this.fieldContext = inFieldContext;
			this.fieldResource = inFieldResource;
		}

		public override void Start() {
			base.Start();

            fieldContext.uiField.uiRideHarvestIcon.LoadEffect(fieldResource);
            fieldContext.uiField.uiRideHarvestIcon.SetActiveReserve(true);

			if (fieldContext.uiField.getSuspendFlag() || fieldContext.uiField.IsFullScreen()) {
				return;
			}

			fieldContext.uiField.uiRideHarvestIcon.SetActive(true);
		}

		public override void Stop() {
			base.Stop();

			// The reservation is cleared here only while time remains, because on expiry Update
			// has already handled the icon before it calls Stop.
			if (rideHarvestInfo.IsInTimeLimit(fieldContext)) {
                fieldContext.uiField.uiRideHarvestIcon.SetActiveReserve(false);
			}
		}

		public override void Update() {
			if (!rideHarvestInfo.IsInTimeLimit(fieldContext)) {
                if (fieldContext.uiField.uiRideHarvestIcon.IsActive()) {
                    fieldContext.uiField.uiRideHarvestIcon.PlayEndEffect();
                }
                else {
                    fieldContext.uiField.uiRideHarvestIcon.SetActiveReserve(false);
                }
				Stop();
				return;
			}

			if (fieldContext.uiField.getSuspendFlag() || fieldContext.uiField.IsFullScreen()) {
				return;
			}

		    if (!fieldContext.uiField.uiRideHarvestIcon.IsActive()) {
                fieldContext.uiField.uiRideHarvestIcon.SetActive(true);
		    }
		}
	}
}
