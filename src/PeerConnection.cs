/*
 * Wraps a PhotonPeer behind its own connection state and a listener queue. The constructor starts
 * connecting at once. The owner then calls Receive or ReceiveBuffer, which dispatch incoming
 * commands into PeerHeardQueue and then turn the queued status codes into state changes and a
 * recorded disconnect cause. Send serializes a request packet and queues it reliably, and
 * FlushSendBuffer pushes the queued commands out. ReceiveBuffer also splits each event's byte
 * payload into length-prefixed frames for an EventPacketQueue. ErrorHasOccurred and GetErrorCode
 * both read disconnectCause, whose starting value means a normal disconnect.
 */
using ExitGames.Client.Photon;
using System.Collections.Generic;

namespace Briletro
{

    //サーバと通信を行い、ネットワーク通信をアプリケーションニーズに合わせた使い易い使用に変更するラップ。
    //
    // 通信直前と直後にオーバーライドする関数を用意し
    // データ処理クラスが直接更新されている PeerHeardQueue にアクセスしないようにして
    // ゲーム側では、状態管理に集中できるようにしたのが狙い。
    //
    // 通信ライブラリに合わせるとゲーム側で名称バラバラだったファサードが作られる可能性が出てくるので
    // こうするのが良いと思う。
    public class PeerConnection
    {
        /// <summary>
        /// インスタンスの状態
        /// </summary>
        public enum State
        {
            InitialClose,
            TryingToConnect,
            Connected,
            TryingToDisconnect,
            Disconnected,
        }

        /// <summary>
        /// インスタンスの状態。基本的にライブラリの状態。
        /// TryingToConnect でこの PeerConnection クラスのアクセサーメソッドを使用してループするんだと思う。
        /// </summary>
        private State state;

        /// <summary>
        /// 受信バッファ。サーバ側から受信したパケットを格納する。
        /// リスナーとなるオブジェクト。
        /// </summary>
        private PeerHeardQueue heardBuffer;

        /// <summary>
        /// 最後に切断された原因。
        /// 1025が通常の値
        /// Connected や disconnecting で、この値が１０２５でない場合は通信エラーが出ている。
        /// </summary>
        private StatusCode disconnectCause = StatusCode.Disconnect;

        /// <summary>
        /// 通信を行うオブジェクト。
        /// </summary>
        private PhotonPeer peer = null;

        /// <summary>
        /// 接続する。
        /// </summary>
        /// <param name="host">サーバのアドレス</param>
        /// <param name="appName">アプリ名。Photonの仕様で予め決められた文字列。</param>
        public PeerConnection(string host, string appName, NetworkProtocol protocol, bool crcEnabled, int maximumTransferUnit)
        {
            // Any protocol value other than Udp falls back to Tcp.
            ConnectionProtocol connectionProtocol;
            if (protocol == NetworkProtocol.Udp)
            {
                connectionProtocol = ConnectionProtocol.Udp;
            }
            else
            {
                connectionProtocol = ConnectionProtocol.Tcp;
            }

            state = State.InitialClose;
            heardBuffer = new PeerHeardQueue();

            // インスタンスを作成し、接続する。
            state = State.TryingToConnect;

            // heardBuffer is registered as the listener here, so every callback during dispatch
            // lands in its lists.
            peer = new PhotonPeer(heardBuffer, connectionProtocol);
            peer.CrcEnabled = crcEnabled;
            peer.MaximumTransferUnit = maximumTransferUnit;
            peer.DebugOut = DebugLevel.OFF;

            // アプリケーションに接続（IPアドレス、アプリケーション名、認証トークン）
            var result = peer.Connect(host, appName, null);
            // On a failed start, DisconnectNow takes its full path from TryingToConnect to
            // Disconnected. The cause becomes ExceptionOnConnect, so ErrorHasOccurred is true and
            // GetErrorCode reports NetworkExceptionOnConnect.
            if (!result)
            {
                // アプリケーションに接続に失敗（RudpBalancing未稼働）
                DisconnectNow();
                //頑張ってエラーコードを用意するならここだけど。内部的に強いエラーが出ているので、ネットワークのエラーで良いと思います。
                disconnectCause = StatusCode.ExceptionOnConnect;
            }
        }

        /// <summary>
        /// ネットワーク状態の変化に応じてパケットを受信する
        /// </summary>
        public void ChangeStatus()
        {
            // Once Disconnected, queued statuses and operation responses are no longer processed.
            if (state != State.Disconnected)
            {
                //こっち先 (切断直前にサーバーから返信があるから)
                AcceptStatusChanged();

                // サーバからの切断直後のミドルウェアレスポンスを受信したら、切断する
                if (heardBuffer.receivedOperationResponse)
                {
                    // receivedOperationResponse is never reset here, so later calls re-enter
                    // Disconnect, which the state guard turns into a no-op.
                    Disconnect();
                }
            }
        }

        /// <summary>
        /// 通信を切断します。
        /// どのステートでも実行出来る。
        /// </summary>
        public void Disconnect()
        {
            // A second call, or a call after completion, never reaches peer.Disconnect again. The
            // move to Disconnected happens later, when AcceptStatusChanged sees the Disconnect
            // status.
            if (state == State.TryingToDisconnect || state == State.Disconnected)
            {
                return;
            }

            //移行
            state = State.TryingToDisconnect;
            peer.Disconnect();
        }

        /// <summary>
        /// すぐに切断する。
        /// </summary>
        public void DisconnectNow()
        {
            // Unlike Disconnect, this finishes synchronously. Every branch stops the peer's thread
            // and leaves the state Disconnected.
            if (state == State.Disconnected)
            {
                //既に切断処理完了しているはずなので、切断処理の呼び出しは不要だけど
                //クラス内で、この関数が使われる都合上ファサード化せずに生通信参照するなら
                //この呼び出しは必要になる。まあ、ファサード化できそうだけど。
                peer.StopThread();
            }
            else if (state == State.TryingToDisconnect)
            {
                //切断完了を待っている最中
                peer.StopThread();
                //完了したので移行
                state = State.Disconnected;
            }
            else
            {
                //未切断状態 → 切断処理完了状態
                //切断要求。
                peer.Disconnect();
                //通信の残りを送信しきる。
                FlushSendBuffer();
                //通信ループの終了
                peer.StopThread();
                //完了したので移行
                state = State.Disconnected;
            }
        }

        /// <summary>
        /// 接続開始済み。
        /// 接続中も含む。
        /// </summary>
        public bool IsConnect
        {
            get
            {
                return state == State.TryingToConnect || state == State.Connected;
            }
        }

        /// <summary>
        /// 接続しました。
        /// TryingToConnect になった瞬間はまだ接続中で Connected ではありません。接続完了には時間がかかります。
        /// Disconnected になると Connected なくなります。
        /// </summary>
        public bool Connected
        {
            get
            {
                return state == State.Connected;
            }
        }

        /// <summary>
        /// 切断を開始しました。
        /// </summary>
        public bool Disconnecting
        {
            get
            {
                return state == State.TryingToDisconnect || state == State.Disconnected;
            }
        }

        /// <summary>
        /// 切断を完了しました。
        /// </summary>
        public bool DisconnectCompleted
        {
            get
            {
                return state == State.Disconnected;
            }
        }

        /// <summary>
        /// 受信したパケットのリスト
        /// </summary>
        public List<EventData> receiveBuffer
        {
            get
            {
                return heardBuffer.receiveBuffer;
            }
        }

        /// <summary>
        /// 最後に切断された原因。
        /// 1025が通常の値です。
        /// Disconnecting で、1025以外ならエラーです。
        /// </summary>
        public StatusCode DisconnectCause
        {
            get
            {
                return disconnectCause;
            }
        }

        /// <summary>
        /// 通信エラーがあり、切断されたか。
        /// Disconnecting が true でこの値が false なら、通常の切断。
        /// </summary>
        public bool ErrorHasOccurred
        {
            get
            {
                // Example: cause TimeoutDisconnect with state Disconnected gives true, and cause
                // Disconnect gives false. While still connected it is false even if a server cause
                // has been recorded.
                return Disconnecting && DisconnectCause != StatusCode.Disconnect;
            }
        }
        public int QueuedOutgoingCommands
        {
            get
            {
                return peer.QueuedOutgoingCommands;
            }
        }

        /// <summary>
        /// パケットをサーバに送信する。
        /// 非同期。
        /// Connected 状態でのみ使用できます。
        ///
        /// 利用側は Disconnect ステート（?）に行く前に、Disconnecting 関数を true と false を確認した上で
        /// 利用するのが良いと思います。
        ///
        /// </summary>
        /// <returns>送信に成功したか</returns>
        public bool Send(RequestPacketBase packet)
        {
            // 送信バッファ
            var sendBuffer2 = new ByteBuffer(64);
            var w = new NetworkWriter(sendBuffer2);
            packet.Write(w);
            byte[] buffer = sendBuffer2.GetBuffer();
            // size, the write position, bounds the segment sent, so only the bytes actually
            // written go out whatever the array's length.
            int size = sendBuffer2.GetPosition();

            // Dictionaryを生成。キーには0を使用。
            var dict = new Dictionary<byte, object>();
            // キー0に、送信するデータを格納する
            dict.Add(0, new System.ArraySegment<byte>(buffer, 0, size));

            SendOptions sendOption = new SendOptions();

            // The first byte the packet writes also serves as the Photon operation code.
            byte opCode = buffer[0];

            sendOption.DeliveryMode = DeliveryMode.Reliable;
            sendOption.Channel = 0;
            sendOption.Encrypt = false;
            // Photon only queues the operation here; the returned bool reports whether it was
            // accepted. Bytes go out when FlushSendBuffer runs.
            bool result = peer.SendOperation(opCode, dict, sendOption);
            return result;
        }

        /// <summary>
        /// 送信が必要なキャッシュがあるか確認する。
        /// 送信。
        ///
        /// 利用側に送られる送信イベントは一切ない様子。
        /// 
        /// </summary>
        public void FlushSendBuffer()
        {
            //全ての通信を送信する。
            //送信するコマンドが無くなるまでループ。
            for (; ; )
            {
                // SendOutgoingCommands returns true while more commands remain, so the loop ends
                // once the queue has been handed over.
                bool result = peer.SendOutgoingCommands();
                if (!result)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// パケットの受信。
        /// Disconnect の時も受信。
        /// 
        /// ライブラリ的なコアループ的な使い方もしておりますので、
        /// ゲーム側としては Connecting ステートでループしない。
        /// </summary>
        public void Receive()
        {
            //全ての通信を受信する。
            //受信するコマンドが無くなるまでループ。
            for (; ; )
            {
                // Each dispatch may invoke heardBuffer's callbacks, filling its event and status
                // lists before ChangeStatus reads them.
                bool result = peer.DispatchIncomingCommands();
                if (!result)
                {
                    break;
                }
            }

            // Status handling runs after all dispatching, so every status from this call is
            // handled together in one batch.
            ChangeStatus();
        }

        /// <summary>
        /// 受信したパケットを受信キューへ移す
        /// </summary>
        public void ReceiveBuffer(EventPacketQueue receiveEventList)
        {
            // Receive runs first so that events dispatched in this same call are included.
            Receive();

            if(0 < receiveBuffer.Count)
            {
                int count = receiveBuffer.Count;
                // 受信パケットのリストを解析する。
                for (int iEvent = 0; iEvent < count; iEvent++)
                {
                    EventData data = receiveBuffer[iEvent];
                    var parameters = ((Dictionary<byte, object>)data.Parameters);
                    // An event without a byte array under parameter key 222 is skipped, but the
                    // Clear below still removes it.
                    byte[] receiveData = parameters.ContainsKey(222) ? parameters[222] as byte[] : null;
                    if (receiveData == null)
                    {
                        continue;
                    }
                    int readIndex = 0;

                    // The payload is a list of frames, each a 2-byte little-endian length followed
                    // by that many bytes. Example: 03 00 a b c gives one event of 3 bytes.
                    while (readIndex < receiveData.Length)
                    {
                        int sizeLength = 2;
                        if (receiveData.Length - readIndex < sizeLength)
                        {
                            break;
                        }
                        int length = ByteArrayInputStream.ReadShort(receiveData, readIndex);
                        readIndex += sizeLength;

                        // A negative length or a frame running past the end stops parsing this
                        // event. Its remaining bytes are dropped and the next event is read.
                        if (length < 0 || receiveData.Length - readIndex < length)
                        {
                            break;
                        }

                        // The frame keeps a reference into receiveData with an offset instead of
                        // copying bytes.
                        var serializedEvent = new SerializedEventBytes(receiveData, readIndex, length);

                        receiveEventList.Add(serializedEvent);

                        readIndex += length;
                    }
                }
                // This empties heardBuffer's own list, because receiveBuffer returns that list.
                receiveBuffer.Clear();
            }
        }

        public ErrorCode GetErrorCode()
        {
            ErrorCode result;
            // A normal Disconnect cause and DisconnectByServerReasonUnknown both fall to default
            // and yield NetworkError.
            switch (DisconnectCause)
            {
                case StatusCode.SecurityExceptionOnConnect:
                    // 接続時のセキュリティエラー
                    result = ErrorCode.NetworkSecurityExceptionOnConnect;
                    break;
                case StatusCode.ExceptionOnConnect:
                    // ここに来るのはサーバが起動していないなどの状況
                    result = ErrorCode.NetworkExceptionOnConnect;
                    break;
                case StatusCode.Exception:
                    // 通信中の例外
                    result = ErrorCode.NetworkException;
                    break;
                case StatusCode.SendError:
                    // パケット送信失敗
                    result = ErrorCode.NetworkSendError;
                    break;
                case StatusCode.ExceptionOnReceive:
                    // 受信時の例外
                    result = ErrorCode.NetworkExceptionOnReceive;
                    break;
                case StatusCode.TimeoutDisconnect:
                    // サーバーに接続できなかった
                    result = ErrorCode.NetworkTimeoutDisconnect;
                    break;
                case StatusCode.DisconnectByServerTimeout:
                    // サーバーからの切断
                    result = ErrorCode.NetworkDisconnectByServer;
                    break;
                case StatusCode.DisconnectByServerUserLimit:
                    // サーバーのユーザー数上限
                    result = ErrorCode.NetworkDisconnectByServerUserLimit;
                    break;
                case StatusCode.DisconnectByServerLogic:
                    // ロジックによるサーバー切断
                    result = ErrorCode.NetworkDisconnectByServerLogic;
                    break;
                default:
                    result = ErrorCode.NetworkError;
                    break;
            }
            return result;
        }

        /// <summary>
        /// 通信状態の内部処理。
        ///
        /// 溜まった通信状態の変化を順に処理し、エラーであれば切断原因を記録して切断要求を出します。
        /// </summary>
        private void AcceptStatusChanged()
        {
            if(heardBuffer.statusBuffer.Count<=0)
            {
                return;
            }
            var statusBuffer = heardBuffer.statusBuffer;
            // The list is swapped for a new one before iterating, so statuses added while this
            // loop runs wait for the next call.
            heardBuffer.statusBuffer = new List<StatusCode>();

            // 通信状態の内部処理
            int count = statusBuffer.Count;
            // 通信状態のリストを解析する。
            for (int i = 0; i < count; ++i)
            {
                StatusCode code = statusBuffer[i];
                // State is re-read for each code, so one batch can cross states. Example: Connect
                // then Disconnect moves TryingToConnect to Connected, and then to Disconnected
                // through the second branch.
                if (state == State.TryingToConnect)
                {
                    switch (code)
                    {
                        case StatusCode.Connect:
                            state = State.Connected;
                            break;
                        case StatusCode.Disconnect:
                            disconnectCause = code;
                            Disconnect();

                            // Disconnect() has just set TryingToDisconnect; overriding it here
                            // leaves a disconnect during connecting fully closed.
                            state = State.Disconnected;
                            break;
                        default:
                            // Any other code while connecting is kept as the cause, and the state
                            // stays at TryingToDisconnect until a Disconnect status arrives.
                            disconnectCause = code;
                            Disconnect();
                            break;
                    }
                }
                else
                {
                    switch (code)
                    {
                        case StatusCode.SendError:
                            disconnectCause = code;
                            Disconnect();
                            break;
                        case StatusCode.TimeoutDisconnect:
                        case StatusCode.DisconnectByServerTimeout:
                        case StatusCode.DisconnectByServerUserLimit:
                        case StatusCode.DisconnectByServerLogic:
                        case StatusCode.DisconnectByServerReasonUnknown:
                            // Server-side disconnect codes only record the cause; the state
                            // changes when a later Disconnect status is processed.
                            disconnectCause = code;
                            break;
                        case StatusCode.SecurityExceptionOnConnect:
                        case StatusCode.ExceptionOnConnect:
                        case StatusCode.Exception:
                        case StatusCode.ExceptionOnReceive:
                            disconnectCause = code;
                            Disconnect();
                            break;
                        case StatusCode.EncryptionEstablished:
                            break;
                        case StatusCode.EncryptionFailedToEstablish:
                            break;
                        case StatusCode.Connect:
                            break;
                        case StatusCode.Disconnect:
                            // This also completes a Disconnect() started earlier, moving
                            // TryingToDisconnect to Disconnected.
                            state = State.Disconnected;
                            break;
                    }
                }
            }
        }
    }
}
