/*
 * Tests the byte format the client uses on the network and the classes built on it. A
 * NetworkWriter over a ByteBuffer writes values that a NetworkReader must read back in the same
 * order; Written turns any writing lambda into a byte array trimmed to what was written. With a
 * leading event-code byte added, those bytes also feed an EventPacketQueue. Two tests drive a
 * NetworkClient's peer, one against a local server from FieldHarness and one against a closed
 * port, polling until something arrives or the connection ends. The last test feeds the merger
 * classes that join events split over several packets.
 */
using System;
using Briletro;
using Xunit;
using static Briletro.Tests.FieldHarness;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	public class NetworkTests
	{
		/// <summary>
		/// The buffer starts at 4 bytes, so any test writing more depends on ByteBuffer growing.
		/// Only the first GetPosition bytes are copied, so the result holds exactly what was
		/// written and none of the buffer's unused space.
		/// </summary>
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
			// Everything goes into one stream, and the reads below follow this exact order from a
			// single position, so any change here needs the same change in the reads and in the
			// skip count.
			var bytes = Written(w =>
			{
				// -5 and 200 test the signed and unsigned single bytes; 60000 and 4000000000 lie
				// beyond the signed 16- and 32-bit ranges, so only the unsigned reads return them.
				w.WriteBool(true); w.WriteSByte(-5); w.WriteByte(200); w.WriteShort(-30000); w.WriteUShort(60000);
				w.WriteInt(-123456789); w.WriteUInt(4000000000); w.WriteLong(-1234567890123L); w.WriteULong(18000000000000000000UL);
				w.WriteFloat(1.5f); w.WriteDouble(-2.25); w.WriteString("名前abc");
				// The packed forms cover a negative 32-bit value, a 64-bit value above the 32-bit
				// range, and small unsigned values in both widths.
				w.WritePackInt32(-100000); w.WritePackUInt32(300); w.WritePackInt64(5000000000L); w.WritePackUInt64(7);
				w.WriteIntArray(new[] { 1, -2, 3 }, 0, 3); w.WriteLongArray(new[] { 9L }, 0, 1);
				w.WriteFloatArray(new[] { 0.5f }, 0, 1); w.WriteStringArray(new[] { "a", "bc" }, 0, 2);
				// These three records test a single parameter packet, an array of them, and a
				// record with four int fields.
				w.WriteParameterPacket(new DateTimePacket { ticksOfUniversalTime = 638000000000000000L });
				w.WriteParameterPacketArray(new[] { new Vector3Parameter(1, 2, 3) }, 0, 1);
				w.WriteParameterPacket(new FishingDiaryParam { MstFishID = 5, MaxSize = 300, MinSize = 20, FishingCounter = 4 });
				w.WriteString("after skip");
				// One long string stands alone and one sits in an array; the short "a" after it
				// checks that reading stays in step after the long element.
				w.WriteString(new string('長', 200)); w.WriteStringArray(new[] { new string('長', 200), "a" }, 0, 2);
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
			// Only z is checked, but it reads as 3 only if x and y before it were read at the
			// right width.
			Assert.Equal(3f, positions[0].z);
			var fish = r.ReadParameterPacket<FishingDiaryParam>();
			// Putting the four fields in one array also checks their order.
			Assert.Equal(new[] { 5, 300, 20, 4 }, new[] { fish.MstFishID, fish.MaxSize, fish.MinSize, fish.FishingCounter });
			Assert.Equal("after skip", r.ReadString());
			// Texts longer than the writer's 512-byte scratch buffer.
			Assert.Equal(new string('長', 200), r.ReadString());
			Assert.Equal(new[] { new string('長', 200), "a" }, r.ReadStringArray());

			// SkipParameter steps over every kind of value, nested records and arrays included.
			var skipper = new NetworkReader(bytes);
			// 23 is the number of values written before "after skip": 5 + 4 + 3 + 4 + 2 + 2 + 3,
			// where each array and each parameter packet counts as one value.
			for (int i = 0; i < 23; i++) skipper.SkipParameter();
			Assert.Equal("after skip", skipper.ReadString());
		}
	

		[Fact]
		public void LoginEventReadsItsParametersAndStepsOverUnknownOnes()
		{
			var bonus = new LoginBonusParameter { BoxId = 77, BonusType = LoginBonusType.Event };
			bonus.Contents.Gem = 5;
			var bytes = Written(w =>
			{
				// The count of 4 includes code 200, which LoginEvent does not read; its string
				// value must be stepped over, or the three known parameters after it would be read
				// from the wrong position.
				w.WriteParameterCount(4);
				w.WriteParameterCode(200); w.WriteString("unknown");
				w.WriteParameterCode(ParameterCode.Result); w.WritePackInt32(3);
				w.WriteParameterCode(ParameterCode.CorrectionParameter); w.WriteParameterPacketArray(new[] { bonus }, 0, 1);
				w.WriteParameterCode(ParameterCode.NetworkVersion); w.WritePackInt32(4);
			});
			// The queue expects the event code as the first byte, before the parameter block
			// written above.
			var framed = new byte[bytes.Length + 1];
			framed[0] = (byte)EventCode.Login;
			Array.Copy(bytes, 0, framed, 1, bytes.Length);

			var queue = new EventPacketQueue();
			queue.Add(new SerializedEventBytes(framed));
			// Asking for a different code returns null and leaves the packet queued; the next line
			// still pops it.
			Assert.Null(queue.PopEventPacket<LoginEvent>(EventCode.CharacterList));
			var login = queue.PopEventPacket<LoginEvent>(EventCode.Login);

			Assert.Equal(3, (int)login.result);
			Assert.Equal(4, login.NetworkVersion);
			Assert.Equal(77, login.BonusItems[0].BoxId);
			Assert.Equal(LoginBonusType.Event, login.BonusItems[0].BonusType);
			Assert.Equal(5, login.BonusItems[0].Contents.Gem);
			// After its only packet is popped, the queue reports Invilid, the same value the peer
			// test below treats as "nothing received".
			Assert.Equal(EventCode.Invilid, queue.PeekEventCode());
		}

		[Fact]
		public void ClientLogsInThroughThePeerAndReadsTheServersLoginEvent()
		{
			var server = StartServer();
			try
			{
				var client = Connect(server);
				Assert.True(client.peer.Connected);
				// An event without the packed events' key is passed over.
				client.peer.receiveBuffer.Add(new ExitGames.Client.Photon.EventData());

				// Version 4 here matches the NetworkVersion the test expects in the server's
				// LoginEvent.
				Assert.True(client.peer.Send(new LoginReq2(new AuthReqParameter(AuthMethod.GarnorexAuthAndroid, "token", PlatformType.Android, GarnorexAuthOrigin.Android), 4)));
				client.peer.FlushSendBuffer();
				var received = new EventPacketQueue();
				// Each pass moves the peer's received events into the queue; polling stops when
				// the front of the queue holds a code other than Invilid.
				Poll(() => { client.peer.ReceiveBuffer(received); return received.PeekEventCode() != EventCode.Invilid; });

				var login = received.PopEventPacket<LoginEvent>(EventCode.Login);
				Assert.NotNull(login);
				Assert.Equal(4, login.NetworkVersion);
				client.Destroy();
			}
			finally
			{
				// The server is stopped in finally, so a failed assertion does not leave it
				// running for later tests.
				server.Stop();
			}
		}

		[Fact]
		public void WrongServerAddressEndsInTheConnectErrorState()
		{
			// A port nobody listens on: take a free one and close it again.
			var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			// Port 0 lets the system pick a free port, which is read back before the listener
			// stops, leaving the port closed.
			int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			var client = new NetworkClient();
			client.Connect("127.0.0.1:" + port, NetworkProtocol.Tcp);
			// Receive runs on every pass so the peer can process how the connect ended; only after
			// DisconnectCompleted are the error flag and code read.
			Poll(() => { client.peer.Receive(); return client.peer.DisconnectCompleted; });

			Assert.True(client.peer.ErrorHasOccurred);
			Assert.Equal(ErrorCode.NetworkExceptionOnConnect, client.peer.GetErrorCode());

			// An address without a port fails at once, with the same error.
			client.Connect("127.0.0.1", NetworkProtocol.Tcp);
			Assert.True(client.peer.ErrorHasOccurred);
			Assert.Equal(ErrorCode.NetworkExceptionOnConnect, client.peer.GetErrorCode());
		}
	

		/// <summary>
		/// Only itemId is set, because the merger checks compare the merged items by id alone.
		/// </summary>
		static ItemDataPacketParameter[] Items(params int[] ids)
		{
			return Array.ConvertAll(ids, id => new ItemDataPacketParameter { itemId = id });
		}

		[Fact]
		public void MergersJoinDividedPartsOnceAllHaveArrived()
		{
			var inventory = new MergingInventoryDividedTransEvent();
			inventory.OnRecvItemBagDividedTransEvent(new ItemBagDividedTransEvent { itemDatas = Items(9) });	// before the header: lost
			// bagPacketNum 2 means two bag parts complete the inventory, here Items(1, 2) and
			// Items(3), however many items each part holds.
			inventory.OnRecvInventoryDividedTransEvent(new InventoryDividedTransEvent { bagPacketNum = 2, bagMax = 50, gold = 7 });
			inventory.OnRecvItemBagDividedTransEvent(new ItemBagDividedTransEvent { itemDatas = Items(1, 2) });
			// With one part of two in, no merged event is ready.
			Assert.Null(inventory.PopInventoryAllGetEvent());
			inventory.OnRecvItemBagDividedTransEvent(new ItemBagDividedTransEvent { itemDatas = Items(3) });
			inventory.OnRecvItemBagDividedTransEvent(new ItemBagDividedTransEvent { itemDatas = Items(4) });	// more than announced: dropped
			var all = inventory.PopInventoryAllGetEvent();
			Assert.Equal(new[] { 1, 2, 3 }, Array.ConvertAll(all.bag.itemDatas, i => i.itemId));
			Assert.Equal(50, all.bag.bagMax);
			Assert.Equal(7, all.gold);
			// The merged event can be popped only once.
			Assert.Null(inventory.PopInventoryAllGetEvent());

			var dresser = new MergingDresserDividedTransEvent();
			dresser.OnRecvDresserDividedTransEvent(new DresserDividedTransEvent { pageNum = 2 });
			dresser.OnRecvItemDresserListDividedTransEvent(new ItemDresserListDividedTransEvent { itemDatas = Items(5) });
			dresser.OnRecvItemDresserListDividedTransEvent(new ItemDresserListDividedTransEvent { itemDatas = Items(6, 7) });
			// pageNum 2 is reached by two item pages, giving 5, 6 and 7 in the order they arrived.
			Assert.Equal(new[] { 5, 6, 7 }, Array.ConvertAll(dresser.PopInventoryAllGetEvent().itemDatas, i => i.itemId));

			var friends = new MergingFriendCollectionDividedTransEvent();
			friends.OnRecvFriendCollectionDividedTransEventHeader(new FriendCollectionEvent { FriendUpperLimit = 30,
				Header = new FriendCollectionHeaderParameter { Operation = FriendCollectionHeaderOperationCode.FollowPageNum, PageNum = 2 } });
			friends.OnRecvFriendCollectionDividedTransEventItem(new FriendCollectionEvent { Friends = new[] { new FriendParameter() } });
			Assert.Null(friends.PopFriendCollectionEvent());
			friends.OnRecvFriendCollectionDividedTransEventItem(new FriendCollectionEvent { Friends = new[] { new FriendParameter(), new FriendParameter() } });
			var followList = friends.PopFriendCollectionEvent();
			// 1 + 2 friends from the two item events.
			Assert.Equal(3, followList.Friends.Length);
			// The merged event carries FollowList, not the header's FollowPageNum.
			Assert.Equal(FriendCollectionHeaderOperationCode.FollowList, followList.Header.Operation);
			Assert.Equal(30, followList.FriendUpperLimit);
		}
	}
}
