// Stand-in for the Photon client library: a peer that connects to "host:port" over TCP and
// hands what arrives to its listener when the game calls DispatchIncomingCommands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace ExitGames.Client.Photon
{
	/// <summary>
	/// Connect starts a background thread that connects, announces the application and then reads
	/// the server's messages. Statuses, events and responses are queued and reach the listener one
	/// by one from DispatchIncomingCommands. Operations are queued by SendOperation and written by
	/// SendOutgoingCommands. A failed connect reports ExceptionOnConnect (or TimeoutDisconnect) and
	/// then Disconnect.
	/// </summary>
	public class PhotonPeer
	{
		public const int ConnectTimeoutMilliseconds = 5000;

		enum PeerState { Closed, Connecting, Connected }

		readonly IPhotonPeerListener listener;
		readonly object gate = new object();
		readonly Queue<Action> incoming = new Queue<Action>();
		readonly List<TcpWire> outgoing = new List<TcpWire>();
		volatile PeerState state = PeerState.Closed;
		TcpClient client;
		NetworkStream stream;
		Thread thread;
		int generation;

		public bool CrcEnabled;
		public int MaximumTransferUnit = 1200;
		public DebugLevel DebugOut = DebugLevel.ERROR;

		public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
		{
			this.listener = listener;
		}

		/// <summary>Operations queued and not yet written.</summary>
		public int QueuedOutgoingCommands
		{
			get { lock (gate) { return outgoing.Count; } }
		}

		/// <summary>
		/// Starts connecting to serverAddress ("host:port"). False when the address cannot be
		/// parsed or the peer is not closed; the result of the connect itself comes as a status.
		/// </summary>
		public bool Connect(string serverAddress, string applicationName, object custom)
		{
			string host;
			int port;
			if (state != PeerState.Closed || !TrySplitAddress(serverAddress, out host, out port))
			{
				return false;
			}
			lock (gate)
			{
				incoming.Clear();
				outgoing.Clear();
				state = PeerState.Connecting;
				client = new TcpClient();
				client.NoDelay = true;
				int run = ++generation;
				var tcp = client;
				thread = new Thread(() => Run(run, tcp, host, port, applicationName ?? string.Empty));
				thread.IsBackground = true;
				thread.Name = "PhotonPeer " + serverAddress;
				thread.Start();
			}
			return true;
		}

		/// <summary>
		/// Hands one queued status, event or response to the listener. True when one was handed
		/// over (call again), false when nothing was queued.
		/// </summary>
		public bool DispatchIncomingCommands()
		{
			Action next;
			lock (gate)
			{
				if (incoming.Count == 0) return false;
				next = incoming.Dequeue();
			}
			next();
			return true;
		}

		/// <summary>Queues an operation; false when not connected.</summary>
		public bool SendOperation(byte operationCode, Dictionary<byte, object> operationParameters, SendOptions sendOptions)
		{
			if (state != PeerState.Connected) return false;
			var message = new TcpWire { Kind = TcpWire.KindOperation, Code = operationCode };
			foreach (var pair in operationParameters)
			{
				// Segments point into the caller's buffer: copy them now.
				if (pair.Value is ArraySegment<byte> segment)
				{
					message.Parameters[pair.Key] = segment.ToArray();
				}
				else
				{
					message.Parameters[pair.Key] = pair.Value;
				}
			}
			lock (gate) { outgoing.Add(message); }
			return true;
		}

		/// <summary>
		/// Writes every queued operation. Returns false once nothing is left to send (always, as
		/// everything goes out in one call); a write failure reports SendError.
		/// </summary>
		public bool SendOutgoingCommands()
		{
			List<TcpWire> pending;
			lock (gate)
			{
				if (outgoing.Count == 0 || state != PeerState.Connected) return false;
				pending = new List<TcpWire>(outgoing);
				outgoing.Clear();
			}
			try
			{
				foreach (var message in pending)
				{
					TcpWire.Write(stream, message);
				}
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
			{
				Enqueue(() => listener.OnStatusChanged(StatusCode.SendError));
			}
			return false;
		}

		/// <summary>
		/// Closes the connection (or stops a connect in progress) and reports Disconnect. Nothing
		/// happens when already closed.
		/// </summary>
		public void Disconnect()
		{
			lock (gate)
			{
				if (state == PeerState.Closed) return;
				if (state == PeerState.Connected)
				{
					try { TcpWire.Write(stream, new TcpWire { Kind = TcpWire.KindDisconnect }); }
					catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException) { }
				}
				Close();
				incoming.Enqueue(() => listener.OnStatusChanged(StatusCode.Disconnect));
			}
		}

		/// <summary>Ends the background thread and the connection without reporting anything.</summary>
		public void StopThread()
		{
			Thread running;
			lock (gate)
			{
				Close();
				running = thread;
				thread = null;
			}
			if (running != null && running != Thread.CurrentThread)
			{
				running.Join(1000);
			}
		}

		// Called with gate held. A new generation makes the old thread's late reports vanish.
		void Close()
		{
			generation++;
			state = PeerState.Closed;
			outgoing.Clear();
			if (client != null)
			{
				client.Dispose();
				client = null;
			}
			stream = null;
		}

		void Run(int run, TcpClient tcp, string host, int port, string applicationName)
		{
			NetworkStream s;
			try
			{
				var connecting = tcp.ConnectAsync(host, port);
				if (!connecting.Wait(ConnectTimeoutMilliseconds))
				{
					Fail(run, StatusCode.TimeoutDisconnect);
					return;
				}
				s = tcp.GetStream();
				TcpWire.Write(s, new TcpWire { Kind = TcpWire.KindConnect, Text = applicationName });
			}
			catch (Exception)
			{
				Fail(run, StatusCode.ExceptionOnConnect);
				return;
			}
			try
			{
				for (;;)
				{
					var message = TcpWire.Read(s);
					if (message == null)
					{
						Fail(run, StatusCode.DisconnectByServerReasonUnknown);
						return;
					}
					switch (message.Kind)
					{
						case TcpWire.KindConnectAck:
							lock (gate)
							{
								if (run != generation) return;
								stream = s;
								state = PeerState.Connected;
								incoming.Enqueue(() => listener.OnStatusChanged(StatusCode.Connect));
							}
							break;
						case TcpWire.KindEvent:
							var eventData = new EventData { Code = message.Code, Parameters = message.Parameters };
							Enqueue(run, () => listener.OnEvent(eventData));
							break;
						case TcpWire.KindResponse:
							var response = new OperationResponse { OperationCode = message.Code, ReturnCode = message.ReturnCode, Parameters = message.Parameters };
							Enqueue(run, () => listener.OnOperationResponse(response));
							break;
						case TcpWire.KindDisconnect:
							Fail(run, message.ReturnCode != 0 ? (StatusCode)message.ReturnCode : StatusCode.Disconnect);
							return;
					}
				}
			}
			catch (Exception)
			{
				Fail(run, StatusCode.ExceptionOnReceive);
			}
		}

		// The connection of this run ended: report why, then Disconnect.
		void Fail(int run, StatusCode cause)
		{
			lock (gate)
			{
				if (run != generation) return;
				Close();
				if (cause != StatusCode.Disconnect)
				{
					incoming.Enqueue(() => listener.OnStatusChanged(cause));
				}
				incoming.Enqueue(() => listener.OnStatusChanged(StatusCode.Disconnect));
			}
		}

		void Enqueue(int run, Action action)
		{
			lock (gate)
			{
				if (run == generation) incoming.Enqueue(action);
			}
		}

		void Enqueue(Action action)
		{
			lock (gate) { incoming.Enqueue(action); }
		}

		static bool TrySplitAddress(string address, out string host, out int port)
		{
			host = null;
			port = 0;
			if (string.IsNullOrEmpty(address)) return false;
			int colon = address.LastIndexOf(':');
			if (colon <= 0) return false;
			host = address.Substring(0, colon);
			return int.TryParse(address.Substring(colon + 1), out port) && port > 0 && port < 65536;
		}
	}
}
