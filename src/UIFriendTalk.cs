/*
 * Friend chat window: it loads a friend's recent messages, shows them with date separators, and
 * sends the player's typed messages. Init clears the view and starts the Load state, which
 * requests up to 100 unread messages. It then tops the log up with older messages and with
 * messages pushed while loading, and adds the built items over several frames. After that it
 * switches to the Talk state, which shows the input bar and adds each pushed message as it
 * arrives. Server replies arrive through OnRecieveTalkMsgList and the On...Fail methods, and
 * closing marks the conversation read before invoking OnCloseAct.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Briletro
{
	public class UIFriendTalk : UIBase
	{
		/// <summary>
		/// Date separator items carry this value in place of a talk ID.
		/// </summary>
		private const int INIT_TALK_HIS_ADD_INVALID_INDEX = -1;		// ログの追加にインデックスは使用していない
		private const int TALK_HIS_MAX = 100;						// トークログは100件まで表示する
		private const int TALK_WINDOW_ITEM_MAX = 100;
		/// <summary>
		/// Also reused in LocateObjects as a horizontal offset for the log window.
		/// </summary>
		private const int INIT_ADD_ITEM_ONE_FRAME = 10;				// 1フレームに追加する件数(ログ一括追加でフリーズする現象を解消する為、アイテム追加を分散して行うように変更)

		private const int EditMaxLength = 30;

		private UIFriendMessageLogWindow uiFriendTalkWindow;

		private UIPopupWindow uiPopupWindow;

		private UIBackInfo uiBackInfo;

		// Chat用の入力バー
		private LegacyUIChatInputBar legacyUiChatInputBar;

		/// <summary>
		/// Must be assigned through OnCloseAct before Close is called, because OnClose invokes it
		/// with no null check.
		/// </summary>
		public delegate void CloseActCallback();
		private CloseActCallback onCloseAct;
		public CloseActCallback OnCloseAct
		{
			set { onCloseAct = value; }
		}

		private List<UIFriendTalkData> talkHistoryList;

		private int partnerID;
		private int friendID;
		private string friendName;

		private UIStateMachine stateMachine;

		public enum UpdateState
		{
			Load,
			Talk,
		}

		private FriendTalkParamData friendTalkParamData;

		/// <summary>
		/// Handler for the next message-list reply; it is switched between the unread and past-log
		/// handlers while loading and is null outside Load, so late replies are dropped.
		/// </summary>
		private Action<FriendTalkParam[]> onRecieveMsgList;

		/// <summary>
		/// Index of the next log item to add gradually: -1 while waiting for server data, then
		/// counts up from 0 through initTalkItemDataList.
		/// </summary>
		private int initTalkItemListIndex;
		private bool IsAddLogItemGradually
		{
			get	{ return 0 < initTalkItemListIndex;	}
		}
		private List<UIFriendTalkItemData> initTalkItemDataList;

		private FieldMessageResource message;
		private FieldContext fieldContext;
		private FieldMain field;

		private UnityEngine.RectTransform _rectTransform;
		private LegacyUIMenuWindow _window;

		private float uiSideMenuWidth;

		public UIFriendTalk(UICanvas _canvas,
							UIBackInfo _uiBackInfo,
							FieldMessageResource _message,
							FieldContext _fieldContext,
							FieldMain _field,
							float uiSideMenuWidth)
			: base(_canvas)
		{

			uiBackInfo = _uiBackInfo;

			message = _message;
			fieldContext = _fieldContext;
			field = _field;
			this.uiSideMenuWidth = uiSideMenuWidth;

			talkHistoryList = new List<UIFriendTalkData>();
			initTalkItemDataList = new List<UIFriendTalkItemData>();

			friendTalkParamData = GlobalData.userData.friendTalkParamData;

			stateMachine = new UIStateMachine();
			stateMachine.Add((int)UpdateState.Load, InitLoadState, UpdateLoadState, EndLoadState);
			stateMachine.Add((int)UpdateState.Talk, InitTalkState, UpdateTalkState, EndTalkState);

			return;
		}

		protected override void createObjects()
		{
			GameObject canvasObj = new GameObject("FriendTalk");

			canvasObj.transform.SetParent(uiCanvas.canvasTransform, false);

			_rectTransform = canvasObj.AddComponent<RectTransform>();
			_rectTransform.SetAnchor(RectTransformAnchor.AllStrech);
			_rectTransform.offsetMin = UnityEngine.Vector2.zero;
			_rectTransform.offsetMax = UnityEngine.Vector2.zero;

			_window = new LegacyUIMenuWindow(_rectTransform);

			UnityEngine.RectTransform menuTransform = _window.GetRectTransform();
			menuTransform.SetAnchor(RectTransformAnchor.Center);
			menuTransform.position = UnityEngine.Vector2.zero;
			_window.SetSize(488,636);
			_window.CreateButtons(1);
			_window.SetButton(0, LegacyUIMenuWindow.ButtonType.Cancel, message.friendListMenuMessage.GetMessage(2001));
			_window.SetButtonSize(0, 132);
			_window.SetButtonPosition(0, -147.0f);

			uiFriendTalkWindow = new UIFriendMessageLogWindow(uiCanvas, TALK_WINDOW_ITEM_MAX, message.fieldMessage);
			addOptionalUIAndInstantiate(uiFriendTalkWindow);

			// 入力バー
			GameObject uiChatBarObj = new GameObject("InputBar");
			// The input bar is parented to canvas 19 below, not to this window's root, so it has
			// to be destroyed and hidden separately.
			legacyUiChatInputBar = uiChatBarObj.AddComponent<LegacyUIChatInputBar>();
			UnityEngine.RectTransform chatBarTransform = uiChatBarObj.AddComponent<RectTransform>();
			legacyUiChatInputBar.Initialize(uiCanvas, 
											this.message.fieldMessage,
											chatBarTransform
											);
			legacyUiChatInputBar.SetEditLength(EditMaxLength);
			legacyUiChatInputBar.SetDisplayLength(EditMaxLength);

			chatBarTransform.SetAnchor(RectTransformAnchor.BottomStrech);
			chatBarTransform.sizeDelta = UnityEngine.Vector2.zero;
			chatBarTransform.anchoredPosition = UnityEngine.Vector2.zero;

			legacyUiChatInputBar.OnAddTextAct = OnPlayerInputText;
			legacyUiChatInputBar.OnChangeStatus = onChangeStatus;
			legacyUiChatInputBar.EnableChatRangeButton = false;
			legacyUiChatInputBar.EnaleChatEmotionButton = false;

			var canvas = UICanvasManager.getInstance().getCanvas(19);
			uiChatBarObj.transform.SetParent(canvas.canvasTransform, false);

			LocateObjects();
		}

		protected override void afterInstantiateOrResume(bool instantiate)
		{
			base.afterInstantiateOrResume(instantiate);
			if(!instantiate)
			{
				// On resume, undoes what afterCalledSetSuspendOrSetDestroy did on suspend; the
				// input bar is not touched by either method.
				_window.GetButton(0).SetEnableControl(true);
				_rectTransform.gameObject.SetActive(true);
			}
		}

		protected override void afterCalledSetSuspendOrSetDestroy(bool suspend)
		{
			if(suspend)
			{
				_window.GetButton(0).SetEnableControl(false);
				_rectTransform.gameObject.SetActive(false);
			}
		}

		// -------------------------
		// InputBarのイベント
		private void onChangeStatus(UILogWindowController.ChangingChatStatus status)
		{
			legacyUiChatInputBar.SetStatus(status);
			// The keyboard status changes the input bar's vertical position, so the layout is
			// recomputed.
			LocateObjects();
		}

		public void SetActiveChatInputBar(bool isActive)
		{
			legacyUiChatInputBar.gameObject.SetActive(isActive);
		}
		
		/// <summary>
		/// Call after the objects exist, because it uses _window, the log window and the input bar.
		/// It restarts loading from scratch for the given friend.
		/// </summary>
		public void Init(int _partnerID, int _friendID, string _friendName)
		{
			partnerID = _partnerID;
			friendID = _friendID;
			friendName = _friendName;

			// フレンド名を設定
			_window.SetTitle(friendName);

			uiFriendTalkWindow.deleteAllMessage();

			LocateObjects();

			legacyUiChatInputBar.ClearText();

			SetState(UpdateState.Load);

			return;
		}

		public override void CalledChangedScreenSize()
		{
			if(getSuspendFlag() == false)
			{
				LocateObjects();
			}

			return;
		}

		/// <summary>
		/// Positions the input bar, the menu window and the log window from the canvas edges, the
		/// side-menu width and the screen orientation.
		/// </summary>
		private void LocateObjects()
		{
			//TOP Navigationによる位置補正
			int topOffset = (int)uiCanvas.getCoords().getLeftX();
			int rightOffset = -(int)uiCanvas.getCoords().getRightX();
			int bottomOffset = (int)uiCanvas.getCoords().getBottomY();

			// MessageLogLayoutは余白以外をCover表示しているため、BaseLayoutが画面の一番下にある。
			Vector2 InputBarPos = legacyUiChatInputBar.GetStatus() == UILogWindowController.ChangingChatStatus.ShowingKeyboard ?
										new UnityEngine.Vector2(-UIChatLogDefine.CHAT_LOG_WINDOW_BACKGROUND_IMAGE_SIZE_X + 48 + rightOffset, UIChatLogDefine.CHAT_BAR_PARENT_MARGIN_BOTTOM + legacyUiChatInputBar.KeyboardHeight + bottomOffset) :
										new UnityEngine.Vector2(-UIChatLogDefine.CHAT_LOG_WINDOW_BACKGROUND_IMAGE_SIZE_X + 48 + rightOffset, UIChatLogDefine.CHAT_BAR_PARENT_MARGIN_BOTTOM + bottomOffset);
			legacyUiChatInputBar.SetAnchoredPosition(InputBarPos);

			//位置補正
			float winPosX = _window.GetSize().x / 2 + uiSideMenuWidth - 5;
			// Landscape places the window from the canvas bottom offset, while portrait uses a
			// fixed 560 shift; the log window below uses the same split.
			float winPosY = Hardware.IsLandscape() ? _window.GetSize().y / 2 - 3 + bottomOffset : _window.GetSize().y / 2 + 560;
			_window.SetPosition(winPosX + topOffset, winPosY);

			uiFriendTalkWindow.setPosition((int)uiSideMenuWidth + INIT_ADD_ITEM_ONE_FRAME + topOffset,
				Hardware.IsLandscape() ? UIGlobal.uiScreen.getBottomYFull() - 636 - bottomOffset : UIGlobal.uiScreen.getBottomYFull() - 636 - 560);

			return;
		}

		protected override void destroyObjects()
		{
			if(_rectTransform != null)
			{
				UnityEngine.Object.DestroyImmediate(_rectTransform.gameObject);
				_rectTransform = null;

				// The input bar lives under a different canvas, so it is released and destroyed on
				// its own after the root is gone.
				legacyUiChatInputBar.Release();
				UnityEngine.Object.DestroyImmediate(legacyUiChatInputBar.transform.gameObject);
			}

			return;
		}

		protected override void updateNormal()
		{
			stateMachine.Update();

			return;
		}
		
		private void SetState(UpdateState state)
		{
			stateMachine.SetState((int)state);

			return;
		}

		// Init
		private void InitLoadState()
		{
			// -1 stops UpdateLoadState from adding items until the message lists have arrived.
			initTalkItemListIndex = -1;

			talkHistoryList.Clear();

			fieldContext.connectingIcon.Show();
			// The input bar stays hidden for the whole Load state; InitTalkState shows it again.
			legacyUiChatInputBar.gameObject.SetActive(false);

			fieldContext.sendBuffer.SendFriendUnreadLog(friendID, 100);

			onRecieveMsgList = OnRecieveUnReadMsgList;

			return;
		}

		private void OnRecieveUnReadMsgList(FriendTalkParam[] _talkParamAry)
		{
			// Local-to-UTC offset, used to turn the server's message times into display dates.
			long diff = TimeUtil.GetUtcTimeOffset(uiBackInfo.dateTimeNow);

			if(_talkParamAry != null)
			{
				for(int i = 0; i < _talkParamAry.Length; i++)
				{
					FriendTalkParam talkParam = _talkParamAry[i];
					AddTalkHistory(talkParam, diff);
				}
			}

			// Fewer than 100 messages so far: request older ones up to the gap, ending at the
			// earliest loaded message's time converted back to UTC, or the current UTC time if
			// nothing was loaded. For example, 30 unread messages lead to a request for 70 past
			// ones.
			if(talkHistoryList.Count < TALK_HIS_MAX)
			{
				long pastLogTalkTime = 0 < talkHistoryList.Count ? TimeUtil.LocalTime2UtcTime(talkHistoryList[0].MsgDate.Ticks, diff) : DateTime.UtcNow.Ticks;
				fieldContext.sendBuffer.SendFriendPastLog(friendID, pastLogTalkTime, TALK_HIS_MAX - talkHistoryList.Count);
				onRecieveMsgList = OnRecievePastLogMsgList;
			}
			else
			{
				// Already full, so the past-log step is finished at once with an empty list, which
				// still drains pushed messages and builds the items.
				OnRecievePastLogMsgList(new FriendTalkParam[]{});
			}

			return;
		}

		private void OnRecievePastLogMsgList(FriendTalkParam[] _talkParamAry)
		{
			long diff = TimeUtil.GetUtcTimeOffset(uiBackInfo.dateTimeNow);
			
			for(int i = 0; i < _talkParamAry.Length; i++)
			{
				FriendTalkParam talkParam = _talkParamAry[i];

				// Past logs can overlap the unread batch, so any talk ID already in the history is
				// skipped.
				if(IsContainHistoryList(talkParam.TalkId, talkHistoryList) == false)
				{
					AddTalkHistory(talkParam, diff);
				}
			}

			// Drains messages that were pushed for this friend while loading, skipping any that
			// are already in the history.
			while(true)
			{
				FriendTalkParam talkParam = friendTalkParamData.PopData(friendID);
				if(talkParam == null)
				{
					break;
				}

				if(IsContainHistoryList(talkParam.TalkId, talkHistoryList) == false)
				{
					AddTalkHistory(talkParam, diff);
				}
			}

			field.UpdateFriendUnreadMsg(friendID, 0);

			// Setting the index to 0 starts the gradual add in UpdateLoadState on the next frame.
			initTalkItemListIndex = 0;
			initTalkItemDataList = CreateTalkItemData(talkHistoryList);

			return;
		}

		// Update
		private void UpdateLoadState()
		{
			// Any answer to a popup during Load, such as a failed log request, abandons loading
			// and moves to Talk.
			CheckPopupPush(OnPushLoadFailPopup);

			if(-1 < initTalkItemListIndex)
			{
				AddLogItemGradually();
			}

			return;
		}

		private void OnPushLoadFailPopup(int _res)
		{
			SetState(UpdateState.Talk);
			return;
		}

		/// <summary>
		/// Adds up to 10 items per frame. For example, with 25 items, frames add 0–9, then 10–19,
		/// then 20–24; the index reaches 25 and the state becomes Talk. An empty list switches on
		/// the first call.
		/// </summary>
		private void AddLogItemGradually()
		{
			for(int i = 0; i < INIT_ADD_ITEM_ONE_FRAME; i++)
			{
				if(initTalkItemListIndex < initTalkItemDataList.Count)
				{
					UIFriendTalkItemData itemData = initTalkItemDataList[initTalkItemListIndex];
					AddTalkWindow(itemData);
				}
				else
				{
					break;
				}
				initTalkItemListIndex++;
			}

			if(initTalkItemDataList.Count == initTalkItemListIndex)
			{
				SetState(UpdateState.Talk);
			}

			return;
		}
		
		// End
		private void EndLoadState()
		{
			onRecieveMsgList = null;

			fieldContext.connectingIcon.Hide();
			// Also hides the connecting icon and clears pending items, so Load can end early from
			// a popup without later frames adding leftovers.
			initTalkItemDataList.Clear();

			return;
		}

		// Init
		private void InitTalkState()
		{
			legacyUiChatInputBar.gameObject.SetActive(true);
			SetChatInputState(UILogWindowController.CHATAREA_STATE.SHOWING_INPUTAREA);
			return;
		}

		// Update
		private void UpdateTalkState()
		{
			CheckPopupPush(null);
			// Each pushed message is added and the friend's unread count is reset, so nothing
			// builds up as unread while the chat is open.
			CheckRecievePushMsg();

			return;
		}

		private void CheckRecievePushMsg()
		{
			while(true)
			{
				FriendTalkParam talkParam = friendTalkParamData.PopData(friendID);
				if(talkParam == null)
				{
					break;
				}

				long diff = TimeUtil.GetUtcTimeOffset(uiBackInfo.dateTimeNow);
				OnRecieveMsg(talkParam, diff);

				field.UpdateFriendUnreadMsg(friendID, 0);
			}

			return;
		}
		
		// End
		private void EndTalkState()
		{
			fieldContext.connectingIcon.Hide();

			SetChatInputState(UILogWindowController.CHATAREA_STATE.SHOWING_INPUTAREA);
			return;
		}
		

		/// <summary>
		/// Returns false outside Talk, so the window cannot be closed during loading; in Talk,
		/// either the cancel button or the back key closes it.
		/// </summary>
		public bool GetPushedFlagCloseButton()
		{
			// Talk中以外ははじく
			if(stateMachine.CurrentState != (int)UpdateState.Talk)
			{
				return false;
			}

			return _window.GetButton(0).GetPushedFlag() || KeyConfig.ActionBackDown();
		}

		public void Close()
		{
			// 効果音再生
			SoundManager.PlaySE(1004);

			OnClose();
		}

		/// <summary>
		/// フレンドトークメッセージを受信してウインドウを追加する
		/// </summary>
		private void OnRecieveMsg(FriendTalkParam _param, long diff)
		{
			UIFriendTalkData data = new UIFriendTalkData(_param, diff);
			// Compared against the last history entry before the new message is added, so a date
			// separator appears when the day changes or the log is empty.
			if(IsAddDateItem(talkHistoryList, data))
			{
				// ログを追加する前に日付のアイテムも追加しておく
				AddTalkWindow(CreateDateItemData(data.MsgDate));
			}

			// トークログを追加
			AddTalkHistory(data);
			
			// ウィンドウに追加
			UIFriendTalkItemData itemData = ConversionFriendTalkItemData(data);

			AddTalkWindow(itemData);

			return;
		}

		private void OnPlayerInputText(string _text)
		{
			// Input is ignored while any popup is open.
			if(uiPopupWindow != null)
			{
				// ポップアップが開いていたら処理しない
				return;
			}
			_text = CharCode.TrimEnd(_text);
			// Text that fails the word check is not sent; instead, a popup shows it with the
			// blocked words removed.
			if(NgWord.CheckNgWord(_text) == false)
			{
				if(uiPopupWindow != null)
				{
					uiPopupWindow.setDestroyImmediately();
				}

				string str = TextUtil.Replace(message.fieldMessage.GetMessage(1),
					message.commonMessage.GetMessage(151), NgWord.DeleteNGWord(_text));
				uiPopupWindow = UIPopupWindow.createNewPopupWindowWithOK(
					message.fieldMessage.GetMessage(1909), str, message.commonMessage.GetMessage(101));
				addOptionalUIAndInstantiate(uiPopupWindow);
				return;
			}

			fieldContext.sendBuffer.SendFriendTalk(friendID, partnerID, _text);

			return;
		}

		public void OnTalkFail(int _friendID, FriendResponse _res)
		{
			// Only reported while chatting with this friend; failures for another friend or during
			// loading are ignored.
			if(stateMachine.CurrentState != (int)UpdateState.Talk || _friendID != friendID)
			{
				return;
			}

			if(uiPopupWindow != null)
			{
				uiPopupWindow.setDestroyImmediately();
			}
			uiPopupWindow = UIPopupWindow.createNewPopupWindowWithOK(
				message.fieldMessage.GetMessage(1909), message.fieldMessage.GetMessage(1914), message.commonMessage.GetMessage(101));
			addOptionalUIAndInstantiate(uiPopupWindow);

			return;
		}

		/// <summary>
		/// Shown in any state. If it appears during Load, answering it moves the window to Talk
		/// through OnPushLoadFailPopup.
		/// </summary>
		public void OnPastLogReqFail(int _friendID, FriendResponse _res)
		{
			if(uiPopupWindow != null)
			{
				uiPopupWindow.setDestroyImmediately();
			}
			uiPopupWindow = UIPopupWindow.createNewPopupWindowWithOK(
				message.fieldMessage.GetMessage(1909), message.fieldMessage.GetMessage(1915), message.commonMessage.GetMessage(101));
			addOptionalUIAndInstantiate(uiPopupWindow);

			return;
		}

		public void OnUnreadLogReqFail(int _friendID, FriendResponse _res)
		{
			if(uiPopupWindow != null)
			{
				uiPopupWindow.setDestroyImmediately();
			}
			uiPopupWindow = UIPopupWindow.createNewPopupWindowWithOK(
				message.fieldMessage.GetMessage(1909), message.fieldMessage.GetMessage(1915), message.commonMessage.GetMessage(101));
			addOptionalUIAndInstantiate(uiPopupWindow);

			return;
		}

		public void OnRecieveTalkMsgList(FriendTalkParam[] _talkMsgAry)
		{
			if(onRecieveMsgList != null)
			{
				onRecieveMsgList(_talkMsgAry);
			}

			return;
		}
		
		private void OnClose()
		{
			fieldContext.sendBuffer.SendFriendMakeAlreadyRead(friendID);
			onCloseAct();

			return;
		}

		private void AddTalkHistory(FriendTalkParam _param, long diff)
		{
			AddTalkHistory(new UIFriendTalkData(_param, diff));
		}

		/// <summary>
		/// After each add, an entry over 100 removes index 0 and then sorts by talk ID. Index 0 is
		/// the lowest entry from the previous sort, so the new message is never the one dropped.
		/// </summary>
		private void AddTalkHistory(UIFriendTalkData _data)
		{
			talkHistoryList.Add(_data);
			if(TALK_HIS_MAX < talkHistoryList.Count)
			{
				// トークログの表示上限を超えていたら、古いトークログを削除
				talkHistoryList.RemoveAt(0);
			}
			talkHistoryList.Sort(UIFriendTalkSort.CompareByTalkIdAsc);

			return;
		}

		/// <summary>
		/// Scans from the end and stops at the first lower ID, which relies on the list being kept
		/// in ascending talk-ID order. For example, with IDs 3, 5 and 9 and a search for 7, it
		/// skips 9, sees 5 &lt; 7 and returns false.
		/// </summary>
		private bool IsContainHistoryList(Int64 _searchTalkID, List<UIFriendTalkData> _list)
		{
			for(int i = _list.Count - 1; 0 <= i; i--)
			{
				UIFriendTalkData searchData = _list[i];
				if(searchData.TalkID == _searchTalkID)
				{
					return true;
				}
				else if(searchData.TalkID < _searchTalkID)
				{
					return false;
				}
			}

			return false;
		}

		private void AddTalkWindow(UIFriendTalkItemData _data)
		{
			bool IsPlayer = (_data.PersonKind == UIFriendTalkItemData.TalkPersonKind.Player);
			// MPNのトークリストと同じくオンラインidを使用していないため、初期化のままにする。
			string onlineID = String.Empty;

			switch(_data.ItemKind)
			{
			case UIFriendTalkItemData.TalkItemKind.Date:
				uiFriendTalkWindow.addTime(_data.Msg);
				break;
			case UIFriendTalkItemData.TalkItemKind.Stamp:
				uiFriendTalkWindow.addStamp(IsPlayer, onlineID, _data.StampID);
				break;
			case UIFriendTalkItemData.TalkItemKind.Msg:
				uiFriendTalkWindow.addMessage(IsPlayer, onlineID, _data.Msg);
				break;
			}

			return;
		}

		/// <summary>
		/// Builds display items in history order and inserts a date item before the first message
		/// and at every day change. For example, messages A1 and A2 on one day and B1 on the next
		/// become [date A, A1, A2, date B, B1].
		/// </summary>
		private List<UIFriendTalkItemData> CreateTalkItemData(List<UIFriendTalkData> _historyList)
		{
			List<UIFriendTalkItemData> itemList = new List<UIFriendTalkItemData>();
			for(int i = 0; i < _historyList.Count; i++)
			{
				UIFriendTalkData talkData = _historyList[i];
				if(i == 0)
				{
					// 最初の要素のときはリストの前に日付の要素を挿入
					itemList.Add(CreateDateItemData(talkData.MsgDate));
				}
				else if(TimeUtil.IsDiffDate(_historyList[i - 1].MsgDate, talkData.MsgDate))
				{
					// 前の要素と日付が違ったらリストの前に日付の要素を挿入
					itemList.Add(CreateDateItemData(talkData.MsgDate));
				}

				UIFriendTalkItemData itemData = ConversionFriendTalkItemData(talkData);
				itemList.Add(itemData);
			}

			return itemList;
		}

		private UIFriendTalkItemData ConversionFriendTalkItemData(UIFriendTalkData _data)
		{
			// Treats the message as a stamp when its text parses as a stamp command; otherwise it
			// stays a plain message with stamp ID 0.
			StampData stamp = TextUtil.TextCommandAnalysisForStamp(_data.Msg, GlobalData.masterStampData);

			UIFriendTalkItemData.TalkItemKind itemKind = UIFriendTalkItemData.TalkItemKind.Msg;
			int stampID = 0;
			if(stamp != null)
			{
				// The player's own stamp command is shown as a stamp only if it is unlocked;
				// otherwise the raw text is shown as a message.
				if(_data.IsPlayer)
				{
					// プレイヤスタンプ需要の場合アンロックされているなら
					if(GlobalData.userData.usableStampData.IsStampUnlock(stamp))
					{
						itemKind = UIFriendTalkItemData.TalkItemKind.Stamp;
						stampID = stamp.id;
					}
				}
				else
				{
					// 送られてきた場合はそのまま表示。他の人のアンロック状況は分からないので。
					itemKind = UIFriendTalkItemData.TalkItemKind.Stamp;
					stampID = stamp.id;
				}
			}

			UIFriendTalkItemData.TalkPersonKind personKind = GetTalkPersonKind(_data.IsPlayer);

			return new UIFriendTalkItemData(_data.TalkID, _data.Msg, stampID, itemKind, personKind);
		}

		private UIFriendTalkItemData CreateDateItemData(DateTime _msgDate)
		{
			return new UIFriendTalkItemData(INIT_TALK_HIS_ADD_INVALID_INDEX, TextUtil.GetDateString(uiBackInfo.dateTimeNow, _msgDate, message.fieldMessage), 0,
					UIFriendTalkItemData.TalkItemKind.Date, UIFriendTalkItemData.TalkPersonKind.System);
		}

		private UIFriendTalkItemData.TalkPersonKind GetTalkPersonKind(bool _isPlayer)
		{
			if(_isPlayer)
			{
				return UIFriendTalkItemData.TalkPersonKind.Player;
			}
			else
			{
				return UIFriendTalkItemData.TalkPersonKind.Friend;
			}
		}

		/// <summary>
		/// The state argument is not used; only the layout is recomputed.
		/// </summary>
		private void SetChatInputState(UILogWindowController.CHATAREA_STATE _state)
		{
			LocateObjects();

			return;
		}

		private bool IsAddDateItem(List<UIFriendTalkData> _historyList, UIFriendTalkData _data)
		{
			if(_historyList.Count == 0 || TimeUtil.IsDiffDate(_historyList[_historyList.Count - 1].MsgDate, _data.MsgDate))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Polls the open popup. A result of -1 means unanswered; any other value runs the optional
		/// callback, then destroys the popup and clears the field so new popups can open.
		/// </summary>
		private void CheckPopupPush(Action<int> _pushAct)
		{
			if(uiPopupWindow != null)
			{
				int res = uiPopupWindow.getResult();
				if(res != -1)
				{
					if(_pushAct != null)
					{
						_pushAct(res);
					}
					uiPopupWindow.setDestroyImmediately();
					uiPopupWindow = null;
				}
			}

			return;
		}
	}
}
