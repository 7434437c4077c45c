// Stand-in for the Photon client library: the wire format of this replacement (not Photon's).
// stubs/GameServer speaks the same format.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ExitGames.Client.Photon
{
	/// <summary>
	/// One message on the TCP connection. Each is sent as a frame: a 4-byte little-endian body
	/// length, then kind, code, return code (2 bytes), text (2-byte length + UTF-8) and the
	/// parameters (count, then key, type and value of each; byte arrays and strings carry a 4-byte
	/// length).
	/// </summary>
	public sealed class TcpWire
	{
		public const byte KindConnect = 1;		// client: text = application name
		public const byte KindConnectAck = 2;	// server: the connection is accepted
		public const byte KindOperation = 3;	// client: code = operation code
		public const byte KindEvent = 4;		// server: code = event code
		public const byte KindResponse = 5;		// server: code = operation code, returnCode
		public const byte KindDisconnect = 6;	// either side; from the server returnCode is a StatusCode or 0

		const byte TypeBytes = 1;
		const byte TypeString = 2;
		const byte TypeInt = 3;
		const byte TypeByte = 4;
		const int MaxFrame = 16 * 1024 * 1024;

		public byte Kind;
		public byte Code;
		public short ReturnCode;
		public string Text = string.Empty;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

		public static void Write(Stream stream, TcpWire message)
		{
			var body = new MemoryStream();
			var w = new BinaryWriter(body, Encoding.UTF8);
			w.Write(message.Kind);
			w.Write(message.Code);
			w.Write(message.ReturnCode);
			var text = Encoding.UTF8.GetBytes(message.Text ?? string.Empty);
			w.Write((ushort)text.Length);
			w.Write(text);
			w.Write((byte)message.Parameters.Count);
			foreach (var pair in message.Parameters)
			{
				w.Write(pair.Key);
				switch (pair.Value)
				{
					case byte[] bytes:
						w.Write(TypeBytes); w.Write(bytes.Length); w.Write(bytes);
						break;
					case ArraySegment<byte> segment:
						w.Write(TypeBytes); w.Write(segment.Count); w.Write(segment.Array, segment.Offset, segment.Count);
						break;
					case string s:
						var sb = Encoding.UTF8.GetBytes(s);
						w.Write(TypeString); w.Write(sb.Length); w.Write(sb);
						break;
					case int i:
						w.Write(TypeInt); w.Write(i);
						break;
					case byte b:
						w.Write(TypeByte); w.Write(b);
						break;
					default:
						throw new ArgumentException("TcpWire: unsupported parameter type " + (pair.Value == null ? "null" : pair.Value.GetType().Name));
				}
			}
			w.Flush();
			var frame = new byte[4 + body.Length];
			BitConverter.TryWriteBytes(new Span<byte>(frame, 0, 4), (int)body.Length);
			Array.Copy(body.GetBuffer(), 0, frame, 4, body.Length);
			stream.Write(frame, 0, frame.Length);
			stream.Flush();
		}

		/// <summary>Reads one message; null when the other side closed the connection.</summary>
		public static TcpWire Read(Stream stream)
		{
			var head = new byte[4];
			if (!ReadFully(stream, head)) return null;
			int length = BitConverter.ToInt32(head, 0);
			if (length < 0 || length > MaxFrame) throw new IOException("TcpWire: bad frame length " + length);
			var body = new byte[length];
			if (!ReadFully(stream, body)) return null;
			var r = new BinaryReader(new MemoryStream(body), Encoding.UTF8);
			var message = new TcpWire();
			message.Kind = r.ReadByte();
			message.Code = r.ReadByte();
			message.ReturnCode = r.ReadInt16();
			message.Text = Encoding.UTF8.GetString(r.ReadBytes(r.ReadUInt16()));
			int count = r.ReadByte();
			for (int i = 0; i < count; i++)
			{
				byte key = r.ReadByte();
				byte type = r.ReadByte();
				switch (type)
				{
					case TypeBytes: message.Parameters[key] = r.ReadBytes(r.ReadInt32()); break;
					case TypeString: message.Parameters[key] = Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt32())); break;
					case TypeInt: message.Parameters[key] = r.ReadInt32(); break;
					case TypeByte: message.Parameters[key] = r.ReadByte(); break;
					default: throw new IOException("TcpWire: unknown parameter type " + type);
				}
			}
			return message;
		}

		static bool ReadFully(Stream stream, byte[] buffer)
		{
			int read = 0;
			while (read < buffer.Length)
			{
				int n = stream.Read(buffer, read, buffer.Length - read);
				if (n <= 0) return false;
				read += n;
			}
			return true;
		}
	}
}
