/*
 * Shows queued server and client notices as one line of text scrolling right to left across the
 * top of the canvas, over a thin background strip, and copies each new notice to the log window.
 * AddServerMessage queues or replaces entries and starts display if nothing is scrolling. Update
 * moves the text every frame; once the text has passed its estimated width, NextServerMessage
 * picks the next entry round-robin. Expiry is judged against a clock value cached from
 * DateTime.Now every 60 unscaled seconds, plus unscaled time measured from _nextSyncTime.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace Briletro
{
    public class UIInformationMessage : IServerMessage
    {
        private const long TicksPerSecond = TimeSpan.TicksPerSecond;
        /// <summary>
        /// 300 seconds in ticks (300 × 10,000,000), given to server system notices the first time
        /// they are shown.
        /// </summary>
        private const long AnnounceShowTicks = TicksPerSecond * 300;
        /// <summary>
        /// Seconds of unscaled time between refreshes of _dateTimeNow.
        /// </summary>
        private const float syncTime = 60f;

        private FieldContext _fieldContext;
        private UICanvas _uiCanvas;
        private CustomText _messageText = null;
        private LegacyUIRawImage _backImage;
        /// <summary>
        /// Estimated pixel width of the current text; scrolling ends when the offset falls below
        /// its negative.
        /// </summary>
        private float _informationWidth;
        /// <summary>
        /// Current X of the text; it starts at screen width and falls by 240 per second.
        /// </summary>
        private float _informationOffset;

        private struct ServerMessage
        {
            public ServerMessageType serverMessageType;
            public string message;
            /// <summary>
            /// Zero means no end time yet, and NextServerMessage stamps one only for ServerSystem
            /// entries.
            /// </summary>
            public long showEndTicks;

            public ServerMessage(ServerMessageType serverMessageType, string message, long showEndTicks)
            {
                this.serverMessageType = serverMessageType;
                this.message = message;
                this.showEndTicks = showEndTicks;
            }
        }

        /// <summary>
        /// Entries stay queued after being shown and repeat in turn until they expire or an empty
        /// message of their type clears them.
        /// </summary>
        private List<ServerMessage> _serverMessageQueue = new List<ServerMessage>();
        /// <summary>
        /// Index of the entry to show next; it can run past the end after removals and is wrapped
        /// when read.
        /// </summary>
        private int _serverMessageIndex = 0;

        private readonly Color AnnounceTextColor = Color.yellow;
        private readonly Color DefaultTextColor = Color.white;

        /// <summary>
        /// Starts at 0, so the first Update refreshes the cached clock.
        /// </summary>
        private float _nextSyncTime = 0;
        private DateTime _dateTimeNow;

        //初期化
        public UIInformationMessage(UICanvas uiCanvas, FieldContext fieldContext, LegacyUICreator uiCreator)
        {
            _uiCanvas = uiCanvas;
            _fieldContext = fieldContext;


            //サーバー情報背景
            UnityEngine.Object resource;
            resource = UIResource.getResource(UIResource.NUM.LOGO_RES_START);

            _backImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
            _backImage.SetParent(uiCanvas.canvasTransform);
            _backImage.SetAnchor(RectTransformAnchor.Top);
            _backImage.SetImage(resource);
            _backImage.SetUVPixel(432, 264, 8, 24);
            // The strip spans the canvas width at 24 high, and LocateObjects keeps the width in
            // step with resizes.
            _backImage.SetSize(_uiCanvas.getWidth(), 24);
            _backImage.SetActive(false);

            //アナウンス告知文
            _messageText = uiCreator.CreateClipRectText();
            _messageText.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
            _messageText.alignment = TextAnchor.MiddleLeft;
            _messageText.transform.SetParent(uiCanvas.canvasTransform, false);
            _messageText.SetFontSize(22);
            _messageText.SetActive(false);

            // Seeds the cached clock that NextServerMessage adds elapsed time to.
            _dateTimeNow = DateTime.Now;
        }

        //終了処理
        public void Destroy()
        {
            // The text is removed by destroying its GameObject at once, and the background uses
            // its own Destroy.
            if (_messageText != null)
            {
                UnityEngine.Object.DestroyImmediate(_messageText.gameObject);
                _messageText = null;
            }

            if (_backImage != null)
            {
                _backImage.Destroy();
                _backImage = null;
            }
        }

        public void CalledChangedScreenSize()
        {
            LocateObjects();
        }

        public void SetActive(bool b)
        {
            // Turning on shows nothing while the text is empty. Turning off also pauses scrolling,
            // since Update only moves active text.
            if (b && (string.IsNullOrEmpty(_messageText.text) == false))
            {
                _backImage.SetActive(true);
                _messageText.SetActive(true);
            }
            else
            {
                _backImage.SetActive(false);
                _messageText.SetActive(false);
            }
        }

        //毎フレーム更新
        public void Update()
        {
            if (_messageText.IsActive() == true)
            {
                // Moves 240 units per second of scaled time. For example, on a 1280-wide screen a
                // 440-wide text scrolls 1720 units and leaves after about 7.2 seconds.
                _informationOffset -= Time.deltaTime * 240.0f;
                _messageText.SetPosition(_informationOffset, GetPositionY());

                //画面外に出たら消す
                if (_informationOffset < -_informationWidth)
                {
                    // Puts the next entry's text in place, or hides the ticker when the queue is
                    // empty.
                    NextServerMessage();
                }
            }

            // Unscaled time keeps the clock refresh running when the game's time scale changes.
            var currnetTime = Time.unscaledTime;
            if (currnetTime > _nextSyncTime)
            {
                _dateTimeNow = System.DateTime.Now;
                _nextSyncTime = currnetTime + syncTime;
            }

        }

        // メッセージ追加
        public void AddServerMessage(string message, ServerMessageType serverMessageType, long showEndTicks)
        {
            // Null or empty text clears every queued entry of that type, and the backward walk
            // keeps RemoveAt from shifting entries not yet checked. The text already on screen is
            // left as it is.
            if (string.IsNullOrEmpty(message) == true)
            {
                //キューの後ろからそのタイプのメッセージを消す
                for (int i = _serverMessageQueue.Count - 1; i >= 0; --i)
                {
                    if (_serverMessageQueue[i].serverMessageType == serverMessageType)
                    {
                        _serverMessageQueue.RemoveAt(i);
                    }
                }
                return;
            }

            var serverMessage = new ServerMessage(serverMessageType, message, showEndTicks);
            // Types not listed below are neither queued nor logged, but they still reach the idle
            // check at the end.
            switch (serverMessageType)
            {
                // System notices are appended even if the same text is already queued, so each one
                // takes its own turn.
                case ServerMessageType.ServerSystem:
                    _serverMessageQueue.Add(serverMessage);

                    AddLogMessage(message, ChatType.Announce);
                    break;
                // These types keep at most one entry: the first queued entry of the type is
                // replaced in place, keeping its queue position and taking the new end time, or
                // else the notice is appended.
                case ServerMessageType.ClientTutorial:
                case ServerMessageType.ClientSystem:
                case ServerMessageType.AssistantRequest:
                case ServerMessageType.CasinoNumbersInformation:
                    {
                        //重複するメッセージは最後のメッセージだけ残す
                        var count = _serverMessageQueue.Count;
                        var index = 0;
                        for (; index < count; ++index)
                        {
                            if (_serverMessageQueue[index].serverMessageType == serverMessageType)
                            {
                                _serverMessageQueue[index] = serverMessage;
                                break;
                            }
                        }
                        if (index == count)
                        {
                            _serverMessageQueue.Add(serverMessage);
                        }

                        AddLogMessage(message, ChatType.System);
                        break;
                    }
            }
            // Starts display only when nothing is scrolling; otherwise the new entry waits for its
            // turn.
            if (_messageText.IsActive() == false)
            {
                NextServerMessage();
            }
        }

        //位置とサイズを合わせる
        private void LocateObjects()
        {
            // Keeps the current height and only follows the canvas width.
            _backImage.SetSize(_uiCanvas.getWidth(), _backImage.GetSize().y);
            _backImage.SetPosition(0.0f, GetPositionY());
        }

        //次のメッセージ表示
        private void NextServerMessage()
        {
            if (_serverMessageQueue.Count > 0)
            {
                // Converts unscaled seconds to ticks through whole milliseconds: 1.5 s becomes
                // 1500 ms, then 15,000,000 ticks, which are added to the cached clock ticks.
                var elapsedTImeSecond = Time.unscaledTime - _nextSyncTime;
                var elapsedTicks = ((long)(elapsedTImeSecond * 1000)) * TimeSpan.TicksPerMillisecond;
                var currentTime = _dateTimeNow.Ticks + elapsedTicks;

                //サーバーからのメッセージは繰り返し表示
                if (_serverMessageIndex >= _serverMessageQueue.Count)
                {
                    // Running past the end restarts from the first entry, so the queue repeats.
                    _serverMessageIndex = 0;
                }

                var serverMessage = _serverMessageQueue[_serverMessageIndex];

                //表示終了時間がセットされていないならセットする
                if (serverMessage.showEndTicks == 0)
                {
                    // An entry without an end time is shown. A ServerSystem entry gets the
                    // computed time plus 300 s, written back because serverMessage is a copy of
                    // the struct. Other types left at 0 never expire.
                    if (serverMessage.serverMessageType == ServerMessageType.ServerSystem)
                    {
                        //表示終了時間をセット
                        serverMessage.showEndTicks = currentTime + AnnounceShowTicks;
                        _serverMessageQueue[_serverMessageIndex] = serverMessage;
                    }
                    ++_serverMessageIndex;
                }
                else
                {

                    //表示終了時間を過ぎていたら消す
                    if (serverMessage.showEndTicks <= currentTime)
                    {
                        // The expired entry is dropped and nothing is shown for it. The index
                        // now points at the following entry, which is shown in its place.
                        _serverMessageQueue.RemoveAt(_serverMessageIndex);
                        // The comparison is inclusive, so an entry whose end equals the computed
                        // time is dropped. The recursion repeats until a live entry is found or
                        // the queue is empty.
                        NextServerMessage();
                        return;
                    }
                    ++_serverMessageIndex;
                }

                SetServerMessage(serverMessage.message, serverMessage.serverMessageType);
            }
            else
            {
                // An empty queue hides the text and the strip.
                SetServerMessage(null, ServerMessageType.ServerSystem);
            }
            
        }

        //告知文の設定
        private void SetServerMessage(string str, ServerMessageType serverMessageType)
        {
            _messageText.text = str;
            if (string.IsNullOrEmpty(str))
            {
                _messageText.SetActive(false);
                _backImage.SetActive(false);
            }
            else
            {
                SetServerMessageStartPosition();
                _messageText.SetActive(true);
                _backImage.SetActive(true);

                // Scrolling starts from the right edge of the screen.
                _informationOffset = UIGlobal.uiScreen.getWidth();
                var stringLength = CharCode.GetStringLengthByte(str);
                // Width is estimated at half the 22 font size per byte, so a 40-byte string gives
                // 40 × 22 / 2 = 440.
                _informationWidth = ((stringLength * 22) / 2.0f);

                // メッセージタイプで表示色を変える
                if (serverMessageType == ServerMessageType.ServerSystem)
                {
                    _messageText.color = AnnounceTextColor;
                }
                else
                {
                    _messageText.color = DefaultTextColor;
                }
            }
        }

        //告知文の設定
        private void SetServerMessageStartPosition()
        {
            // Update overwrites this X with _informationOffset on the next frame.
            _messageText.SetPosition(_uiCanvas.getCoords().getWidth(), GetPositionY());
        }

        //ログウインドウにメッセージを追加
        private void AddLogMessage(string message, ChatType chatType)
        {
            // Logged once when the notice is added, not each time the ticker repeats it.
            _fieldContext.uiLogWindowController.AddMessage(0, message, chatType, ChatCategory.None, false, 0, 0.0f);
        }

        //表示位置Y座標の取得
        private float GetPositionY()
        {
            // The line sits 12 units below the negated canvas top Y, and both the text and the
            // strip use it.
            return -_uiCanvas.getCoords().getTopY() - 12.0f;
        }
    }
}
