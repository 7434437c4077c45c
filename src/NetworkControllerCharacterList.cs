/*
 * Runs one connect-and-ask exchange with a randomly chosen game server to learn whether the
 * account already has a character. Callers invoke StartCharacterCreateCheck, then call Update
 * repeatedly until IsFinished. Update steps through Connect, Connecting and WaitPacket. It sends
 * an authenticated CharacterListReq once the peer is connected and stores the reply's fields
 * through OnRecvCharacterListEvent. networkSuccess stays false if the connection fails or drops
 * before the reply.
 */
namespace Briletro
{
    public class NetworkControllerCharacterList
    {
        public NetworkClient networkClient;
        public bool characterCreated;
        public int hintMapId;
        public int minimumNetworkVersion;
        public string originalId;
        /// <summary>
        /// True only once a CharacterList reply has been handled; the other public result fields
        /// are meaningful only then.
        /// </summary>
        public bool networkSuccess;

        private Step step;
        private Authenticate authenticate;
        private GameConfigData gameConfigData;
        private EventPacketQueue receiveEventList = new EventPacketQueue();

        public void StartCharacterCreateCheck(NetworkClient networkClient, Authenticate authenticate, GameConfigData gameConfigData)
        {
            this.networkClient = networkClient;
            this.authenticate = authenticate;
            this.gameConfigData = gameConfigData;
            characterCreated = false;
            hintMapId = 0;
            minimumNetworkVersion = 0;
            originalId = string.Empty;
            networkSuccess = false;
            // Empties the queue so that a reply left over from an earlier run cannot be taken as
            // this run's answer.
            receiveEventList.EventList.Clear();
            step = Step.Connect;
        }

        public void Destroy()
        {
            networkClient.Destroy();
        }

        public void Update()
        {
            // The checks are separate ifs, not else-ifs, so one Update can start the connection
            // and then poll it in the same call.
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

        public void OnRecvCharacterListEvent(CharacterListEvent packet)
        {
            networkSuccess = true;
            characterCreated = packet.result;
            hintMapId = packet.mapId;
            minimumNetworkVersion = packet.minimumNetworkVersion;
            originalId = packet.originalId;
            // IsFinished reports the None step, which ends the caller's Update loop.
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
            networkClient.peer.Receive();
            networkClient.peer.FlushSendBuffer();

            // IsConnect true with Connected false means the attempt is still pending, so the step
            // stays Connecting. If neither flag is set, the attempt failed.
            if ( networkClient.peer.IsConnect && networkClient.peer.Connected == false )
            {
                // 接続中
            }
            else if ( networkClient.peer.Connected )
            {
                // send character list request
                networkClient.peer.Send(new CharacterListReq(new AuthReqParameter(authenticate.GetAuthMethod(), authenticate.GetAuthToken(), authenticate.GetPlatform(), authenticate.GetGarnorexAuthOrigin())));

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

                // Only a CharacterList event at the front of the queue is consumed. Any other
                // event stays queued and keeps blocking this check on later calls.
                if ( receiveEventList.PeekEventCode() == EventCode.CharacterList )
                {
                    // パケットを取り出して書き込む
                    OnRecvCharacterListEvent(receiveEventList.PopEventPacket2<CharacterListEvent>());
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
