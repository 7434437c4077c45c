/*
 * Runs one connect-and-request exchange with a randomly chosen game server to create a character
 * from a user name and avatar. After StartCreateCharacter, Update must be called repeatedly until
 * IsFinished. It connects, sends an authenticated CreateCharacterReq once the peer reports
 * Connected, then waits for the CreateCharacter reply. successToCreate holds the server's result,
 * and networkSuccess tells whether a reply arrived at all.
 */
namespace Briletro
{
    public class NetworkControllerCreateCharacter
    {
        public NetworkClient networkClient;
        public bool successToCreate;
        public bool networkSuccess;

        private Step step;
        private Authenticate authenticate;
        private GameConfigData gameConfigData;
        private string userName;
        /// <summary>
        /// The avatar is converted with ToPacket at send time, not when the run starts.
        /// </summary>
        private HumanAvatarData humanAvatar;
        private EventPacketQueue receiveEventList = new EventPacketQueue();

        public void StartCreateCharacter(NetworkClient networkClient, Authenticate authenticate, GameConfigData gameConfigData, string userName, HumanAvatarData humanAvatar)
        {
            this.networkClient = networkClient;
            this.authenticate = authenticate;
            this.gameConfigData = gameConfigData;
            this.userName = userName;
            this.humanAvatar = humanAvatar;
            successToCreate = false;
            networkSuccess = false;
            // Clearing the queue keeps a stale reply from an earlier run from finishing this one.
            receiveEventList.EventList.Clear();
            step = Step.Connect;
        }

        public void Destroy()
        {
            networkClient.Destroy();
        }

        public void Update()
        {
            // Separate ifs let a single Update move from Connect into Connecting and poll the
            // connection at once.
            if ( step == Step.Connect )
            {
                StateConnect();
            }
            if ( step == Step.Connecting )
            {
                StateConnecting();
            }
            if ( step == Step.WaitPacket )
            {
                StateWaitPacket();
            }
        }

        public bool IsFinished()
        {
            return step == Step.None;
        }

        public void OnRecvCreateCharacterEvent(CreateCharacterEvent packet)
        {
            networkSuccess = true;
            successToCreate = packet.result;
            step = Step.None;
        }

        private void StateConnect()
        {
            ServerDestination serverDestination = gameConfigData.GetGameServerForRandom();

            networkClient.Connect(serverDestination.host, serverDestination.protocol, serverDestination.crcEnabled, serverDestination.maximumTransferUnit);

            step = Step.Connecting;
        }

        private void StateConnecting()
        {
            // The peer is pumped on every call while connecting, before its state flags are read.
            networkClient.peer.Receive();
            networkClient.peer.FlushSendBuffer();

            // The attempt is pending while IsConnect is set but Connected is not. If neither
            // holds, the attempt failed and the run ends with networkSuccess false.
            if ( networkClient.peer.IsConnect && networkClient.peer.Connected == false )
            {
                // 接続中
            }
            else if ( networkClient.peer.Connected )
            {
                // send create character request
                networkClient.peer.Send(new CreateCharacterReq(userName, humanAvatar.ToPacket(gameConfigData), new AuthReqParameter(authenticate.GetAuthMethod(), authenticate.GetAuthToken(), authenticate.GetPlatform(), authenticate.GetGarnorexAuthOrigin())));

                // packetが受取れるまで待つ
                step = Step.WaitPacket;
            }
            else
            {
                // 接続失敗
                step = Step.None;
            }
        }

        private void StateWaitPacket()
        {
            if ( networkClient.peer.Connected )
            {
                // バッファ受け取る
                networkClient.peer.ReceiveBuffer(receiveEventList);
                networkClient.peer.FlushSendBuffer();

                // The reply is decoded only when it sits at the front of the queue.
                // PopEventPacket2 relies on this check because it does not test for an empty
                // queue.
                if ( receiveEventList.PeekEventCode() == EventCode.CreateCharacter )
                {
                    // パケットを取り出して書き込む
                    OnRecvCreateCharacterEvent(receiveEventList.PopEventPacket2<CreateCharacterEvent>());
                }
            }
            else
            {
                // 接続切れ
                step = Step.None;
            }
        }

        private enum Step
        {
            None,
            Connect,
            Connecting,
            WaitPacket
        }
    }
}
