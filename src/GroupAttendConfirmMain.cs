/*
 * Drives the group attendance confirmation screen as a state machine that advances one step per
 * frame. Start stores the shared field objects and enters Load, and each Update call runs the
 * handler for the current StateId. The screen builds a confirm menu from groupFinderInfoList and
 * sends a fix-entry or fix-cancel request when a button is pressed. It then drains queued
 * GroupFinderStateInfo replies until one moves it to a popup or to release. Reaching None tears
 * down the UI and makes IsFinished return true.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// One queued reply from the group finder info list: the operation it answers, its match
	/// result, and the group state to store when the result calls for it.
	/// </summary>
	public class GroupFinderStateInfo
	{
		public GroupFinderOperationCode operation;
		public GroupFinderMatchResult result;
		public GroupFinderState state;
	}

	public class GroupAttendConfirmMain : UIControllableObserverListner, IScene
	{
		/// <summary>
		/// None is the enum's default value, so IsFinished already returns true before Start is
		/// called, and again after StateRelease completes.
		/// </summary>
		private enum StateId : int
		{
			None,
			Load,
			Init,
			Update,
			Connection,
			Popup,
			Release,
		}
		
		private StateId stateId;
		private UICanvas uiCanvas;
		private UIControllableObserver uiObserver;

		private GroupFinderInfoList groupFinderInfoList;

		private FieldContext fieldContext;
		private FieldMessageResource messageResource;
		private MasterDatas masterDatas;
		private LegacyUICreator uiCreator;
		
		private UIContentAttendConfirmMenu uiConfirmMenu;
		private UIPopupWindow uiPopup;

		public GroupAttendConfirmMain()
		{
		}

		/// <summary>
		/// Start must run before the first Update, since Init reads groupFinderInfoList and the
		/// other fields stored here.
		/// </summary>
		public void Start(
			GroupFinderInfoList inGroupFinderInfoList,
			FieldContext inFieldContext,
			FieldMessageResource inMessageResource,
			MasterDatas inMasterDatas,
			LegacyUICreator inUICreator
		)
		{
			uiCanvas = UICanvasManager.getInstance().getCanvas(UILayer.RecoverResponse);

			groupFinderInfoList = inGroupFinderInfoList;

			fieldContext = inFieldContext;
			messageResource = inMessageResource;
			masterDatas = inMasterDatas;
			uiCreator = inUICreator;

			TransitionState(StateId.Load);
		}
		
		/// <summary>
		/// The UI is built over several frames. After Start, the first Update moves from Load to
		/// Init, the second builds the menu and enters Update, and from then on button presses are
		/// polled.
		/// </summary>
		public void Update()
		{
			switch (stateId) {
			case StateId.Load:
				StateLoad();
				break;

			case StateId.Init:
				StateInit();
				break;

			case StateId.Update:
				StateUpdate();
				break;

			case StateId.Connection:
				StateConnection();
				break;

			case StateId.Popup:
				StatePopup();
				break;

			case StateId.Release:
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
			return stateId == StateId.None;
		}

		private void TransitionState(StateId newState)
		{
			stateId = newState;
			switch (stateId) {
			case StateId.Load:
				Load();
				break;
			
			}
		}

		private void Load()
		{
		}

		private void StateLoad()
		{
			TransitionState(StateId.Init);
		}

		private void StateInit()
		{
			Init();
		}

		/// <summary>
		/// OnRecvGroupFinderInfo later uses this observer to re-enable control after a failed
		/// request. The menu shows the content id, the fixed-entry end time and the current player
		/// count, then slides open.
		/// </summary>
		private void Init()
		{
			uiObserver = new UIControllableObserver(uiCanvas, this);
			UIGlobal.uiManager.instantiateAndAdd(uiObserver);

			// コンテンツ表示
			int contentId = groupFinderInfoList.GetId();
			int playerNum = groupFinderInfoList.GetPlayerNum();
			long endTimeTicks = groupFinderInfoList.GetFixEntryEndTimeTicks();

			uiConfirmMenu = new UIContentAttendConfirmMenu(uiCanvas, messageResource, uiCreator);
			uiConfirmMenu.SetContentData(contentId, endTimeTicks, masterDatas);
			uiConfirmMenu.SetPlayerNum(playerNum);
			uiConfirmMenu.StartOpenAnimation();

			TransitionState(StateId.Update);
		}

		// 更新
		private void StateUpdate()
		{
			uiConfirmMenu.Update();

			// Cancel is checked first, so if both buttons report a push in the same frame only the
			// cancel request is sent. Connection then waits for the reply instead of polling the
			// buttons again.
			if (uiConfirmMenu.GetPushedCancelButton()) {
				int contentId = groupFinderInfoList.GetId();

				//現場猫でコネクティング
				fieldContext.connectingIcon.Show();
				fieldContext.sendBuffer.SendGroupFinderFixCancel(contentId);

				TransitionState(StateId.Connection);
			} else if (uiConfirmMenu.GetPushedAttendButton()) {
				int contentId = groupFinderInfoList.GetId();

				//現場猫でコネクティング
				fieldContext.connectingIcon.Show();
				fieldContext.sendBuffer.SendGroupFinderFixEntry(contentId);

				TransitionState(StateId.Connection);
			}
		}

		/// <summary>
		/// Stops as soon as a handled reply changes the state, or once 2 ms of real time have
		/// passed after a reply. Anything still queued waits for the next frame, and an empty queue
		/// keeps the screen waiting.
		/// </summary>
		private void StateConnection()
		{
			float startTime = Time.realtimeSinceStartup;

			while (groupFinderInfoList.HasGroupFinderInfo()) {
				GroupFinderStateInfo info = groupFinderInfoList.PopGroupFinderInfo();
				OnRecvGroupFinderInfo(info);

				if (stateId != StateId.Connection) {
					break;
				}

				if (Time.realtimeSinceStartup - startTime >= 0.002f) {
					break;
				}
			}
		}
		
		private void StatePopup()
		{
			if (uiPopup == null) {
				return;
			}

			// A result of -1 is treated as no button pressed yet.
			int push = uiPopup.getResult ();

			if (push != -1)
			{
				uiPopup.setDestroyImmediately();
				uiPopup = null;
				TransitionState(StateId.Release);
			}
		}
		
		private void StateRelease()
		{
			// Release waits while the confirm menu is still animating, so a close animation
			// started on cancel can finish first.
			if (uiConfirmMenu.IsAnimation()) {
				return;
			}

			Release();

			TransitionState(StateId.None);
		}

		/// <summary>
		/// Each field is cleared after its object is destroyed, so a Destroy call after
		/// StateRelease finds nothing left to free.
		/// </summary>
		private void Release()
		{
			if (uiObserver != null) {
				uiObserver.setDestroyImmediately();
				uiObserver = null;
			}

			if (uiConfirmMenu != null) {
				uiConfirmMenu.Destroy();
				uiConfirmMenu = null;
			}

			if (uiPopup != null) {
				uiPopup.setDestroyImmediately();
				uiPopup = null;
			}
		}

		public virtual void CalledChangedScreenSize ()
		{
			switch (stateId) 
			{
			case StateId.Load:
			case StateId.Init:
			case StateId.Release:
				break;

			default:
				LocateObjects();
				break;
			}
		}
		
		public void TotalizedEnableStatedChanged(bool enable)
		{
			SetEnableControl(enable);
			if (uiPopup != null) {
				uiPopup.setEnableControl(enable);
			}
		}

		private void LocateObjects()
		{
		}

		public void SetEnableControl(bool enable)
		{
			uiConfirmMenu.SetEnableControl(enable);
		}

		/// <summary>
		/// The first call creates and registers a popup with one OK button labelled from common
		/// message 101. Later calls reuse that popup, replacing its title and text, resetting its
		/// position and resuming it.
		/// </summary>
		private void CreatePopupOk(string title, string message)
		{
			if (uiPopup == null) {
				uiPopup = UIPopupWindow.createNewPopupWindowWithOK (title, message, messageResource.commonMessage.GetMessage (101));
				uiPopup.setEnableAlertBack (true);
				UIGlobal.uiManager.instantiateAndAdd (uiPopup);
			}
			else {
				uiPopup.setTitle (title);
				uiPopup.setText (message);
				uiPopup.setDefaultPosition ();
				uiPopup.resume ();
			}
		}
		
		public void OnRecvGroupFinderInfo(GroupFinderStateInfo info)
		{
			//ずんだもん停止...まあAPIと同じタイミングで受け取ってるからそんなに止まらんやろ
			fieldContext.connectingIcon.Hide();

			//操作失敗時共通処理
			switch (info.result)
			{
			// These failure results ignore the operation and return to Update so the player can
			// press a button again.
			case GroupFinderMatchResult.Failure:
			case GroupFinderMatchResult.ShortfallOfJobLevel:
			case GroupFinderMatchResult.NotClearQuest:
			case GroupFinderMatchResult.NotReceiveQuest:
			case GroupFinderMatchResult.NotHaveCostItem:
				// 操作可能に戻す
				uiObserver.setEnableControl(true);
				TransitionState(StateId.Update);
				return;
			}

			// Operation codes other than these three are dropped.
			switch (info.operation)
			{
			case GroupFinderOperationCode.FixGroup:
				OnRecvGroupFinderFixEntry(info);
				break;

			case GroupFinderOperationCode.FixGroupCancel:
				OnRecvGroupFinderFixCancel(info);
				break;

			case GroupFinderOperationCode.GroupStateInfo:
				OnRecvGroupFinderStateInfo(info);
				break;
			}
		}
		
		private void OnRecvGroupFinderFixEntry(GroupFinderStateInfo info)
		{
			// 参加者数表示を更新
			int playerNum = groupFinderInfoList.GetPlayerNum();
			uiConfirmMenu.SetPlayerNum(playerNum);

			// Only ChangeEnterField stores the new state and moves to Release. Any other result
			// leaves the screen in Connection, still draining replies.
			switch (info.result)
			{
			case GroupFinderMatchResult.ChangeEnterField:
				groupFinderInfoList.SetState(info.state);
				TransitionState(StateId.Release);
				break;
			}
		}

		private void OnRecvGroupFinderFixCancel(GroupFinderStateInfo info)
		{
			string message = string.Empty;

			// Any other result shows the popup with an empty message.
			switch (info.result)
			{
			case GroupFinderMatchResult.CancelOwn:
				message = "参加をキャンセルしました\n\nキャンセル後１分間は再申請できません";
				break;

			case GroupFinderMatchResult.CancelOther:
				message = "参加をキャンセルしたプレイヤーがいるため\n参加待ちに戻ります";
				break;
			}

			CreatePopupOk("参加キャンセル", message);

			uiConfirmMenu.StartCloseAnimation();
			groupFinderInfoList.SetState(info.state);
			TransitionState(StateId.Popup);
		}

		private void OnRecvGroupFinderStateInfo(GroupFinderStateInfo info)
		{
			// 参加者数表示を更新
			int playerNum = groupFinderInfoList.GetPlayerNum();
			uiConfirmMenu.SetPlayerNum(playerNum);

			switch (info.result)
			{
			case GroupFinderMatchResult.ChangeEnterField:
				groupFinderInfoList.SetState(info.state);
				TransitionState(StateId.Release);
				break;
			}
		}
	}

}
