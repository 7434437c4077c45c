using System;

namespace Briletro
{
	/// <summary>
	/// Growing byte array that NetworkWriter writes a request into. GetBuffer returns the array
	/// itself (it may be longer than the data); GetPosition is the number of bytes written.
	/// </summary>
	public class ByteBuffer
	{
		private byte[] _buffer;
		private int _position;

		public ByteBuffer(int capacity)
		{
			_buffer = new byte[Math.Max(capacity, 1)];
			_position = 0;
		}

		public void WriteByte(byte value)
		{
			Reserve(1);
			_buffer[_position++] = value;
		}

		public void Write(byte[] buffer, int offset, int count)
		{
			Reserve(count);
			Buffer.BlockCopy(buffer, offset, _buffer, _position, count);
			_position += count;
		}

		public byte[] GetBuffer()
		{
			return _buffer;
		}

		public int GetPosition()
		{
			return _position;
		}

		public void SeekToBegin()
		{
			_position = 0;
		}

		private void Reserve(int count)
		{
			if (_position + count <= _buffer.Length)
			{
				return;
			}
			int size = _buffer.Length;
			while (size < _position + count)
			{
				size *= 2;
			}
			Array.Resize(ref _buffer, size);
		}
	}
}
