/*
 * Encodes and decodes a tagged, little-endian binary format. NetworkWriter appends each value to a
 * ByteBuffer as a one-byte NetworkSerializeType tag followed by its payload. NetworkReader walks a
 * byte array with a single cursor, checking each tag before it decodes and advances. Strings carry
 * a two-byte byte count before their UTF-8 bytes; arrays carry a header with their element type
 * and a two-byte count, and their elements have no tags of their own. Parameter packets get the
 * same reader or writer through ParameterPacketBase.Read or Write, so nested data shares one
 * cursor or stream and reads must follow the exact order of the writes.
 */
using System;
using System.Text;

namespace Briletro
{
    /// <summary>
    /// Decodes values from one byte array using _position as its only cursor; each read starts at
    /// the cursor and leaves it just past what it consumed, so the next call picks up where the
    /// last one stopped. Fixed-size reads rely only on the array's own bounds check, so only
    /// length-prefixed values go through CheckLength.
    /// </summary>
    public class NetworkReader
    {
        byte[] _buffer;
        /// <summary>
        /// Index of the next unread byte; the constructors and Replace set it, and every read
        /// advances it.
        /// </summary>
        int _position;
        public NetworkReader(byte[] buffer)
        {
            _buffer = buffer;
        }
        /// <summary>
        /// Starts the cursor at offset, so the first read takes its tag from buffer[offset].
        /// </summary>
        public NetworkReader(byte[] buffer, int offset)
        {
            _buffer = buffer;
            _position = offset;
        }
        /// <summary>
        /// Strings are decoded as UTF-8 from a byte count, so their length prefixes count bytes,
        /// not characters.
        /// </summary>
        static System.Text.Encoding _encoding = System.Text.Encoding.UTF8;
        /// <summary>
        /// Reuses this reader for a new array and rewinds the cursor to 0; an offset given to the
        /// constructor is not kept.
        /// </summary>
        public void Replace(byte[] buffer)
        {
            _buffer = buffer;
            _position = 0;
        }
        /// <summary>
        /// Any non-zero payload byte reads as true, so 0x02 is true just as 0x01 is.
        /// </summary>
        public bool ReadBool()
        {
            // Each typed read consumes the tag byte first and throws through ThrowReadType if it
            // names another type, so a reader that drifts out of step with the writer fails at the
            // next read instead of returning a wrong value.
            var type = (NetworkSerializeType)_buffer[_position++];
            if (type != NetworkSerializeType.Bool) ThrowReadType("ReadBool", type);
            return _buffer[_position++] != 0 ? true : false;
        }
        /// <summary>
        /// signed byte
        /// </summary>
        /// <returns></returns>
        public sbyte ReadSByte()
        {
            var type = (NetworkSerializeType)_buffer[_position++];
            if (type != NetworkSerializeType.SByte) ThrowReadType("ReadSByte", type);
            return (sbyte)_buffer[_position++];
        }
        public byte ReadByte()
        {
            var type = (NetworkSerializeType)_buffer[_position++];
            if (type != NetworkSerializeType.Byte) ThrowReadType("ReadByte", type);
            return _buffer[_position++];
        }
        public short ReadShort()
        {
            var type = (NetworkSerializeType)_buffer[_position++];
            if (type != NetworkSerializeType.Short) ThrowReadType("ReadShort", type);
            // Low byte first: bytes 0x34 0x12 give 0x1234 (4660), and 0xFF 0xFF casts to -1. C#
            // evaluates operands left to right, so each _position++ takes the next byte in order.
            return (short)(_buffer[_position++]
                | (_buffer[_position++] << 8));
        }
        public ushort ReadUShort()
        {
            var type = (NetworkSerializeType)_buffer[_position++];
            if (type != NetworkSerializeType.UShort) ThrowReadType("ReadUShort", type);
            // Same layout as ReadShort, but 0xFF 0xFF stays 65535 after the ushort cast.
            return (ushort)(_buffer[_position++]
                | (_buffer[_position++] << 8));
        }
        public int ReadInt()
        {
            var type = (NetworkSerializeType)_buffer[_position++];
            if (type != NetworkSerializeType.Int) ThrowReadType("ReadInt", type);
            // The top byte shifted by 24 lands in the sign bit, so 0x00 0x00 0x00 0x80 yields
            // int.MinValue without an extra cast.
            return (int)(_buffer[_position++]
                | (_buffer[_position++] << 8)
                | (_buffer[_position++] << 16)
                | (_buffer[_position++] << 24));
        }
        public uint ReadUInt()
        {
            var type = (NetworkSerializeType)_buffer[_position++];
            if (type != NetworkSerializeType.UInt) ThrowReadType("ReadUInt", type);
            // The top byte is shifted as a uint so that bit 31 joins the result as an unsigned
            // bit; the lower three bytes cannot reach the int sign bit.
            return (uint)(_buffer[_position++]
                | (_buffer[_position++] << 8)
                | (_buffer[_position++] << 16))
                | ((uint)_buffer[_position++] << 24);
        }
        public long ReadLong()
        {
            var type = (NetworkSerializeType)_buffer[_position++];
            if (type != NetworkSerializeType.Long) ThrowReadType("ReadLong", type);
            // Each byte after the first is widened to long before shifting; an int shift count is
            // taken mod 32, so without the cast << 32 would leave the byte at bit 0 and corrupt
            // the low word.
            return _buffer[_position++]
                | ((long)_buffer[_position++] << 8)
                | ((long)_buffer[_position++] << 16)
                | ((long)_buffer[_position++] << 24)
                | ((long)_buffer[_position++] << 32)
                | ((long)_buffer[_position++] << 40)
                | ((long)_buffer[_position++] << 48)
                | ((long)_buffer[_position++] << 56);
        }
        public ulong ReadULong()
        {
            var type = (NetworkSerializeType)_buffer[_position++];
            if (type != NetworkSerializeType.ULong) ThrowReadType("ReadULong", type);
            // Widened to ulong for the same reason as in ReadLong; the first byte is promoted when
            // it is ORed with the ulong operands.
            return _buffer[_position++]
                | ((ulong)_buffer[_position++] << 8)
                | ((ulong)_buffer[_position++] << 16)
                | ((ulong)_buffer[_position++] << 24)
                | ((ulong)_buffer[_position++] << 32)
                | ((ulong)_buffer[_position++] << 40)
                | ((ulong)_buffer[_position++] << 48)
                | ((ulong)_buffer[_position++] << 56);
        }
        public float ReadFloat()
        {
            var type = (NetworkSerializeType)_buffer[_position++];
            if (type != NetworkSerializeType.Float) ThrowReadType("ReadFloat", type);
            // The four bytes are assembled as in ReadInt into union.i and returned through
            // union.f, the reverse of WriteFloat, which sets union.f and sends union.i.
            var union = new FloatInt();
            union.i = _buffer[_position++]
                | (_buffer[_position++] << 8)
                | (_buffer[_position++] << 16)
                | (_buffer[_position++] << 24);
            return union.f;
        }
        public double ReadDouble()
        {
            var type = (NetworkSerializeType)_buffer[_position++];
            if (type != NetworkSerializeType.Double) ThrowReadType("ReadDouble", type);
            // Same as ReadFloat with eight bytes, each widened to long before its shift.
            var union = new DoubleLong();
            union.l = _buffer[_position++]
                | ((long)_buffer[_position++] << 8)
                | ((long)_buffer[_position++] << 16)
                | ((long)_buffer[_position++] << 24)
                | ((long)_buffer[_position++] << 32)
                | ((long)_buffer[_position++] << 40)
                | ((long)_buffer[_position++] << 48)
                | ((long)_buffer[_position++] << 56);
            return union.d;
        }
        public string ReadString()
        {
            var type = (NetworkSerializeType)_buffer[_position++];
            if (type != NetworkSerializeType.String) ThrowReadType("ReadString", type);
            // The byte count is a signed 16-bit value, so only 0 to 32767 can pass, and it must
            // also fit in the bytes left after the prefix. E.g. with a 10-byte buffer and the
            // cursor at 4 after the prefix, a length of 7 throws and 6 is accepted.
            var length = CheckLength("ReadString", (short)(_buffer[_position++] | (_buffer[_position++] << 8)), 1);
            var start = _position;
            // The cursor moves past the text before decoding; a length of 0 decodes as an empty
            // string.
            _position += length;
            return _encoding.GetString(_buffer, start, length);
        }
        /// <summary>
        /// int 계열 값을 타입 구분 없이 일기 위해 만든 함수
        /// int, short, byte가 들어가 있을 수 있음
        /// </summary>
        /// <returns></returns>
        public int ReadPackInt32()
        {
            // Peeks at the tag without advancing, because the chosen typed read consumes and
            // checks the tag itself. SByte, Short and Int are the tags WritePackInt32 can emit;
            // any other throws.
            var type = (NetworkSerializeType)_buffer[_position];
            switch (type)
            {
                case NetworkSerializeType.SByte: return ReadSByte();
                case NetworkSerializeType.Short: return ReadShort();
                case NetworkSerializeType.Int: return ReadInt();
                default: ThrowReadType("ReadPackInt32", type); break;
            }
            // Never reached, since ThrowReadType always throws; the compiler still needs a return
            // on this path.
            return 0;
        }
        /// <summary>
        /// unsigned int 계열 값을 타입 구분 없이 일기 위해 만든 함수
        /// uint, ushort, byte가 들어가 있을 수 있음
        /// </summary>
        /// <returns></returns>
        public uint ReadPackUInt32()
        {
            // Accepts Byte, UShort or UInt, the three tags WritePackUInt32 chooses from; the value
            // is widened to uint on return.
            var type = (NetworkSerializeType)_buffer[_position];
            switch (type)
            {
                case NetworkSerializeType.Byte: return ReadByte();
                case NetworkSerializeType.UShort: return ReadUShort();
                case NetworkSerializeType.UInt: return ReadUInt();
                default: ThrowReadType("ReadPackUInt32", type); break;
            }
            return 0;
        }
        /// <summary>
        /// long 계열 값을 타입 구분 없이 일기 위해 만든 함수
        /// long, int, short, byte가 들어가 있을 수 있음
        /// </summary>
        /// <returns></returns>
        public long ReadPackInt64()
        {
            // Peeks as ReadPackInt32 does and adds Long, matching the four tags WritePackInt64
            // chooses from.
            var type = (NetworkSerializeType)_buffer[_position];
            switch (type)
            {
                case NetworkSerializeType.SByte: return ReadSByte();
                case NetworkSerializeType.Short: return ReadShort();
                case NetworkSerializeType.Int: return ReadInt();
                case NetworkSerializeType.Long: return ReadLong();
                default: ThrowReadType("ReadPackInt64", type); break;
            }
            return 0;
        }
        /// <summary>
        /// unsigned long 계열 값을 타입 구분 없이 일기 위해 만든 함수
        /// ulong, uint, ushort, byte가 들어가 있을 수 있음
        /// </summary>
        /// <returns></returns>
        public ulong ReadPackUInt64()
        {
            // Accepts the four unsigned tags WritePackUInt64 chooses from; a signed tag such as
            // SByte throws here.
            var type = (NetworkSerializeType)_buffer[_position];
            switch (type)
            {
                case NetworkSerializeType.Byte: return ReadByte();
                case NetworkSerializeType.UShort: return ReadUShort();
                case NetworkSerializeType.UInt: return ReadUInt();
                case NetworkSerializeType.ULong: return ReadULong();
                default: ThrowReadType("ReadPackUInt64", type); break;
            }
            return 0;
        }
        /// <summary>
        /// Event codes, parameter codes and parameter counts have no tag byte; they are raw framing
        /// inside a packet, in the order SkipParameterPacket reads them.
        /// </summary>
        public EventCode ReadEventCode()
        {
            return (EventCode)_buffer[_position++];
        }
        public byte ReadParameterCode()
        {
            return _buffer[_position++];
        }
        public int ReadParameterCount()
        {
            // Two bytes low first, read as a signed short: 0xFF 0xFF gives -1, which makes a
            // counting loop run zero times.
            return (short)(_buffer[_position++] | (_buffer[_position++] << 8));
        }
        /// <summary>
        /// Checks the packet tag, then lets the given instance read its own body from this reader,
        /// so the body moves the same cursor.
        /// </summary>
        public void ReadParameterPacket(ParameterPacketBase value)
        {
            var type = (NetworkSerializeType)_buffer[_position++];
            if (type != NetworkSerializeType.ParameterPacket) ThrowReadType("ReadParameterPacket", type);
            value.Read(this);
        }
        /// <summary>
        /// Same as the overload above, but creates the packet with its parameterless constructor.
        /// </summary>
        public T ReadParameterPacket<T>() where T : ParameterPacketBase, new()
        {
            var type = (NetworkSerializeType)_buffer[_position++];
            if (type != NetworkSerializeType.ParameterPacket) ThrowReadType("ReadParameterPacket", type);
            var value = new T();
            value.Read(this);
            return value;
        }

        public byte[] ReadByteArray()
        {
            // Array values open with two fixed header bytes instead of one tag. If either byte
            // differs, the error reports both bytes as one low-first number, e.g. 0x02 then 0x01
            // is reported as 258.
            if (_buffer[_position] != 0x09 || _buffer[_position + 1] != 1) ThrowReadType("ReadByteArray", (NetworkSerializeType)(_buffer[_position] | (_buffer[_position + 1] << 8)));
            _position += 2;
            // Element size 1: the count cannot exceed the bytes left after the count prefix.
            var length = CheckLength("ReadByteArray", (short)(_buffer[_position++] | (_buffer[_position++] << 8)), 1);
            var result = new byte[length];
            for (int i = 0; i < length; ++i)
            {
                result[i] = _buffer[_position++];
            }
            return result;
        }
        public int[] ReadIntArray()
        {
            if (_buffer[_position] != 0x09 || _buffer[_position + 1] != 3) ThrowReadType("ReadIntArray", (NetworkSerializeType)(_buffer[_position] | (_buffer[_position + 1] << 8)));
            _position += 2;
            // Each element takes 4 bytes, so CheckLength compares count × 4 with what remains; a
            // count of 3 needs 12 bytes after the prefix.
            var length = CheckLength("ReadIntArray", (short)(_buffer[_position++] | (_buffer[_position++] << 8)), 4);
            var result = new int[length];
            for (int i = 0; i < length; ++i)
            {
                // Elements carry no tag; each is four bytes low first, as in ReadInt.
                result[i] = _buffer[_position++]
                    | (_buffer[_position++] << 8)
                    | (_buffer[_position++] << 16)
                    | (_buffer[_position++] << 24);
            }
            return result;
        }
        public uint[] ReadUIntArray()
        {
            if (_buffer[_position] != 0x09 || _buffer[_position + 1] != 12) ThrowReadType("ReadUIntArray", (NetworkSerializeType)(_buffer[_position] | (_buffer[_position + 1] << 8)));
            _position += 2;
            var length = CheckLength("ReadUIntArray", (short)(_buffer[_position++] | (_buffer[_position++] << 8)), 4);
            var result = new uint[length];
            for (int i = 0; i < length; ++i)
            {
                // Each element is decoded like ReadUInt, with the top byte shifted as a uint.
                result[i] = (uint)(_buffer[_position++]
                    | (_buffer[_position++] << 8)
                    | (_buffer[_position++] << 16))
                    | ((uint)_buffer[_position++] << 24);
            }
            return result;
        }
        public long[] ReadLongArray()
        {
            if (_buffer[_position] != 0x09 || _buffer[_position + 1] != 4) ThrowReadType("ReadLongArray", (NetworkSerializeType)(_buffer[_position] | (_buffer[_position + 1] << 8)));
            _position += 2;
            var length = CheckLength("ReadLongArray", (short)(_buffer[_position++] | (_buffer[_position++] << 8)), 8);
            var result = new long[length];
            for (int i = 0; i < length; ++i)
            {
                // Each eight-byte element is decoded like ReadLong, with every byte after the
                // first widened before its shift.
                result[i] = _buffer[_position++]
                    | ((long)_buffer[_position++] << 8)
                    | ((long)_buffer[_position++] << 16)
                    | ((long)_buffer[_position++] << 24)
                    | ((long)_buffer[_position++] << 32)
                    | ((long)_buffer[_position++] << 40)
                    | ((long)_buffer[_position++] << 48)
                    | ((long)_buffer[_position++] << 56);
            }
            return result;
        }
        public float[] ReadFloatArray()
        {
            if (_buffer[_position] != 0x09 || _buffer[_position + 1] != 5) ThrowReadType("ReadFloatArray", (NetworkSerializeType)(_buffer[_position] | (_buffer[_position + 1] << 8)));
            _position += 2;
            var length = CheckLength("ReadFloatArray", (short)(_buffer[_position++] | (_buffer[_position++] << 8)), 4);
            var result = new float[length];
            // One FloatInt is reused for all elements, since each iteration overwrites union.i
            // before reading union.f.
            var union = new FloatInt();
            for (int i = 0; i < length; ++i)
            {
                union.i = _buffer[_position++]
                    | (_buffer[_position++] << 8)
                    | (_buffer[_position++] << 16)
                    | (_buffer[_position++] << 24);
                result[i] = union.f;
            }
            return result;
        }
        public string[] ReadStringArray()
        {
            if (_buffer[_position] != 0x09 || _buffer[_position + 1] != 8) ThrowReadType("ReadStringArray", (NetworkSerializeType)(_buffer[_position] | (_buffer[_position + 1] << 8)));
            _position += 2;
            // Each string needs at least its two-byte prefix, so 2 is a lower bound per element
            // rather than its size; each string's own length is checked again inside the loop.
            var length = CheckLength("ReadStringArray", (short)(_buffer[_position++] | (_buffer[_position++] << 8)), 2);
            var result = new string[length];
            for (int i = 0; i < length; ++i)
            {
                // Element strings have only a byte-count prefix and no tag, the shape
                // WriteStringArray produces through WriteStringBytes with start 0.
                var stringLength = CheckLength("ReadStringArray", (short)(_buffer[_position++] | (_buffer[_position++] << 8)), 1);
                var start = _position;
                _position += stringLength;
                result[i] = _encoding.GetString(_buffer, start, stringLength);
            }
            return result;
        }
        public T[] ReadParameterPacketArray<T>() where T : ParameterPacketBase, new()
        {
            if (_buffer[_position] != 0x09 || _buffer[_position + 1] != 80) ThrowReadType("ReadParameterPacketArray", (NetworkSerializeType)(_buffer[_position] | (_buffer[_position + 1] << 8)));
            _position += 2;
            // Element size 0 rejects only negative counts, since a packet's size is unknown until
            // it is read; running past the end then fails inside the packets' own reads.
            var length = CheckLength("ReadParameterPacketArray", (short)(_buffer[_position++] | (_buffer[_position++] << 8)), 0);
            var result = new T[length];
            for (int i = 0; i < length; ++i)
            {
                // Elements carry no packet tag, matching WriteParameterPacketArray, which calls
                // Write on each element directly.
                var value = new T();
                value.Read(this);
                result[i] = value;
            }
            return result;
        }
        /// <summary>
        /// Subtracting a value taken before a read from this one gives the number of bytes that
        /// read consumed.
        /// </summary>
        public int GetPosition()
        {
            return _position;
        }
        public void SkipParameter()
        {
            // Consumes the tag, then moves the cursor past the payload without decoding it.
            // Fixed-size types advance by their width of 1, 2, 4 or 8 bytes; strings, packets and
            // arrays go to helpers that read their length prefixes.
            var serializeType = (NetworkSerializeType)_buffer[_position++];
            switch (serializeType)
            {
                case NetworkSerializeType.Byte:
                case NetworkSerializeType.Bool:
                case NetworkSerializeType.SByte:
                    ++_position;
                    break;
                case NetworkSerializeType.Short:
                case NetworkSerializeType.UShort:
                    _position += 2;
                    break;
                case NetworkSerializeType.Int:
                case NetworkSerializeType.Float:
                case NetworkSerializeType.UInt:
                    _position += 4;
                    break;
                case NetworkSerializeType.Long:
                case NetworkSerializeType.Double:
                case NetworkSerializeType.ULong:
                    _position += 8;
                    break;
                case NetworkSerializeType.String:
                    SkipString();
                    break;
                case NetworkSerializeType.ParameterPacket:
                    SkipParameterPacket();
                    break;
                // Only the ArrayID tag has been consumed, so SkipArray starts at the element-type
                // byte.
                case NetworkSerializeType.ArrayID:
                    SkipArray();
                    break;
                default:
                    ThrowReadType("SkipParameter", serializeType);
                    break;
            }
        }
        void SkipString()
        {
            // Reads the length without moving the cursor, so headerSize 2 makes CheckLength
            // discount the prefix still ahead; then the prefix and text are skipped together. E.g.
            // with the cursor at 10 and a length of 5, the cursor moves to 17.
            var length = CheckLength("SkipString", (short)(_buffer[_position] | (_buffer[_position + 1] << 8)), 1, 2);
            _position += 2 + length;
        }
        /// <summary>
        /// Zero-header overload for callers that have already moved the cursor past the length
        /// prefix.
        /// </summary>
        int CheckLength(string funcName, int length, int elementSize)
        {
            return CheckLength(funcName, length, elementSize, 0);
        }
        int CheckLength(string funcName, int length, int elementSize, int headerSize)
        {
            // Rejects negative counts and counts whose minimum size exceeds the bytes after the
            // cursor and any unread header. The product is computed in long so a large count
            // cannot overflow. E.g. with buffer length 20, cursor 5 and header 3, a count of 3 at
            // elementSize 4 needs 12 ≤ 12 and passes, while a count of 4 needs 16 and throws.
            if (length < 0 || (long)length * elementSize > (long)_buffer.Length - _position - headerSize)
                throw new System.Exception(funcName + "(): length " + length + " pos: " + _position + " bytes: " + _buffer.Length);
            return length;
        }
        /// <summary>
        /// A packet body is a one-byte event code, a two-byte count, then that many pairs of a
        /// one-byte parameter code and a tagged value. The codes are read only to advance the
        /// cursor; nested packets and arrays recurse through SkipParameter.
        /// </summary>
        void SkipParameterPacket()
        {
            // EventCode
            ReadEventCode();
            var count = ReadParameterCount();
            for (int i = 0; i < count; i++)
            {
                // ParameterCode
                ReadParameterCode();
                SkipParameter();
            }
        }
        void SkipArray()
        {
            // Peeks at the element-type byte and the two count bytes; each branch checks the count
            // with headerSize 3 for these unread bytes before advancing. Fixed-size elements skip
            // 3 + count × size, so three Int elements move the cursor 3 + 12 = 15 bytes.
            var serializeType = (NetworkSerializeType)_buffer[_position];
            var length = (short)(_buffer[_position + 1] | (_buffer[_position + 2] << 8));
            switch (serializeType)
            {
                case NetworkSerializeType.Byte:
                case NetworkSerializeType.Bool:
                case NetworkSerializeType.SByte:
                    _position += 3 + (CheckLength("SkipArray", length, 1, 3) * 1);
                    break;
                case NetworkSerializeType.Short:
                case NetworkSerializeType.UShort:
                    _position += 3 + (CheckLength("SkipArray", length, 2, 3) * 2);
                    break;
                case NetworkSerializeType.Int:
                case NetworkSerializeType.Float:
                case NetworkSerializeType.UInt:
                    _position += 3 + (CheckLength("SkipArray", length, 4, 3) * 4);
                    break;
                case NetworkSerializeType.Long:
                case NetworkSerializeType.Double:
                case NetworkSerializeType.ULong:
                    _position += 3 + (CheckLength("SkipArray", length, 8, 3) * 8);
                    break;
                case NetworkSerializeType.String:
                    // Strings, packets and nested arrays vary in size, so CheckLength only
                    // enforces a lower bound per element: 2 for a string's length prefix, 3 for a
                    // packet's code and count, and 3 for an array's type and count.
                    CheckLength("SkipArray", length, 2, 3);
                    _position += 3;
                    // Elements have no tag, so each string is skipped straight from its length
                    // prefix.
                    for (int i = 0; i < length; i++)
                    {
                        SkipString();
                    }
                    break;
                case NetworkSerializeType.ParameterPacket:
                    CheckLength("SkipArray", length, 3, 3);
                    _position += 3;
                    for (int i = 0; i < length; i++)
                    {
                        SkipParameterPacket();
                    }
                    break;
                // Nested arrays carry no ArrayID tag of their own; each starts at its element-type
                // byte, which is why SkipArray recurses directly.
                case NetworkSerializeType.ArrayID:
                    CheckLength("SkipArray", length, 3, 3);
                    _position += 3;
                    for (int i = 0; i < length; i++)
                    {
                        SkipArray();
                    }
                    break;
                default:
                    ThrowReadType("SkipArray", serializeType);
                    break;
            }
        }
        void ThrowReadType(string funcName, NetworkSerializeType type)
        {
            // Always throws. The message holds the calling function, the unexpected tag as a
            // number, the cursor, the buffer length and the whole buffer as dash-separated hex
            // from BitConverter.ToString, so it grows with the buffer.
            throw new System.Exception(funcName + "(): " + (int)type + " pos: " + _position + " bytes: " + _buffer.Length + ". " + ((_buffer != null) ? BitConverter.ToString(_buffer) : string.Empty));
        }
    }
    /// <summary>
    /// Mirror of NetworkReader: each Write method builds a tag and a low-byte-first payload in the
    /// scratch buffer and passes the filled prefix to _stream.Write, producing the exact byte
    /// sequence the matching Read method expects.
    /// </summary>
    public class NetworkWriter
    {
        ByteBuffer _stream;
        public NetworkWriter(ByteBuffer stream)
        {
            _stream = stream;
        }
        static System.Text.Encoding _encoding = System.Text.Encoding.UTF8;
        /// <summary>
        /// Static scratch array shared by every NetworkWriter; each method fills it and passes it
        /// to _stream before returning, and array writers refill it for each element. Its 512-byte
        /// size matters only to WriteStringBytes, which switches to a separate array for longer
        /// text.
        /// </summary>
        static byte[] _buffer = new byte[512];
        public void WriteBool(bool value)
        {
            _buffer[0] = (byte)NetworkSerializeType.Bool;
            if (value) _buffer[1] = 1;
            else _buffer[1] = 0;
            _stream.Write(_buffer, 0, 2);
        }
        /// <summary>
        /// signed byte
        /// </summary>
        /// <param name="value"></param>
        public void WriteSByte(sbyte value)
        {
            _buffer[0] = (byte)NetworkSerializeType.SByte;
            _buffer[1] = (byte)value;
            _stream.Write(_buffer, 0, 2);
        }
        public void WriteByte(byte value)
        {
            _buffer[0] = (byte)NetworkSerializeType.Byte;
            _buffer[1] = value;
            _stream.Write(_buffer, 0, 2);
        }
        public void WriteShort(short value)
        {
            _buffer[0] = (byte)NetworkSerializeType.Short;
            // Casting to byte keeps the low eight bits, so value and value >> 8 give the low and
            // high bytes: 4660 (0x1234) writes 0x34 then 0x12.
            _buffer[1] = (byte)value;
            _buffer[2] = (byte)(value >> 8);
            _stream.Write(_buffer, 0, 3);
        }
        public void WriteUShort(ushort value)
        {
            _buffer[0] = (byte)NetworkSerializeType.UShort;
            _buffer[1] = (byte)value;
            _buffer[2] = (byte)(value >> 8);
            _stream.Write(_buffer, 0, 3);
        }
        public void WriteInt(int value)
        {
            _buffer[0] = (byte)NetworkSerializeType.Int;
            _buffer[1] = (byte)value;
            _buffer[2] = (byte)(value >> 8);
            _buffer[3] = (byte)(value >> 16);
            // The shift keeps the sign but each byte cast drops it, so -1 writes four 0xFF bytes
            // and ReadInt restores -1.
            _buffer[4] = (byte)(value >> 24);
            _stream.Write(_buffer, 0, 5);
        }
        public void WriteUInt(uint value)
        {
            _buffer[0] = (byte)NetworkSerializeType.UInt;
            _buffer[1] = (byte)value;
            _buffer[2] = (byte)(value >> 8);
            _buffer[3] = (byte)(value >> 16);
            _buffer[4] = (byte)(value >> 24);
            _stream.Write(_buffer, 0, 5);
        }
        public void WriteLong(long value)
        {
            _buffer[0] = (byte)NetworkSerializeType.Long;
            _buffer[1] = (byte)value;
            _buffer[2] = (byte)(value >> 8);
            _buffer[3] = (byte)(value >> 16);
            _buffer[4] = (byte)(value >> 24);
            _buffer[5] = (byte)(value >> 32);
            _buffer[6] = (byte)(value >> 40);
            _buffer[7] = (byte)(value >> 48);
            _buffer[8] = (byte)(value >> 56);
            // Nine bytes in all: the tag plus eight payload bytes, low first.
            _stream.Write(_buffer, 0, 9);
        }
        public void WriteULong(ulong value)
        {
            _buffer[0] = (byte)NetworkSerializeType.ULong;
            _buffer[1] = (byte)value;
            _buffer[2] = (byte)(value >> 8);
            _buffer[3] = (byte)(value >> 16);
            _buffer[4] = (byte)(value >> 24);
            _buffer[5] = (byte)(value >> 32);
            _buffer[6] = (byte)(value >> 40);
            _buffer[7] = (byte)(value >> 48);
            _buffer[8] = (byte)(value >> 56);
            _stream.Write(_buffer, 0, 9);
        }
        public void WriteFloat(float value)
        {
            var union = new FloatInt();
            // Setting union.f and sending union.i puts the float's bits on the wire as an int,
            // which ReadFloat turns back the other way.
            union.f = value;
            _buffer[0] = (byte)NetworkSerializeType.Float;
            _buffer[1] = (byte)(union.i);
            _buffer[2] = (byte)(union.i >> 8);
            _buffer[3] = (byte)(union.i >> 16);
            _buffer[4] = (byte)(union.i >> 24);
            _stream.Write(_buffer, 0, 5);
        }
        public void WriteDouble(double value)
        {
            var union = new DoubleLong();
            union.d = value;
            _buffer[0] = (byte)NetworkSerializeType.Double;
            _buffer[1] = (byte)(union.l);
            _buffer[2] = (byte)(union.l >> 8);
            _buffer[3] = (byte)(union.l >> 16);
            _buffer[4] = (byte)(union.l >> 24);
            _buffer[5] = (byte)(union.l >> 32);
            _buffer[6] = (byte)(union.l >> 40);
            _buffer[7] = (byte)(union.l >> 48);
            _buffer[8] = (byte)(union.l >> 56);
            _stream.Write(_buffer, 0, 9);
        }
        public void WriteString(string value)
        {
            // The tag goes into _buffer[0], so WriteStringBytes starts the length at index 1, and
            // the tag, prefix and text go out in one Write when they fit.
            _buffer[0] = (byte)NetworkSerializeType.String;
            WriteStringBytes(value, 1);
        }
        /// <summary>
        /// The UTF-8 length as two bytes from _buffer[start], then the text's bytes. A text longer
        /// than the scratch buffer is written from an array of its own.
        /// </summary>
        private void WriteStringBytes(string value, int start)
        {
            // GetByteCount gives the UTF-8 byte count, which can exceed value.Length because an
            // accented letter takes two bytes; a null string throws here.
            var length = _encoding.GetByteCount(value);
            _buffer[start] = (byte)(length);
            _buffer[start + 1] = (byte)(length >> 8);
            var headerLength = start + 2;
            // With start 1, a 600-byte text gives 603 > 512, so the tag and prefix are written
            // first and then the text from a fresh array; a 100-byte text fits and goes out in one
            // write of 103 bytes.
            if (length + headerLength > _buffer.Length)
            {
                _stream.Write(_buffer, 0, headerLength);
                _stream.Write(_encoding.GetBytes(value), 0, length);
                return;
            }
            // GetBytes writes straight into the scratch buffer after the header and returns the
            // number of bytes written, which equals length here.
            var writeLength = _encoding.GetBytes(value, 0, value.Length, _buffer, headerLength);
            _stream.Write(_buffer, 0, writeLength + headerLength);
        }
        /// <summary>
        /// 보낼 int 값이 최소로 필요한 바이트수를 구해서 byte, short, int 형으로 타입을 바꿔서 보낸다.
        /// 받을 때는 함수에 상관없이 ReadPackInt32로 읽는다.
        /// </summary>
        /// <param name="value"></param>
        public void WritePackInt32(int value)
        {
            // The range checks pick the narrowest signed tag: 100 goes as SByte (2 bytes), 1000 as
            // Short (3 bytes) and 100000 as Int (5 bytes).
            if (value < -128 || value > 127)
            {
                if (value < short.MinValue || value > short.MaxValue)
                {
                    WriteInt(value);
                }
                else
                {
                    WriteShort((short)value);
                }
            }
            else
            {
                WriteSByte((sbyte)value);
            }
        }
        /// <summary>
        /// 보낼 uint 값이 최소로 필요한 바이트수를 구해서 byte, ushort, uint 형으로 타입을 바꿔서 보낸다.
        /// 받을 때는 함수에 상관없이 ReadPackUInt32로 읽는다.
        /// </summary>
        /// <param name="value"></param>
        public void WritePackUInt32(uint value)
        {
            // 200 goes as Byte, 300 as UShort and 70000 as UInt; the bounds are exclusive, so 255
            // is still a Byte and 65535 still a UShort.
            if (value < 256)
            {
                WriteByte((byte)value);
            }
            else if (value < 65536)
            {
                WriteUShort((ushort)value);
            }
            else
            {
                WriteUInt(value);
            }
        }
        /// <summary>
        /// 보낼 long 값이 최소로 필요한 바이트수를 구해서 sbyte, short, int, long 형으로 타입을 바꿔서 보낸다.
        /// 받을 때는 함수에 상관없이 ReadPackInt64로 읽는다.
        /// </summary>
        /// <param name="value"></param>
        public void WritePackInt64(long value)
        {
            // Extends WritePackInt32's ladder with a Long step: 3000000000 exceeds int.MaxValue
            // and takes 9 bytes, while -5 still takes 2.
            if (value < -128 || value > 127)
            {
                if (value < short.MinValue || value > short.MaxValue)
                {
                    if (value < int.MinValue || value > int.MaxValue)
                    {
                        WriteLong(value);
                    }
                    else
                    {
                        WriteInt((int)value);
                    }
                }
                else
                {
                    WriteShort((short)value);
                }
            }
            else
            {
                WriteSByte((sbyte)value);
            }
        }
        /// <summary>
        /// 보낼 ulong 값이 최소로 필요한 바이트수를 구해서 byte, ushort, uint, ulong 형으로 타입을 바꿔서 보낸다.
        /// 받을 때는 함수에 상관없이 ReadPackUInt64로 읽는다.
        /// </summary>
        /// <param name="value"></param>
        public void WritePackUInt64(ulong value)
        {
            // The last bound is 2^32 written out, so 4294967295 still goes as UInt (5 bytes) and
            // 4294967296 as ULong (9 bytes).
            if (value < 256)
            {
                WriteByte((byte)value);
            }
            else if (value < 65536)
            {
                WriteUShort((ushort)value);
            }
            else if (value < 4294967296)
            {
                WriteUInt((uint)value);
            }
            else
            {
                WriteULong(value);
            }
        }
        public void WriteRequestCode(RequestCode value)
        {
            // One raw byte with no tag.
            _stream.WriteByte((byte)value);
        }
        public void WriteParameterCode(byte value)
        {
            // One raw byte with no tag, the form ReadParameterCode consumes.
            _stream.WriteByte(value);
        }
        public void WriteParameterCount(int value)
        {
            // Two bytes low first with no tag; only the low 16 bits of value are sent, and
            // ReadParameterCount reads them back as a signed short.
            _buffer[0] = (byte)value;
            _buffer[1] = (byte)(value >> 8);
            _stream.Write(_buffer, 0, 2);
        }
        public void WriteParameterPacket(ParameterPacketBase value)
        {
            // The packet tag goes first, then the packet writes its own body, matching
            // ReadParameterPacket's tag check followed by Read.
            _stream.WriteByte((byte)NetworkSerializeType.ParameterPacket);
            value.Write(this);
        }

        public void WriteByteArray(byte[] buffer, int offset, int count)
        {
            // The array header is four bytes: the ArrayID tag, the element tag and the count low
            // byte first, of which only the low 16 bits are kept. The raw bytes follow with no
            // per-element tags.
            _buffer[0] = (byte)NetworkSerializeType.ArrayID;
            _buffer[1] = (byte)NetworkSerializeType.Byte;
            _buffer[2] = (byte)count;
            _buffer[3] = (byte)(count >> 8);
            _stream.Write(_buffer, 0, 4);
            _stream.Write(buffer, offset, count);
        }
        public void WriteIntArray(int[] buffer, int offset, int count)
        {
            _buffer[0] = (byte)NetworkSerializeType.ArrayID;
            _buffer[1] = (byte)NetworkSerializeType.Int;
            _buffer[2] = (byte)count;
            _buffer[3] = (byte)(count >> 8);
            _stream.Write(_buffer, 0, 4);
            // The header has already gone to the stream, so the loop reuses _buffer[0..3] for each
            // element, four bytes low first.
            for (int i = 0; i < count; ++i)
            {
                int value = buffer[offset + i];
                _buffer[0] = (byte)value;
                _buffer[1] = (byte)(value >> 8);
                _buffer[2] = (byte)(value >> 16);
                _buffer[3] = (byte)(value >> 24);
                _stream.Write(_buffer, 0, 4);
            }
        }
        public void WriteUIntArray(uint[] buffer, int offset, int count)
        {
            _buffer[0] = (byte)NetworkSerializeType.ArrayID;
            _buffer[1] = (byte)NetworkSerializeType.UInt;
            _buffer[2] = (byte)count;
            _buffer[3] = (byte)(count >> 8);
            _stream.Write(_buffer, 0, 4);
            for (int i = 0; i < count; ++i)
            {
                uint value = buffer[offset + i];
                _buffer[0] = (byte)value;
                _buffer[1] = (byte)(value >> 8);
                _buffer[2] = (byte)(value >> 16);
                _buffer[3] = (byte)(value >> 24);
                _stream.Write(_buffer, 0, 4);
            }
        }
        public void WriteLongArray(long[] buffer, int offset, int count)
        {
            _buffer[0] = (byte)NetworkSerializeType.ArrayID;
            _buffer[1] = (byte)NetworkSerializeType.Long;
            _buffer[2] = (byte)count;
            _buffer[3] = (byte)(count >> 8);
            _stream.Write(_buffer, 0, 4);
            for (int i = 0; i < count; ++i)
            {
                // Eight bytes per element, low first, the layout ReadLongArray and SkipArray's
                // 8-byte branch expect.
                long value = buffer[offset + i];
                _buffer[0] = (byte)value;
                _buffer[1] = (byte)(value >> 8);
                _buffer[2] = (byte)(value >> 16);
                _buffer[3] = (byte)(value >> 24);
                _buffer[4] = (byte)(value >> 32);
                _buffer[5] = (byte)(value >> 40);
                _buffer[6] = (byte)(value >> 48);
                _buffer[7] = (byte)(value >> 56);
                _stream.Write(_buffer, 0, 8);
            }
        }
        public void WriteStringArray(string[] buffer, int offset, int count)
        {
            _buffer[0] = (byte)NetworkSerializeType.ArrayID;
            _buffer[1] = (byte)NetworkSerializeType.String;
            _buffer[2] = (byte)count;
            _buffer[3] = (byte)(count >> 8);
            _stream.Write(_buffer, 0, 4);
            for (int i = 0; i < count; ++i)
            {
                // With start 0 only the two-byte length and the text are written, with no String
                // tag, matching ReadStringArray.
                WriteStringBytes(buffer[offset + i], 0);
            }
        }
        public void WriteFloatArray(float[] buffer, int offset, int count)
        {
            _buffer[0] = (byte)NetworkSerializeType.ArrayID;
            _buffer[1] = (byte)NetworkSerializeType.Float;
            _buffer[2] = (byte)count;
            _buffer[3] = (byte)(count >> 8);
            _stream.Write(_buffer, 0, 4);
            // One FloatInt serves every element, since union.f is set before union.i is read on
            // each pass.
            var union = new FloatInt();
            for (int i = 0; i < count; ++i)
            {
                var value = buffer[offset + i];
                union.f = value;
                _buffer[0] = (byte)(union.i);
                _buffer[1] = (byte)(union.i >> 8);
                _buffer[2] = (byte)(union.i >> 16);
                _buffer[3] = (byte)(union.i >> 24);
                _stream.Write(_buffer, 0, 4);
            }
        }
        public void WriteParameterPacketArray<T>(T[] buffer, int offset, int count) where T : ParameterPacketBase
        {
            _buffer[0] = (byte)NetworkSerializeType.ArrayID;
            _buffer[1] = (byte)NetworkSerializeType.ParameterPacket;
            _buffer[2] = (byte)count;
            _buffer[3] = (byte)(count >> 8);
            _stream.Write(_buffer, 0, 4);
            for (int i = 0; i < count; ++i)
            {
                var value = buffer[offset + i];
                // Each element writes itself without the ParameterPacket tag; the readers rely on
                // that when they call Read directly for each element.
                value.Write(this);
            }
        }
        public void SeekToBegin()
        {
            // Passes the rewind to the underlying ByteBuffer; the writer itself keeps no position.
            _stream.SeekToBegin();
        }
    }
}
