// Stand-in for the game server: accepts the Photon replacement's TCP connections (stubs/Photon)
// and answers each request with the events listed for its request code in a data file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using ExitGames.Client.Photon;

namespace Briletro.GameServer
{
	/// <summary>
	/// The settings file names the address, the port (0 picks a free one) and the data file. The
	/// data file maps a RequestCode name to the events sent back, each an EventCode name and its
	/// parameters (code as a ParameterCode name or a number, a value type, a value; LongArray: an array of numbers). All events of
	/// one reply travel in one Photon event under key 222, each framed by a 2-byte little-endian
	/// length, as PeerConnection.ReceiveBuffer reads them. Where one request code carries several
	/// operations, a reply may be keyed by the name plus one of the request's parameters,
	/// "Name code=value" (a number-valued parameter, e.g. "TreasureHunt 0=1"); such a reply is taken
	/// before the one keyed by the name alone. A data file's "$base" names another data file (beside
	/// it) whose replies stand for the requests the file does not name itself.
	/// </summary>
	public class StandInServer
	{
		public const byte PayloadKey = 222;

		readonly string host;
		readonly int requestedPort;
		readonly Dictionary<string, byte[][]> replies;
		readonly List<TcpClient> clients = new List<TcpClient>();
		TcpListener listener;
		Thread acceptThread;
		volatile bool running;

		public int Port { get; private set; }

		/// <summary>Number of requests answered so far.</summary>
		public int Answered;

		public StandInServer(string settingsPath)
		{
			using (var settings = JsonDocument.Parse(File.ReadAllText(settingsPath)))
			{
				var root = settings.RootElement;
				host = root.GetProperty("host").GetString();
				requestedPort = root.GetProperty("port").GetInt32();
				string repliesPath = root.GetProperty("replies").GetString();
				if (!Path.IsPathRooted(repliesPath))
				{
					repliesPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(settingsPath)), repliesPath);
				}
				replies = LoadReplies(repliesPath);
			}
		}

		public void Start()
		{
			listener = new TcpListener(IPAddress.Parse(host), requestedPort);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			running = true;
			acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer accept" };
			acceptThread.Start();
		}

		public void Stop()
		{
			running = false;
			listener?.Stop();
			lock (clients)
			{
				foreach (var client in clients) client.Dispose();
				clients.Clear();
			}
		}

		void AcceptLoop()
		{
			while (running)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				lock (clients) clients.Add(client);
				new Thread(() => Serve(client)) { IsBackground = true, Name = "GameServer client" }.Start();
			}
		}

		void Serve(TcpClient client)
		{
			try
			{
				var stream = client.GetStream();
				for (;;)
				{
					var message = TcpWire.Read(stream);
					if (message == null || message.Kind == TcpWire.KindDisconnect) break;
					switch (message.Kind)
					{
						case TcpWire.KindConnect:
							Log("connect: " + message.Text);
							TcpWire.Write(stream, new TcpWire { Kind = TcpWire.KindConnectAck });
							break;
						case TcpWire.KindOperation:
							Answer(stream, message);
							break;
					}
				}
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
			{
			}
			finally
			{
				lock (clients) clients.Remove(client);
				client.Dispose();
			}
		}

		void Answer(Stream stream, TcpWire operation)
		{
			object value;
			var request = operation.Parameters.TryGetValue(0, out value) ? value as byte[] : null;
			if (request == null || request.Length == 0) return;
			var code = (RequestCode)request[0];
			byte[][] events;
			string key = KeyOf(code, request);
			if (!replies.TryGetValue(key, out events))
			{
				Log("request " + key + ": no reply in the data file");
				return;
			}
			var payload = new MemoryStream();
			foreach (var bytes in events)
			{
				payload.WriteByte((byte)bytes.Length);
				payload.WriteByte((byte)(bytes.Length >> 8));
				payload.Write(bytes, 0, bytes.Length);
			}
			var reply = new TcpWire { Kind = TcpWire.KindEvent };
			reply.Parameters[PayloadKey] = payload.ToArray();
			// Counted before it is written, so that a client that has read the reply sees it counted.
			Interlocked.Increment(ref Answered);
			TcpWire.Write(stream, reply);
			Log("request " + key + ": " + events.Length + " event(s)");
		}

		// The key of the request's reply: its name with the first of its number-valued parameters
		// that has a reply of its own, else its name alone.
		string KeyOf(RequestCode code, byte[] request)
		{
			var reader = new NetworkReader(request, 1);
			int count = reader.ReadParameterCount();
			for (int i = 0; i < count; i++)
			{
				byte parameter = reader.ReadParameterCode();
				long value;
				switch ((NetworkSerializeType)request[reader.GetPosition()])
				{
					case NetworkSerializeType.Byte: value = reader.ReadByte(); break;
					case NetworkSerializeType.SByte:
					case NetworkSerializeType.Short:
					case NetworkSerializeType.Int:
					case NetworkSerializeType.Long: value = reader.ReadPackInt64(); break;
					default: reader.SkipParameter(); continue;
				}
				string key = code + " " + parameter + "=" + value;
				if (replies.ContainsKey(key)) return key;
			}
			return code.ToString();
		}

		static Dictionary<string, byte[][]> LoadReplies(string path)
		{
			var result = new Dictionary<string, byte[][]>();
			using (var document = JsonDocument.Parse(File.ReadAllText(path)))
			{
				foreach (var request in document.RootElement.EnumerateObject())
				{
					if (request.Name == "$base")
					{
						foreach (var pair in LoadReplies(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), request.Value.GetString())))
						{
							result.TryAdd(pair.Key, pair.Value);
						}
						continue;
					}
					// The name must be a RequestCode; a parameter's "code=value" may follow it.
					Enum.Parse(typeof(RequestCode), request.Name.Split(' ')[0]);
					var events = new List<byte[]>();
					foreach (var e in request.Value.EnumerateArray())
					{
						events.Add(EncodeEvent(e));
					}
					result[request.Name] = events.ToArray();
				}
			}
			return result;
		}

		// Event code, parameter count, then each parameter's code and tagged value, as the
		// events' Read methods expect.
		static byte[] EncodeEvent(JsonElement e)
		{
			var buffer = new ByteBuffer(64);
			buffer.WriteByte((byte)(EventCode)Enum.Parse(typeof(EventCode), e.GetProperty("event").GetString()));
			var writer = new NetworkWriter(buffer);
			WriteParameters(buffer, writer, e);
			var bytes = new byte[buffer.GetPosition()];
			Array.Copy(buffer.GetBuffer(), bytes, bytes.Length);
			return bytes;
		}

		// The parameter count, then each parameter's code and tagged value. "Packet" (an object with
		// its own "parameters") and "Packets" (an array of such objects) nest parameter records, each
		// headed by a code byte (0) as ParameterPacketBase.Read expects.
		static void WriteParameters(ByteBuffer buffer, NetworkWriter writer, JsonElement e)
		{
			var parameters = e.TryGetProperty("parameters", out var list) ? list : default;
			int count = parameters.ValueKind == JsonValueKind.Array ? parameters.GetArrayLength() : 0;
			writer.WriteParameterCount(count);
			for (int i = 0; i < count; i++)
			{
				var p = parameters[i];
				var code = p.GetProperty("code");
				writer.WriteParameterCode(code.ValueKind == JsonValueKind.Number
					? code.GetByte()
					: (byte)typeof(ParameterCode).GetField(code.GetString()).GetValue(null));
				var v = p.GetProperty("value");
				switch (p.GetProperty("type").GetString())
				{
					case "Bool": writer.WriteBool(v.GetBoolean()); break;
					case "Byte": writer.WriteByte(v.GetByte()); break;
					case "Int": writer.WriteInt(v.GetInt32()); break;
					case "Long": writer.WriteLong(v.GetInt64()); break;
					case "Float": writer.WriteFloat(v.GetSingle()); break;
					case "String": writer.WriteString(v.GetString()); break;
					case "PackInt": writer.WritePackInt32(v.GetInt32()); break;
					case "PackLong": writer.WritePackInt64(v.GetInt64()); break;
					case "LongArray":
						var longs = new List<long>();
						foreach (var element in v.EnumerateArray()) longs.Add(element.GetInt64());
						writer.WriteLongArray(longs.ToArray(), 0, longs.Count);
						break;
					case "IntArray":
						var ints = new List<int>();
						foreach (var element in v.EnumerateArray()) ints.Add(element.GetInt32());
						writer.WriteIntArray(ints.ToArray(), 0, ints.Count);
						break;
					case "Packet":
						buffer.WriteByte((byte)NetworkSerializeType.ParameterPacket);
						buffer.WriteByte(0);
						WriteParameters(buffer, writer, v);
						break;
					case "Packets":
						buffer.WriteByte(0x09);
						buffer.WriteByte((byte)NetworkSerializeType.ParameterPacket);
						buffer.WriteByte((byte)v.GetArrayLength());
						buffer.WriteByte((byte)(v.GetArrayLength() >> 8));
						foreach (var element in v.EnumerateArray())
						{
							buffer.WriteByte(0);
							WriteParameters(buffer, writer, element);
						}
						break;
					default: throw new InvalidDataException("unknown value type " + p.GetProperty("type").GetString());
				}
			}
		}

		static void Log(string text)
		{
			Console.WriteLine("[GameServer] " + text);
		}
	}
}
