/*
 * Tests how parts of UserData take in server events, along with the rules those parts keep
 * afterwards. Each event is built as bytes by Framed, an event code byte followed by parameters
 * written with NetworkWriter. It is queued as SerializedEventBytes and popped as a typed packet,
 * which the part under test reads through FromPacket or a receive handler. Beyond parsing, the
 * tests check the emotion unlock rule, the block list's duplicates and cap, wallet clamping and
 * the network-version gate on job change.
 */
using System;
using Briletro;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	// UserData: the parts the server's events fill.
	public class UserDataTests
	{
		/// <summary>
		/// Only the bytes up to the buffer's position are copied out, since the backing array can
		/// be longer than the written data.
		/// </summary>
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
		public void LockedEmotionUnlocksByTheUsableListOrTheSaveFlagAsTheStoryModeSays()
		{
			var emotion = new EmotionData { id = 7, lockFlag = true, bitNum = 3 };
			var saveData = new SaveData();
			var usable = new UsableEmotionDataList();

			// With the second argument false the save flag decides: listing id 7 is not enough
			// until bit 3 is set. With true the list decides, so an empty list keeps it locked
			// despite the set bit.
			usable.SetUsableEmotionIds(new[] { 7 }, false);
			Assert.False(usable.IsEmotionUnlock(emotion, saveData));
			saveData.SetEmotionUnlockFlag(3, true);
			Assert.True(usable.IsEmotionUnlock(emotion, saveData));

			usable.SetUsableEmotionIds(new int[0], true);
			Assert.False(usable.IsEmotionUnlock(emotion, saveData));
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
				// Parameter 1 carries the cap of 3 and parameter 2 the two entries; parameter 99
				// is not used by the packet, and parsing must still get past it.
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
			// Reading the packet replaces the list, so the earlier entry 1 is gone.
			list.FromPacket(packet);
			Assert.Equal(new[] { 7, 9 }, list.blockList.ConvertAll(e => e.PartnerId));
			Assert.Equal("Bob", list.blockList[1].Name);

			// A repeat is ignored and the server's cap of 3 stops the fourth.
			list.AddBlockData(blocked[0]);
			// Id 7 is already listed and ignored, so 11 makes the third entry and 12 is refused at
			// the cap.
			list.AddBlockData(new BlockListDataElement(11, "C"));
			list.AddBlockData(new BlockListDataElement(12, "D"));
			Assert.Equal(3, list.blockList.Count);
			Assert.False(list.IsContains(12));
			list.RemoveBlockData(7);
			Assert.False(list.IsContains(7));
		}

		[Fact]
		public void InventoryCurrenciesComeFromTheEventAndWalletsStayInRange()
		{
			var bytes = Framed(EventCode.InventoryAllGet, w =>
			{
				w.WriteParameterCount(3);
				// The asserts show codes 41, 242 and 2 filling gold, kariGold and likePoint; -5 is
				// stored as 0, and (MaxValue - 5) + 100 stops at int.MaxValue rather than
				// wrapping.
				w.WriteParameterCode(41); w.WritePackInt32(1200);
				w.WriteParameterCode(242); w.WritePackInt32(-5);
				w.WriteParameterCode(2); w.WritePackInt32(int.MaxValue - 5);
			});
			var queue = new EventPacketQueue();
			queue.Add(new SerializedEventBytes(bytes));
			var user = new UserData();
			user.inventory.FromPacket(queue.PopEventPacket<InventoryAllGetEvent>(EventCode.InventoryAllGet));

			Assert.Equal(1200, user.inventory.gold.money);
			Assert.Equal(0, user.inventory.kariGold.money);
			user.inventory.likePoint.Add(100);
			Assert.Equal(int.MaxValue, user.inventory.likePoint.money);
			// Removing more than the balance leaves 0, and Check(1) then fails.
			user.inventory.gold.Remove(5000);
			Assert.Equal(0, user.inventory.gold.money);
			Assert.False(user.inventory.gold.Check(1));
		}

		[Fact]
		public void JobChangeAnywhereNeedsNetworkVersion43()
		{
			var bytes = Framed(EventCode.EnterField, w =>
			{
				w.WriteParameterCount(1);
				w.WriteParameterCode(1); w.WriteBool(true);
			});
			var queue = new EventPacketQueue();
			queue.Add(new SerializedEventBytes(bytes));
			var packet = queue.PopEventPacket<EnterFieldEvent>(EventCode.EnterField);

			// A temporary config with network version 43 lets the same packet be read under that
			// version.
			var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "textdata_config43.json");
			System.IO.File.WriteAllText(path, "{ \"clientNetworkVersion\": 43 }");
			var course = new CourseManager();
			course.OnRecvEnterFieldEvent(packet, new GameConfigData(path));
			Assert.True(course.isEnableJobChange());
			// The shipped settings are of an older network version.
			course.OnRecvEnterFieldEvent(packet, GlobalData.gameConfigData);
			Assert.False(course.isEnableJobChange());
		}
	}
}
