using System;
using System.IO;
using System.Threading;
using Briletro;
using Briletro.GameServer;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	public class NetworkTests
	{
		static byte[] Written(Action<NetworkWriter> write)
		{
			var buffer = new ByteBuffer(4);
			write(new NetworkWriter(buffer));
			var bytes = new byte[buffer.GetPosition()];
			Array.Copy(buffer.GetBuffer(), bytes, bytes.Length);
			return bytes;
		}

		[Fact]
		public void WriterAndReaderRoundTripTheTypesPacketsUse()
		{
			var bytes = Written(w =>
			{
				w.WriteBool(true); w.WriteSByte(-5); w.WriteByte(200); w.WriteShort(-30000); w.WriteUShort(60000);
				w.WriteInt(-123456789); w.WriteUInt(4000000000); w.WriteLong(-1234567890123L); w.WriteULong(18000000000000000000UL);
				w.WriteFloat(1.5f); w.WriteDouble(-2.25); w.WriteString("名前abc");
				w.WritePackInt32(-100000); w.WritePackUInt32(300); w.WritePackInt64(5000000000L); w.WritePackUInt64(7);
				w.WriteIntArray(new[] { 1, -2, 3 }, 0, 3); w.WriteLongArray(new[] { 9L }, 0, 1);
				w.WriteFloatArray(new[] { 0.5f }, 0, 1); w.WriteStringArray(new[] { "a", "bc" }, 0, 2);
				w.WriteParameterPacket(new DateTimePacket { ticksOfUniversalTime = 638000000000000000L });
				w.WriteParameterPacketArray(new[] { new Vector3Parameter(1, 2, 3) }, 0, 1);
				w.WriteString("after skip");
			});
			var r = new NetworkReader(bytes);
			Assert.True(r.ReadBool()); Assert.Equal(-5, r.ReadSByte()); Assert.Equal(200, r.ReadByte());
			Assert.Equal(-30000, r.ReadShort()); Assert.Equal(60000, r.ReadUShort());
			Assert.Equal(-123456789, r.ReadInt()); Assert.Equal(4000000000u, r.ReadUInt());
			Assert.Equal(-1234567890123L, r.ReadLong()); Assert.Equal(18000000000000000000UL, r.ReadULong());
			Assert.Equal(1.5f, r.ReadFloat()); Assert.Equal(-2.25, r.ReadDouble()); Assert.Equal("名前abc", r.ReadString());
			Assert.Equal(-100000, r.ReadPackInt32()); Assert.Equal(300u, r.ReadPackUInt32());
			Assert.Equal(5000000000L, r.ReadPackInt64()); Assert.Equal(7UL, r.ReadPackUInt64());
			Assert.Equal(new[] { 1, -2, 3 }, r.ReadIntArray()); Assert.Equal(new[] { 9L }, r.ReadLongArray());
			Assert.Equal(new[] { 0.5f }, r.ReadFloatArray()); Assert.Equal(new[] { "a", "bc" }, r.ReadStringArray());
			Assert.Equal(638000000000000000L, r.ReadParameterPacket<DateTimePacket>().ticksOfUniversalTime);
			var positions = r.ReadParameterPacketArray<Vector3Parameter>();
			Assert.Equal(3f, positions[0].z);
			Assert.Equal("after skip", r.ReadString());

			// SkipParameter steps over every kind of value, nested records and arrays included.
			var skipper = new NetworkReader(bytes);
			for (int i = 0; i < 22; i++) skipper.SkipParameter();
			Assert.Equal("after skip", skipper.ReadString());
		}
	}
}
