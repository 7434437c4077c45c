namespace Briletro
{
	/// <summary>
	/// Tag byte in front of each value that NetworkWriter writes and NetworkReader checks. An array
	/// is ArrayID followed by the element tag (ReadByteArray looks for 0x09 0x01, ReadIntArray 0x09
	/// 0x03, ReadLongArray 0x09 0x04, ReadFloatArray 0x09 0x05, ReadStringArray 0x09 0x08,
	/// ReadUIntArray 0x09 0x0C, ReadParameterPacketArray 0x09 0x50).
	/// </summary>
	public enum NetworkSerializeType : byte
	{
		Byte = 1,
		Short = 2,
		Int = 3,
		Long = 4,
		Float = 5,
		Double = 6,
		Bool = 7,
		String = 8,
		ArrayID = 9,
		SByte = 10,
		UShort = 11,
		UInt = 12,
		ULong = 13,
		ParameterPacket = 80,
	}
}
