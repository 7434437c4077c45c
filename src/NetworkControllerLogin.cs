/*
 * Drives one login attempt as a polled state machine. StartLogin stores the connection inputs and
 * arms the Connect step. Each Update then advances through connecting, sending the login request
 * and waiting for the server's login event. The attempt ends in step None: loginEvent is set on
 * success, or stays null when the connection fails or drops. Callers poll IsFinished and then
 * check loginEvent. IsFinished is also true before StartLogin, since step starts at None.
 */
using ExitGames.Client.Photon;
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// ログイン用通信制御 (RajiV1とRajiV2で使用)
    /// Collegeゲームサーバへのロジックを行います
    /// </summary>
    public class NetworkControllerLogin
    {
        public NetworkClient networkClient;

        public LoginEvent loginEvent;

        public EventPacketQueue receiveEventList = new EventPacketQueue();

        private enum Step
        {
            None = 0,
            Connect,
            Connecting,
            WaitPacket,
        };

        /// <summary>
        /// サーバーのアドレスなど
        /// </summary>
        private ServerDestination serverDestination;

        /// <summary>
        /// ステップ
        /// </summary>
        private Step step;

        private Authenticate authenticate;

        /// <summary>
        /// クライアントゲーム設定データ
        /// </summary>
        private GameConfigData gameConfigData;

        public NetworkControllerLogin()
        {
        }

        /// <summary>
        /// 開始
        /// </summary>
        public void StartLogin(NetworkClient networkClient, ServerDestination serverDestination, Authenticate authenticate, GameConfigData gameConfigData)
        {
            this.networkClient = networkClient;
            this.serverDestination = serverDestination;
            this.authenticate = authenticate;
            this.gameConfigData = gameConfigData;

            loginEvent = null;
            // Clearing the previous result and queued events lets one instance run repeated login
            // attempts.
            receiveEventList.EventList.Clear();
            step = Step.Connect;
        }

        /// <summary>
        /// 破棄
        /// </summary>
        public void Destroy()
        {
            // networkClient is assigned in StartLogin, so StartLogin must have run before Destroy.
            networkClient.Destroy();
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Update()
        {
            // These are sequential ifs, not else-ifs. One Update can therefore run Connect,
            // Connecting and WaitPacket in the same call when each step advances.
            if (step == Step.Connect)
            {
                StateConnect();
            }
            if (step == Step.Connecting)
            {
                StateConnecting();
            }
            if (step == Step.WaitPacket)
            {
                StateWaitPacket();
            }
        }

        /// <summary>
        /// 終了条件を満たした？
        /// </summary>
        public bool IsFinished()
        {
            return step == Step.None;
        }

        /// <summary>
        /// サーバ側からログイン通知を受信した
        /// </summary>
        public void OnRecvLoginEvent(LoginEvent packet)
        {
            // Public, so it can also be called directly; it ends the attempt whatever the current
            // step is.
            loginEvent = packet;
            step = Step.None;
        }


        /// <summary>
        /// TCP/IP （ソケット）を、接続要求待ち
        /// </summary>
        private void StateConnect()
        {
            var serverDestination = this.serverDestination;
            //(TCP/IP (ソケット) の接続は PhotonLib、下層処理が行う。)
            networkClient.Connect(serverDestination.host, serverDestination.protocol, serverDestination.crcEnabled, serverDestination.maximumTransferUnit);
            step = Step.Connecting;
        }

        /// <summary>
        /// TCP/IP （ソケット）、接続中
        /// </summary>
        private void StateConnecting()
        {
            networkClient.peer.Receive();

            //(下位層キューバッファリングする仕組みを入れた為)
            networkClient.peer.FlushSendBuffer();

            if (networkClient.peer.IsConnect && !networkClient.peer.Connected)
            {
                //TryingToConnectステートの間は、ここで抜ける。
            }
            else if (networkClient.peer.Connected)
            {
                // ゲームサーバの言語が設定されているか
                int language = gameConfigData.GetGameServerLanguage();
                // A configured game server language takes precedence over the network version
                // check.
                if (language != 0)
                {
                    // 設定がある場合は、言語情報を付与して送信する
                    networkClient.peer.Send(new LoginReq2(new AuthReqParameter(authenticate.GetAuthMethod(), authenticate.GetAuthToken(), authenticate.GetPlatform(), authenticate.GetGarnorexAuthOrigin()), gameConfigData.GetClientNetworkVersion(), (ShopLanguageEnum)language,""));
                }
                else
                {
                    // 通信バージョンによって送信するパケットを変更する
                    if (gameConfigData.IsNetworkVersionLater(4))
                    {
                        // 通信バージョン4以降の場合は、クライアント通信バージョン情報を付与する
                        networkClient.peer.Send(new LoginReq2(new AuthReqParameter(authenticate.GetAuthMethod(), authenticate.GetAuthToken(), authenticate.GetPlatform(), authenticate.GetGarnorexAuthOrigin()), gameConfigData.GetClientNetworkVersion()));
                    }
                    else
                    {
                        // The oldest request form carries the authentication parameters only, with
                        // no client network version.
                        networkClient.peer.Send(new LoginReq(new AuthReqParameter(authenticate.GetAuthMethod(), authenticate.GetAuthToken(), authenticate.GetPlatform(), authenticate.GetGarnorexAuthOrigin())));
                    }
                }

                step = Step.WaitPacket;
            }
            else
            {
                // Being neither connecting nor connected means the connection failed or closed, so
                // the attempt ends with loginEvent still null.
                step = Step.None;
            }
        }

        /// <summary>
        /// ログイン要求のためにパケット送信済み。レスポンスを待っている
        /// </summary>
        private void StateWaitPacket()
        {
            // A dropped connection while waiting also ends the attempt with loginEvent null.
            if (networkClient.peer.Connected)
            {
                // 受信パケットをバッファへ移動
                networkClient.peer.ReceiveBuffer(receiveEventList);

                //(下位層キューバッファリングする仕組みを入れた為)
                networkClient.peer.FlushSendBuffer();

                // バッファの先頭にログイン通知があるか
                if (receiveEventList.PeekEventCode() == EventCode.Login)
                {
                    // Only the head of the queue is checked. If another event code is first, it
                    // stays queued and this step keeps waiting on later Updates.
                    LoginEvent loginEvent = receiveEventList.PopEventPacket2<LoginEvent>();
                    OnRecvLoginEvent(loginEvent);
                }
            }
            else
            {
                step = Step.None;
            }
        }
    }
}
