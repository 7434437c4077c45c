// Stand-in for the Photon client library: the enums the game names.
namespace ExitGames.Client.Photon
{
	/// <summary>Transport a PhotonPeer is created for. Both run over TCP in this replacement.</summary>
	public enum ConnectionProtocol : byte
	{
		Udp = 0,
		Tcp = 1,
	}

	/// <summary>How much the peer reports through IPhotonPeerListener.DebugReturn.</summary>
	public enum DebugLevel : byte
	{
		OFF = 0,
		ERROR = 1,
		WARNING = 2,
		INFO = 3,
		ALL = 5,
	}

	/// <summary>Delivery of an operation. This replacement sends everything in order over TCP.</summary>
	public enum DeliveryMode
	{
		Unreliable = 0,
		Reliable = 1,
	}

	/// <summary>
	/// Status changes reported through IPhotonPeerListener.OnStatusChanged. Disconnect (1025) is
	/// the cause of a normal close.
	/// </summary>
	public enum StatusCode
	{
		Connect = 1024,
		Disconnect = 1025,
		Exception = 1026,
		ExceptionOnConnect = 1027,
		SecurityExceptionOnConnect = 1028,
		SendError = 1029,
		ExceptionOnReceive = 1030,
		TimeoutDisconnect = 1031,
		DisconnectByServerTimeout = 1032,
		DisconnectByServerUserLimit = 1033,
		DisconnectByServerLogic = 1034,
		DisconnectByServerReasonUnknown = 1035,
		EncryptionEstablished = 1036,
		EncryptionFailedToEstablish = 1037,
	}
}
