/*
 * Bundles the connection settings that the login controller passes unchanged to the network
 * client's Connect call.
 */
namespace Briletro
{
    /// <summary>
    /// サーバーのアドレスなど
    /// </summary>
    public class ServerDestination
    {
        // ホスト名 (サーバ側に PhotonLib のインストールと稼働が必須)
        public string host;
        // 通信プロトコル
        public NetworkProtocol protocol;
        public bool crcEnabled;
        public int maximumTransferUnit;

        public ServerDestination(string host, NetworkProtocol protocol, bool crcEnabled, int maximumTransferUnit)
        {
            this.host = host;
            this.protocol = protocol;
            this.crcEnabled = crcEnabled;
            this.maximumTransferUnit = maximumTransferUnit;
        }
    }
}
