/*
 * Runs a notice board window that shows a message log and lets the player post one message. A
 * state machine drives it: Init enters Load, which shows the connecting icon, hides the input bar
 * and requests the log. The received list is stored in reverse order and then pushed into the log
 * window ten items per frame, after which the window moves to Viewing. In Viewing, submitted text
 * is checked, then posted either directly or after a name-display Yes/No popup. SendMsgResultWait
 * lasts until the post result event adds the message or shows a failure popup and returns to
 * Viewing. A single popup field is shared: each new popup destroys the previous one, and
 * CheckPopupPush polls it every frame.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Briletro
{
/// <summary>
/// ハウジング用のフレンドメッセージウィンドウ
/// </summary>
public class LegacyUINoticeBoardTalk : UIBase
{
	/// <summary>
	/// These values are the keys the four states are registered under in stateMachine.
	/// </summary>
	public enum UpdateState
	{
		Load,
		Viewing,

		WriteNameConfirm,
		SendMsgResultWait,
	}

	public class MsgItemData
	{
		public string Name;
		public string Msg;
		/// <summary>
		/// Marks the player's own messages; finding one blocks any further post.
		/// </summary>
		public bool IsPlayer;

		public MsgItemData(string _name, string _msg, bool _isPlayer)
		{
			Name = _name;
			Msg = _msg;
			IsPlayer = _isPlayer;
		}

		public MsgItemData(NoticeBoardTextParameter _param)
			:this(_param.Name, _param.Text, _param.WrittenByMe)
		{
			// do nothing.
		}
	}

	/// <summary>
	/// Held in initTalkItemListIndex until a log response arrives, which keeps gradual adding
	/// switched off.
	/// </summary>
	private const int INIT_TALK_HIS_ADD_INVALID_INDEX = -1;
	/// <summary>
	/// Caps how many log items are pushed into the window per frame during Load; also added to the
	/// message window's x position in LocateObjects.
	/// </summary>
	private const int INIT_ADD_ITEM_ONE_FRAME = 10;
	/// <summary>
	/// Used as both the edit length and the display length of the input bar.
	/// </summary>
	private const int EditMaxLength = 30;

	// 掲示板自体のインスタンス
	private UIFriendMessageLogWindow uiNoticeBoardMsgWindow = null;
	private UIPopupWindow uiPopupWindow = null;
	private LegacyUIChatInputBar legacyUiChatInputBar = null;
	private List<MsgItemData> msgItemDataList;
	private UIStateMachine stateMachine = null;

	private NoticeBoardData noticeBoardData = null;
	private string inputText = null;
	/// <summary>
	/// Index of the next msgItemDataList entry to push into the log window; -1 before a log has
	/// been received.
	/// </summary>
	private int initTalkItemListIndex;
	private FieldMessageResource message = null;
	private FieldContext fieldContext = null;
	private RectTransform _rectTransform = null;
	private LegacyUIMenuWindow _window = null;
	private float uiSideMenuWidth = 0f;

	# region 自身共通

	public LegacyUINoticeBoardTalk
	(
		UICanvas _canvas,
		int _noticeBoardID,
		FieldMessageResource _message,
		FieldContext _fieldContext,
		FieldMain _field,
		float uiSideMenuWidth
	) : base(_canvas)
	{
		// Every later read of board settings (LogMax, IsWrite, NameDisp, Title, id) comes from
		// this master entry.
		noticeBoardData = GlobalData.masterNoticeBoardData.GetById( _noticeBoardID );
		message = _message;
		fieldContext = _fieldContext;
		this.uiSideMenuWidth = uiSideMenuWidth;
		msgItemDataList = new List<MsgItemData>();

		stateMachine = new UIStateMachine();
		stateMachine.Add((int)UpdateState.Load, InitLoadState, UpdateLoadState, EndLoadState);
		stateMachine.Add((int)UpdateState.Viewing, InitTalkState, UpdateTalkState, EndTalkState);
		stateMachine.Add((int)UpdateState.WriteNameConfirm, InitWriteNameConfirmState, UpdateWriteNameConfirmState, EndWriteNameConfirmState);
		stateMachine.Add((int)UpdateState.SendMsgResultWait, InitSendMsgResultWaitState, UpdateSendMsgResultWateState, EndSendMsgResultWaitState);
	}


	/// <summary>
	/// True once OnRecieveMsgList has set the index to 0 or more.
	/// </summary>
	bool IsAddLogItemGradually
	{
		get{
			return INIT_TALK_HIS_ADD_INVALID_INDEX < initTalkItemListIndex;
		}
	}

	/// <summary>
	/// オブジェクト生成処理
	/// </summary>
	protected override void createObjects()
	{
		// LogMax sets the log window's item count and is also the cap applied in AddMessage.
		int itemLayoutNum = noticeBoardData.LogMax;

		// dummy.
		var go = new GameObject("NoticeBoard");
		go.transform.SetParent(uiCanvas.canvasTransform, false);
		_rectTransform = go.AddComponent<RectTransform>();
		_rectTransform.SetAnchor(RectTransformAnchor.BottomLeft);
		_rectTransform.offsetMin = Vector2.zero;
		_rectTransform.offsetMax = Vector2.zero;

		_window = new LegacyUIMenuWindow(_rectTransform);
		var baseRect = _window.GetRectTransform();
		baseRect.SetAnchor(RectTransformAnchor.LowerCenter);
		baseRect.position = Vector2.zero;
		_window.SetSize(
			488f,
			636f
		);

		uiNoticeBoardMsgWindow = new UIFriendMessageLogWindow(uiCanvas, itemLayoutNum, message.noticeBoardMessage);
		addOptionalUIAndInstantiate(uiNoticeBoardMsgWindow);

		// input box.
		var chatInputBar = new GameObject("InputBar");
		legacyUiChatInputBar = chatInputBar.AddComponent<LegacyUIChatInputBar>();
		var parentRectTransform = chatInputBar.AddComponent<RectTransform>();
		legacyUiChatInputBar.Initialize(uiCanvas, message.fieldMessage, parentRectTransform);
		legacyUiChatInputBar.SetEditLength(EditMaxLength);
		legacyUiChatInputBar.SetDisplayLength(EditMaxLength);
		parentRectTransform.SetAnchor(RectTransformAnchor.StretchAll);
		parentRectTransform.sizeDelta = Vector2.zero;
		parentRectTransform.anchoredPosition = Vector2.zero;
		legacyUiChatInputBar.OnAddTextAct = OnPlayerInputText;
		legacyUiChatInputBar.OnChangeStatus = onChangeStatus;
		legacyUiChatInputBar.EnableChatRangeButton = false;
		legacyUiChatInputBar.EnaleChatEmotionButton = false;

		// The input bar is parented to a separate canvas taken from the canvas manager, so it has
		// to be released and destroyed on its own in destroyObjects.
		chatInputBar.transform.SetParent(UICanvasManager.getInstance().getCanvas(19).canvasTransform, false);

		LocateObjects();
	}

	/// <summary>
	/// Clears the log and input and restarts loading, so every call requests the log again; objects
	/// must already exist.
	/// </summary>
	public void Init()
	{
		_window.SetTitle(noticeBoardData.Title);

		uiNoticeBoardMsgWindow.deleteAllMessage();
		LocateObjects();
		legacyUiChatInputBar.ClearText();
		SetState(UpdateState.Load);
	}

	/// <summary>
	/// Also gates text submission, so nothing can be posted while loading or waiting on a send.
	/// </summary>
	public bool IsCloseOk()
	{
		return stateMachine.CurrentState == (int)UpdateState.Viewing;
	}

	#endregion

	#region override

	public override void CalledChangedScreenSize()
	{
		if( !getSuspendFlag() )
		{
			LocateObjects();
		}
	}

	void LocateObjects()
	{
		// The right margin is negated so it can be added directly to the input bar's x position.
		int safeLeftMargin	= (int)uiCanvas.getCoords().getLeftX();
		int safeRightMargin	= -(int)uiCanvas.getCoords().getRightX();
		int safeBottomMargin	= (int)uiCanvas.getCoords().getBottomY();
	    // While the keyboard is showing, the input bar is raised by KeyboardHeight; otherwise it
	    // sits at the plain bottom margin.
	    Vector2 chatInputAnchoredPosition = (legacyUiChatInputBar.GetStatus() == UILogWindowController.ChangingChatStatus.ShowingKeyboard)
	        ? new Vector2(-UIChatLogDefine.CHAT_LOG_WINDOW_BACKGROUND_IMAGE_SIZE_X + 48 + safeRightMargin,
			UIChatLogDefine.CHAT_BAR_PARENT_MARGIN_BOTTOM + legacyUiChatInputBar.KeyboardHeight + safeBottomMargin)
	        : new Vector2(-UIChatLogDefine.CHAT_LOG_WINDOW_BACKGROUND_IMAGE_SIZE_X + 48 + safeRightMargin,
			UIChatLogDefine.CHAT_BAR_PARENT_MARGIN_BOTTOM + safeBottomMargin);
	    
		legacyUiChatInputBar.SetAnchoredPosition(chatInputAnchoredPosition);
		var posX = _window.GetSize().x / 2 + uiSideMenuWidth - 5;
		// In landscape the window sits just above the safe bottom margin; in portrait it is pushed
		// up by a fixed 560 instead.
		var posY = Hardware.IsLandscape() ? _window.GetSize().y / 2  - 3 + safeBottomMargin : _window.GetSize().y / 2 + 560;
		
		// Subtracts the 636 window height and either the safe margin or 560; for example, in
		// portrait with getBottomYFull returning 1400 this gives 1400 - 636 - 560 = 204.
		int msgWindowH = (Hardware.IsLandscape()) ? (UIGlobal.uiScreen.getBottomYFull() - 636 - safeBottomMargin) : (UIGlobal.uiScreen.getBottomYFull() - 636 - 560);
		
		_window.SetPosition(posX + safeLeftMargin,  posY);
		uiNoticeBoardMsgWindow.setPosition(safeLeftMargin + (int)uiSideMenuWidth + INIT_ADD_ITEM_ONE_FRAME, msgWindowH);
	}

	protected override void destroyObjects()
	{
		// The guard makes a second call do nothing, because _rectTransform is nulled on the first.
		if (_rectTransform != null)
		{
			UnityEngine.Object.DestroyImmediate(_rectTransform.gameObject);
			_rectTransform = null;

			legacyUiChatInputBar.Release();
			UnityEngine.Object.DestroyImmediate(legacyUiChatInputBar.transform.gameObject);
		}
	}

	protected override void updateNormal()
	{
		stateMachine.Update();
	}

	#endregion

	#region state





	private void SetState(UpdateState state)
	{
		stateMachine.SetState((int)state);
	}

	#region LoadState

	private void InitLoadState()
	{
		// Resetting to -1 stops gradual adding until the new log response arrives.
		initTalkItemListIndex = INIT_TALK_HIS_ADD_INVALID_INDEX;
		msgItemDataList.Clear();
		fieldContext.connectingIcon.Show();
		legacyUiChatInputBar.gameObject.SetActive(false);
		fieldContext.sendBuffer.SendNoticeBoardGetLog(noticeBoardData.id);
	}

	private void UpdateLoadState()
	{
		// The only popup that can be pending here sends the window to Viewing on any button press.
		CheckPopupPush(OnPushLoadFailPopup);
		if (IsAddLogItemGradually)
		{
			AddLogItemGradually();
		}
	}

	private void OnPushLoadFailPopup(int _res)
	{
		SetState(UpdateState.Viewing);
	}

	/// <summary>
	/// For example, with 25 messages the window receives 10, 10 and 5 on three frames, and the
	/// index reaches Count on the third, so the state switches to Viewing; an empty log switches on
	/// the first frame after it arrives.
	/// </summary>
	private void AddLogItemGradually()
	{
		int addItemIdx = 0;
		while (addItemIdx < INIT_ADD_ITEM_ONE_FRAME && initTalkItemListIndex < msgItemDataList.Count)
		{
			MsgItemData data = msgItemDataList[initTalkItemListIndex];
			uiNoticeBoardMsgWindow.addNameMessage(false, data.Name, data.Msg);

			addItemIdx++;
			initTalkItemListIndex++;
		}

		if (msgItemDataList.Count == initTalkItemListIndex)
		{
			SetState(UpdateState.Viewing);
		}
	}

	private void EndLoadState()
	{
		fieldContext.connectingIcon.Hide();
	}
	#endregion

	#region TalkState

	private void InitTalkState()
	{
		// On read-only boards the input bar stays hidden from Load onward.
		if (noticeBoardData.IsWrite)
		{
			legacyUiChatInputBar.gameObject.SetActive(true);
			SetChatInputState(UILogWindowController.CHATAREA_STATE.SHOWING_INPUTAREA);
		}
	}

	private void UpdateTalkState()
	{
		CheckPopupPush(null);
	}

	private void EndTalkState()
	{
		fieldContext.connectingIcon.Hide();

		if (noticeBoardData.IsWrite)
		{
			SetChatInputState(UILogWindowController.CHATAREA_STATE.SHOWING_INPUTAREA);
		}
	}

    /// <summary>
    /// Layout is recomputed because LocateObjects positions the bar differently while the keyboard
    /// is shown.
    /// </summary>
    private void onChangeStatus(UILogWindowController.ChangingChatStatus status)
    {
        legacyUiChatInputBar.SetStatus(status);

        LocateObjects();
    }

	#endregion

	#region WriteNameConfirmState

	private void InitWriteNameConfirmState()
	{
		if (uiPopupWindow != null)
		{
			uiPopupWindow.setDestroyImmediately();
		}

		// The popup's result is read by OnClickNameWriteConfirmPopup through CheckPopupPush.
		uiPopupWindow = UIPopupWindow.createNewPopupWindowWithNoYes(message.noticeBoardMessage.GetMessage(2), message.noticeBoardMessage.GetMessage(3), message.commonMessage.GetMessage(103), message.commonMessage.GetMessage(102));
		addOptionalUIAndInstantiate(uiPopupWindow);

	}

	private void UpdateWriteNameConfirmState()
	{
		CheckPopupPush(OnClickNameWriteConfirmPopup);
	}

	private void OnClickNameWriteConfirmPopup(int result)
	{
		// Result 1 shows the name; any other button posts anonymously.
		bool isDispName = (result == 1);
		fieldContext.sendBuffer.SendNoticeBoardPost(noticeBoardData.id, inputText, isDispName);

		SetState(UpdateState.SendMsgResultWait);
	}

	private void EndWriteNameConfirmState()
	{
		// do nothing.
	}

	#endregion

	#region SendMsgResultWaitState

	private void InitSendMsgResultWaitState()
	{
		fieldContext.connectingIcon.Show();
	}

	/// <summary>
	/// Leaving this state depends only on OnRecvNoticeBoardPostEvent.
	/// </summary>
	private void UpdateSendMsgResultWateState()
	{
		// do nothing.
	}

	private void EndSendMsgResultWaitState()
	{
		fieldContext.connectingIcon.Hide();
	}

	#endregion

	#endregion

	#region RecieveEvent

	public void OnRecvNoticeBoardGetLogEvent(NoticeBoardGetLogEvent packet)
	{
		// Only stores the list; the items reach the window when UpdateLoadState runs
		// AddLogItemGradually.
		OnRecieveMsgList(packet.Texts);
	}

	public void OnRecvNoticeBoardPostEvent(NoticeBoardPostEvent packet)
	{
		switch (packet.Result)
		{
			case NoticeBoardPostEvent.ResultEnum.Success:
				OnSendMsgSuccess(packet.Text);
				break;



			// Any result other than Success is handled as a failed post.
			default:
				OnSendMsgFail(packet.Result);
				break;
		}
	}


	#endregion


	private void OnRecieveMsgList(NoticeBoardTextParameter[] _paramAry)
	{
		// Walks the array backwards, so [A, B, C] is stored as C, B, A and AddMessage appends
		// newer posts after them.
		for (int i = _paramAry.Length - 1; 0 <= i; i--)
		{
			NoticeBoardTextParameter param = _paramAry[i];
			msgItemDataList.Add(new MsgItemData(param));
		}

		// Setting 0 switches on IsAddLogItemGradually.
		initTalkItemListIndex = 0;
	}

	private void OnPlayerInputText(string _text)
	{
		// Ignored outside Viewing and while any popup is open.
		if (!IsCloseOk())
		{
			return;
		}

		if (uiPopupWindow != null)
		{
			// ポップアップ出てたらなんか書かれても困るので
			return;
		}

		// Trailing characters are trimmed before the NG word check and the post.
		_text = CharCode.TrimEnd(_text);

		//自分のコメントが残ってたらはじく
		if (IsCotainMySpeech(msgItemDataList))
		{
			DispAttentionAlreadyWrite();
			return;
		}

		// NGワードが含まれているか？
		if (!NgWord.CheckNgWord(_text))
		{
			DispNGWordPopup(_text);
			return;
		}

		inputText = _text;

		// Select asks through a popup; otherwise only ForceDisp shows the name, and any other
		// setting posts without it.
		if (noticeBoardData.NameDisp == NoticeBoardData.NameDispSetting.Select)
		{
			SetState(UpdateState.WriteNameConfirm);
		}
		else
		{
			bool isDispName = (noticeBoardData.NameDisp == NoticeBoardData.NameDispSetting.ForceDisp);
			fieldContext.sendBuffer.SendNoticeBoardPost(noticeBoardData.id, inputText, isDispName);
			SetState(UpdateState.SendMsgResultWait);
		}
	}

	private void DispAttentionAlreadyWrite()
	{
		if (uiPopupWindow != null)
		{
			uiPopupWindow.setDestroyImmediately();
		}
		uiPopupWindow = UIPopupWindow.createNewPopupWindowWithOK(message.noticeBoardMessage.GetMessage(6), message.noticeBoardMessage.GetMessage(7), message.commonMessage.GetMessage(101));
		addOptionalUIAndInstantiate(uiPopupWindow);
	}

	private void DispNGWordPopup(string _ngText)
	{
		if (uiPopupWindow != null)
		{
			uiPopupWindow.setDestroyImmediately();
		}

		// The field message text has the common message 151 text replaced by the input after
		// NgWord.DeleteNGWord.
		string msg = TextUtil.Replace(
			message.fieldMessage.GetMessage(1),
			message.commonMessage.GetMessage(151),
			NgWord.DeleteNGWord(_ngText));
		uiPopupWindow = UIPopupWindow.createNewPopupWindowWithOK(string.Empty, msg, message.commonMessage.GetMessage(101));

		addOptionalUIAndInstantiate(uiPopupWindow);
	}

	private void OnSendMsgSuccess(NoticeBoardTextParameter _param)
	{
		AddMessage(_param);
		SetState(UpdateState.Viewing);
	}

	private void OnSendMsgFail(NoticeBoardPostEvent.ResultEnum _res)
	{
		if (uiPopupWindow != null)
		{
			uiPopupWindow.setDestroyImmediately();
		}
		uiPopupWindow = UIPopupWindow.createNewPopupWindowWithOK(message.noticeBoardMessage.GetMessage(6), message.noticeBoardMessage.GetMessage(8), message.commonMessage.GetMessage(101));
		addOptionalUIAndInstantiate(uiPopupWindow);
		// Back in Viewing, CheckPopupPush(null) dismisses this popup when a button is pressed.
		SetState(UpdateState.Viewing);
	}

	private void AddMessage(NoticeBoardTextParameter _param)
	{
		msgItemDataList.Add(new MsgItemData(_param));
		// The list keeps at most LogMax items by dropping the oldest at index 0; the log window
		// still receives the new line.
		if (noticeBoardData.LogMax < msgItemDataList.Count)
		{
			msgItemDataList.RemoveAt(0);
		}
		uiNoticeBoardMsgWindow.addNameMessage(false, _param.Name, _param.Text);
	}

	private void SetChatInputState(UILogWindowController.CHATAREA_STATE _state)
	{
		LocateObjects();
	}

	private void CheckPopupPush(Action<int> _pushAct)
	{
		if (uiPopupWindow != null)
		{
			int res = uiPopupWindow.getResult();
			// -1 means no button has been pressed; once one is, the callback runs first, then the
			// popup is destroyed and the field cleared, which lets input resume.
			if (res != -1)
			{
				if (_pushAct != null)
				{
					_pushAct(res);
				}
				uiPopupWindow.setDestroyImmediately();
				uiPopupWindow = null;
			}
		}
	}

	private bool IsCotainMySpeech(List<MsgItemData> _list)
	{
		// True if any stored item is the player's own.
		for (int i = 0; i < msgItemDataList.Count; ++i)
		{
			if (msgItemDataList[i].IsPlayer)
			{
				return true;
			}
		}

		return false;
	}
}
}
