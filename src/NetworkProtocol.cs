namespace Briletro
{
	/// <summary>
	/// Transport to a game server (ServerDestination, LocationEvent). PeerConnection opens Udp as
	/// the peer's Udp and anything else as Tcp.
	/// </summary>
	public enum NetworkProtocol
	{
		Tcp = 0,
		Udp = 1,
	}
}
