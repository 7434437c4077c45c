using System;
using Briletro;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	// UserData: the parts the server's events fill.
	public class UserDataTests
	{
		static byte[] Framed(EventCode code, Action<NetworkWriter> write)
		{
			var buffer = new ByteBuffer(4);
			buffer.WriteByte((byte)code);
			write(new NetworkWriter(buffer));
			var bytes = new byte[buffer.GetPosition()];
			Array.Copy(buffer.GetBuffer(), bytes, bytes.Length);
			return bytes;
		}

		[Fact]
		public void BlockListIsReplacedFromTheEventAndKeepsItsCap()
		{
			var blocked = new[] {
				new CommunityContactBlockParameter { characterId = 7, characterName = "Ann" },
				new CommunityContactBlockParameter { characterId = 9, characterName = "Bob" },
			};
			var bytes = Framed(EventCode.CommunityContactBlock, w =>
			{
				w.WriteParameterCount(3);
				w.WriteParameterCode(1); w.WritePackInt32(3);
				w.WriteParameterCode(2); w.WriteParameterPacketArray(blocked, 0, 2);
				w.WriteParameterCode(99); w.WriteString("unknown");
			});
			var queue = new EventPacketQueue();
			queue.Add(new SerializedEventBytes(bytes));
			var packet = queue.PopEventPacket<CommunityContactBlockEvent>(EventCode.CommunityContactBlock);

			var list = new UserBlockListData();
			list.AddBlockData(new BlockListDataElement(1, "old"));
			list.FromPacket(packet);
			Assert.Equal(new[] { 7, 9 }, list.blockList.ConvertAll(e => e.PartnerId));
			Assert.Equal("Bob", list.blockList[1].Name);

			// A repeat is ignored and the server's cap of 3 stops the fourth.
			list.AddBlockData(blocked[0]);
			list.AddBlockData(new BlockListDataElement(11, "C"));
			list.AddBlockData(new BlockListDataElement(12, "D"));
			Assert.Equal(3, list.blockList.Count);
			Assert.False(list.IsContains(12));
			list.RemoveBlockData(7);
			Assert.False(list.IsContains(7));
		}
	}
}
