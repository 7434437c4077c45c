/*
 * Decides on entry whether a ride can start, sends the request, and then shuts down once the
 * server answers or an alert is dismissed. Load picks one of four cases from the user's ride list.
 * The two cases that send a request wait, with the connecting icon shown, for a StartRiding reply.
 * Success ends at once, a failure or a missing character shows an alert first, and any other
 * result ends without one. IsFinished turns true when the state reaches None.
 */
namespace Briletro
{
	public class RideStartMain : IScene
	{
		private enum StateId
		{
			None,
			Load,
			AlertToRelease,
			Release
		}

		private RideStartMain.StateId stateId;

		private FieldContext fieldContext;

		private UserData userData;

		private UIPopupWindow uiPopupOk;

		public void Start(FieldContext inFieldContext, SaveData inSaveData, UserData inUserData)
		{
			fieldContext = inFieldContext;
			userData = inUserData;
			TransitionState(RideStartMain.StateId.Load);
		}

		public void Update()
		{
			switch (stateId)
			{
			case RideStartMain.StateId.AlertToRelease:
				StateAlertToRelease();
				break;
			case RideStartMain.StateId.Release:
				StateRelease();
				break;
			}
		}

		public void Destroy()
		{
			Release();
		}

		public bool IsFinished()
		{
			return stateId == RideStartMain.StateId.None;
		}

		private void TransitionState(RideStartMain.StateId newState)
		{
			stateId = newState;
			switch (stateId)
			{
			case RideStartMain.StateId.Load:
				Load();
				break;
			}
		}

		/// <summary>
		/// When already riding, ride 0 is reserved while the request still names the current ride's
		/// master id. An active ride that is not being ridden is reserved and requested by its own
		/// id. If riding is not allowed, an alert is shown; if neither case applies, the scene
		/// releases on the next Update.
		/// </summary>
		private void Load()
		{
			if (!userData.rideList.IsRidingAllowed())
			{
				CreatePopupOk(string.Empty, fieldContext.messageResource.rideMessage.GetMessage(532));
				TransitionState(RideStartMain.StateId.AlertToRelease);
			}
			else if (userData.rideList.IsRiding())
			{
				int rideMasterId = userData.rideList.activeRideStatus.rideMasterId;
				userData.rideList.ReserveRide(0);
				fieldContext.sendBuffer.SendCharacterRideStart(rideMasterId);
				fieldContext.connectingIcon.Show();
			}
			else if (userData.rideList.IsRideActive())
			{
				int num = userData.rideList.activeRideStatus.rideMasterId;
				userData.rideList.ReserveRide(num);
				fieldContext.sendBuffer.SendCharacterRideStart(num);
				fieldContext.connectingIcon.Show();
			}
			else
			{
				TransitionState(RideStartMain.StateId.Release);
			}
		}

		/// <summary>
		/// Waits while getResult returns -1, that is, until the alert is answered.
		/// </summary>
		private void StateAlertToRelease()
		{
			int num = uiPopupOk.getResult();
			if (num != -1)
			{
				uiPopupOk.setDestroyImmediately();
				uiPopupOk = null;
				TransitionState(RideStartMain.StateId.Release);
			}
		}

		private void StateRelease()
		{
			Release();
			TransitionState(RideStartMain.StateId.None);
		}

		private void Release()
		{
			if (uiPopupOk != null)
			{
				uiPopupOk.setDestroyImmediately();
				uiPopupOk = null;
			}
		}

		/// <summary>
		/// The popup is created once; a later call reuses it with the new title and text and
		/// resumes it.
		/// </summary>
		private void CreatePopupOk(string title, string message)
		{
			if (uiPopupOk == null)
			{
				UICanvas uICanvas = UICanvasManager.getInstance().getCanvas(14);
				uiPopupOk = UIPopupWindow.createNewPopupWindowWithOK(uICanvas, title, message, fieldContext.messageResource.commonMessage.GetMessage(101));
				uiPopupOk.setEnableAlertBack(true);
				UIGlobal.uiManager.instantiateAndAdd(uiPopupOk);
			}
			else
			{
				uiPopupOk.setTitle(title);
				uiPopupOk.setText(message);
				uiPopupOk.setDefaultPosition();
				uiPopupOk.resume();
			}
		}

		public void OnRecvCharacterRideEvent(CharacterRideEvent packet)
		{
			CharacterRideOperationCode operation = packet.Operation;
			if (operation == CharacterRideOperationCode.StartRiding)
			{
				OnRecvCharacterRideStart(packet);
			}
		}

		/// <summary>
		/// Results with no message assigned leave num at -1 and release without an alert.
		/// </summary>
		private void OnRecvCharacterRideStart(CharacterRideEvent packet)
		{
			fieldContext.connectingIcon.Hide();
			int num = -1;
			switch (packet.Result)
			{
			case CharacterRideOperationResult.Success:
				TransitionState(RideStartMain.StateId.Release);
				return;
			case CharacterRideOperationResult.Failure:
				num = 506;
				break;
			case CharacterRideOperationResult.NotFoundCharacter:
				num = 507;
				break;
			}
			if (num != -1)
			{
				CreatePopupOk(string.Empty, fieldContext.messageResource.rideMessage.GetMessage(num));
				TransitionState(RideStartMain.StateId.AlertToRelease);
			}
			else
			{
				TransitionState(RideStartMain.StateId.Release);
			}
		}
	}
}
