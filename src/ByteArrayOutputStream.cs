/*
 * Builds a byte array in memory: each Write appends little-endian bytes to the MemoryStream, and
 * ToArray returns a copy of everything written so far.
 */
using System;
using System.IO;
using System.Text;

namespace Briletro
{
	/// <summary>
	/// Writes binary data in the form ByteArrayInputStream reads: little-endian numbers, compressed
	/// strings with a 7-bit variable-length count.
	/// </summary>
	public class ByteArrayOutputStream
	{
		private MemoryStream _stream = new MemoryStream();

		public ByteArrayOutputStream()
		{
		}

		public byte[] ToArray()
		{
			return _stream.ToArray();
		}

		public void WriteByte(byte value)
		{
			_stream.WriteByte(value);
		}

		public void WriteInt(int value)
		{
			byte[] work = new byte[4];
			WriteInt(work, 0, value);
			_stream.Write(work, 0, 4);
		}

		public void WriteUInt(uint value)
		{
			WriteInt((int)value);
		}

		public void WriteLong(long value)
		{
			// The low 32 bits go first, then the high 32, which is the order
			// ByteArrayInputStream.ReadLong reads them back.
			WriteInt((int)(value & 0xFFFFFFFFL));
			WriteInt((int)(value >> 32));
		}

		public void WriteCompressedUTF8(string value)
		{
			// A null string is written the same as an empty one: a single zero length byte.
			byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
			WriteCompressedLength(bytes.Length);
			_stream.Write(bytes, 0, bytes.Length);
		}

		private void WriteCompressedLength(int length)
		{
			uint value = (uint)length;
			// Seven bits per byte, low bits first, with the top bit set while more follow: 300
			// writes 0xAC then 0x02.
			while (value >= 0x80)
			{
				_stream.WriteByte((byte)(value | 0x80));
				value >>= 7;
			}
			_stream.WriteByte((byte)value);
		}

		public static void WriteInt(byte[] data, int index, int value)
		{
			data[index] = (byte)value;
			data[index + 1] = (byte)(value >> 8);
			data[index + 2] = (byte)(value >> 16);
			data[index + 3] = (byte)(value >> 24);
		}
	}
}
