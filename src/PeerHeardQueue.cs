using ExitGames.Client.Photon;
using System.Collections.Generic;

namespace Briletro
{
    /// <summary>
    /// サーバとの通信状態や受信データを溜めておく、PeerConnection クラスから利用するリスナークラス
    ///
    /// このクラスは受信したパケットの解析はしません。
    /// 受信したイベントと通信状態の変化をリストに溜めるだけです。
    /// </summary>
    public class PeerHeardQueue : IPhotonPeerListener
    {
        //この値が true になったら、PeerConnection 側で切断処理が行われる。
        public bool receivedOperationResponse = false;

        /// <summary>
        /// サーバーから届いたイベントを溜めておけるキュー。
        /// ここから、PeerConnection の手続きにより処理される。
        /// </summary>
        public List<EventData> receiveBuffer = new List<EventData>();

        /// <summary>
        /// サーバーから届いた通信状態メッセージを溜めておけるキュー。
        /// ここから、PeerConnection の手続きにより処理される。
        /// 
        /// </summary>
        public List<StatusCode> statusBuffer = new List<StatusCode>();

        /// <summary>
        /// ライブラリからのデバッグ出力を受け取るコールバック
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        public void DebugReturn(DebugLevel level, string message)
        {
        }

        /// <summary>
        /// サーバーからイベントを受信したら呼ばれる。
        /// </summary>
        /// <param name="eventData"></param>
        public void OnEvent(EventData eventData)
        {
            receiveBuffer.Add(eventData);
        }

        /// <summary>
        /// オペレーションのレスポンスを受信したら呼ばれる。呼ばれたら、次の回に切断処理に移行します。
        /// </summary>
        /// <param name="operationResponse"></param>
        public void OnOperationResponse(OperationResponse operationResponse)
        {
            // This flag is set once and never reset here; from then on each ChangeStatus calls
            // Disconnect.
            receivedOperationResponse = true;
        }

        /// <summary>
        /// TCP、UDPの上位ライブラリ、プロトコルの内部的な通信状態が変化した時にコールされる
        /// エラー検知して良いと思います。
        /// </summary>
        public void OnStatusChanged(StatusCode statusCode)
        {
            // Statuses are only stored here; PeerConnection.AcceptStatusChanged handles them in
            // order.
            statusBuffer.Add(statusCode);
        }
    }
}
