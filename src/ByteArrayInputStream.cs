using System;
using System.Text;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Reads the game's binary data (master tables, save files, packed events) from a byte array.
	/// Numbers are little-endian; a compressed string is its byte (UTF-8) or char (UTF-16) count as
	/// a 7-bit variable-length number, then the encoded text.
	/// Reading past the end throws IndexOutOfRangeException.
	/// </summary>
	public class ByteArrayInputStream
	{
		private byte[] _data;
		private int _position;

		public ByteArrayInputStream(byte[] data)
		{
			// A null array reads as empty.
			_data = data ?? new byte[0];
			_position = 0;
		}

		//! 終端に達したか
		public bool Eof()
		{
			return _position >= _data.Length;
		}

		public void Skip(int count)
		{
			_position += count;
		}

		public byte ReadByte()
		{
			return _data[_position++];
		}

		public sbyte ReadSByte()
		{
			return (sbyte)_data[_position++];
		}

		public bool ReadBool()
		{
			return _data[_position++] != 0;
		}

		public short ReadShort()
		{
			short value = ReadShort(_data, _position);
			_position += 2;
			return value;
		}

		public int ReadInt()
		{
			int value = ReadInt(_data, _position);
			_position += 4;
			return value;
		}

		public uint ReadUInt()
		{
			return (uint)ReadInt();
		}

		public long ReadLong()
		{
			uint low = ReadUInt();
			uint high = ReadUInt();
			return (long)(((ulong)high << 32) | low);
		}

		public float ReadFloat()
		{
			FloatInt u = new FloatInt();
			u.i = ReadInt();
			return u.f;
		}

		public void ReadVector3(out Vector3 value)
		{
			value.x = ReadFloat();
			value.y = ReadFloat();
			value.z = ReadFloat();
		}

		public string ReadCompressedUTF8()
		{
			int length = ReadCompressedLength();
			if (_position + length > _data.Length)
			{
				throw new IndexOutOfRangeException();
			}
			string value = Encoding.UTF8.GetString(_data, _position, length);
			_position += length;
			return value;
		}

		public string ReadCompressedUTF16()
		{
			int length = ReadCompressedLength();
			if (_position + length * 2 > _data.Length)
			{
				throw new IndexOutOfRangeException();
			}
			string value = Encoding.Unicode.GetString(_data, _position, length * 2);
			_position += length * 2;
			return value;
		}

		//! 可変長の長さ(7bitずつ、最上位bitが継続)
		private int ReadCompressedLength()
		{
			int value = 0;
			int shift = 0;
			byte b;
			do
			{
				b = ReadByte();
				value |= (b & 0x7F) << shift;
				shift += 7;
			} while ((b & 0x80) != 0);
			return value;
		}

		public static short ReadShort(byte[] data, int index)
		{
			return (short)(data[index] | (data[index + 1] << 8));
		}

		public static int ReadInt(byte[] data, int index)
		{
			return data[index]
				| (data[index + 1] << 8)
				| (data[index + 2] << 16)
				| (data[index + 3] << 24);
		}
	}
}
