// Stand-in for the Photon client library: what the peer hands to its listener.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	/// <summary>An event pushed by the server: its code and its parameters.</summary>
	public class EventData
	{
		public byte Code;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
	}

	/// <summary>The server's answer to an operation.</summary>
	public class OperationResponse
	{
		public byte OperationCode;
		public short ReturnCode;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
	}

	/// <summary>How SendOperation sends: delivery, channel and encryption (ignored here).</summary>
	public struct SendOptions
	{
		public DeliveryMode DeliveryMode;
		public byte Channel;
		public bool Encrypt;
	}

	/// <summary>Hashtable of properties (keys and values of any type).</summary>
	public class Hashtable : Dictionary<object, object>
	{
	}

	/// <summary>Receives what a PhotonPeer dispatches, on the thread that calls DispatchIncomingCommands.</summary>
	public interface IPhotonPeerListener
	{
		void DebugReturn(DebugLevel level, string message);
		void OnEvent(EventData eventData);
		void OnOperationResponse(OperationResponse operationResponse);
		void OnStatusChanged(StatusCode statusCode);
	}
}

namespace ExitGames.Client.Photon.LitePlayer
{
	/// <summary>Room-player flavour of the library; RoomingOpeStartEditing imports the namespace but calls nothing in it.</summary>
	internal static class Namespace
	{
	}
}
