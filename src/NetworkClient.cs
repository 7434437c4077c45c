namespace Briletro
{
	/// <summary>
	/// Holds the connection to one game server. Connect opens a new PeerConnection (dropping an old
	/// one at once); the network controllers then drive it through peer.
	/// </summary>
	public class NetworkClient
	{
		/// <summary>
		/// Application name the peer announces to the server when it connects.
		/// </summary>
		public const string ApplicationName = "Briletro";

		public const int DefaultMaximumTransferUnit = 1200;

		/// <summary>
		/// The current connection; null before the first Connect and after Destroy.
		/// </summary>
		public PeerConnection peer;

		public NetworkClient()
		{
		}

		public void Connect(string host, NetworkProtocol protocol, bool crcEnabled = false, int maximumTransferUnit = DefaultMaximumTransferUnit)
		{
			if (peer != null)
			{
				peer.DisconnectNow();
			}
			peer = new PeerConnection(host, ApplicationName, protocol, crcEnabled, maximumTransferUnit);
		}

		/// <summary>
		/// Closes the connection at once.
		/// </summary>
		public void Destroy()
		{
			if (peer != null)
			{
				peer.DisconnectNow();
				peer = null;
			}
		}
	}
}
