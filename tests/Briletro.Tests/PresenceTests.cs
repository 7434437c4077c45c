/*
 * Drives the field's walking network controller with hand-built server events. Entrants appear as
 * characters, follow their parent by parent id, move and leave. While hidden, events are held and
 * folded, so only the characters still present are replayed. A bond invite event opens its mode,
 * and an entrant near the leader reaches the target menu. Events are queued on a receive buffer
 * and only take effect on later frames, so each test adds events and then runs Frames before
 * checking.
 */
using System;
using Briletro;
using UnityEngine;
using Xunit;
using static Briletro.Tests.FieldHarness;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// Walking and presence: the others on the field come, move and go by the server's events
	/// (NetworkControllerForWalk as the field joins it), and a bond invite opens its mode.
	[Collection("Engine")]
	public class PresenceTests
	{
		/// <summary>
		/// Builds one event from the code byte followed by whatever the writer callback adds, then
		/// copies the first GetPosition bytes of the buffer, the ones written, into the event.
		/// </summary>
		static SerializedEventBytes Event(EventCode code, Action<NetworkWriter> write)
		{
			var buffer = new ByteBuffer(4);
			buffer.WriteByte((byte)code);
			write(new NetworkWriter(buffer));
			var bytes = new byte[buffer.GetPosition()];
			Array.Copy(buffer.GetBuffer(), bytes, bytes.Length);
			return new SerializedEventBytes(bytes);
		}

		/// <summary>
		/// Parameter 30 carries the id, as it does in the FieldLeaving events below. 91 gives the
		/// name "PC" + id that the tests read back, 111 gives the x position, and 3 gives the
		/// parent id, with 0 for none.
		/// </summary>
		static SerializedEventBytes Entrant(int id, int parentId, float x)
		{
			return Event(EventCode.FieldEntrant, w =>
			{
				w.WriteParameterCount(5);
				w.WriteParameterCode(30); w.WritePackInt32(id);
				w.WriteParameterCode(91); w.WriteString("PC" + id);
				w.WriteParameterCode(111); w.WriteParameterPacket(new Vector3Parameter(x, 0f, 0f));
				w.WriteParameterCode(212); w.WriteParameterPacket(new AvatarLookPacket { avatarType = EntrantAvatarType.Preset, presetAvatarId = 1 });
				w.WriteParameterCode(3); w.WritePackInt32(parentId);
			});
		}

		/// <summary>
		/// A move names its object and its target position through ParameterCode constants; only x
		/// is set.
		/// </summary>
		static SerializedEventBytes Move(int id, float x)
		{
			return Event(EventCode.Move, w =>
			{
				w.WriteParameterCount(2);
				w.WriteParameterCode(ParameterCode.ObjectId); w.WritePackInt32(id);
				w.WriteParameterCode(ParameterCode.Position); w.WriteParameterPacket(new Vector3Parameter(x, 0f, 0f));
			});
		}

		//! The button of the popup that shows now.
		static GameObject PopupButton(int index)
		{
			foreach (Transform popup in UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP).canvasTransform)
			{
				// Takes the first active popup holding that button, in canvas child order, and
				// returns null when none shows.
				if (popup.gameObject.activeInHierarchy && popup.Find("PopupButton" + index) != null)
				{
					return popup.Find("PopupButton" + index).gameObject;
				}
			}
			return null;
		}

		/// <summary>
		/// Each test starts on a reset engine loop with an inactive GameMain and a field whose
		/// command buffer has no client.
		/// </summary>
		static FieldMain StartField()
		{
			EngineLoop.Reset();
			GameMainSingleton.UseInactive();
			return NewField(new FieldContext { sendBuffer = new NetworkCommandBuffer(null) }, null);
		}

		static void Frames(FieldMain field, int count)
		{
			for (int i = 0; i < count; i++) Frame(field);
		}

		[Fact]
		public void OthersEnterFollowMoveAndLeaveTheFieldByTheServerEvents()
		{
			FieldMain field = StartField();
			CharacterManager characters = field.fieldContext.characterManager;
			// Entrant 8 names 7 as its parent and stands one unit to its right. Both are queued
			// before the single frame, 7 first.
			field.netField.receiveBuffer.Add(Entrant(7, 0, 0f));
			field.netField.receiveBuffer.Add(Entrant(8, 7, 1f));
			Frames(field, 1);
			Assert.Equal("PC7", characters.GetUserById(7).selfTransform.name);
			Assert.Equal(7, characters.GetUserById(8).parentCharacterId);

			// 7 walks off; 8 follows it, stopping short of it.
			field.netField.receiveBuffer.Add(Move(7, 10f));
			// 300 frames let both settle: 7 ends within 0.2 of x = 10, and 8 stays behind it,
			// below 9.5.
			Frames(field, 300);
			Assert.InRange(characters.GetUserById(7).Position.x, 9.8f, 10f);
			Assert.InRange(characters.GetUserById(8).Position.x, 7f, 9.5f);

			field.netField.receiveBuffer.Add(Event(EventCode.FieldLeaving, w => { w.WriteParameterCount(1); w.WriteParameterCode(30); w.WritePackInt32(7); }));
			Frames(field, 1);
			// Removing the parent leaves its follower on the field.
			Assert.Null(characters.GetUserById(7));
			Assert.NotNull(characters.GetUserById(8));
		}

		[Fact]
		public void HiddenOthersAreKeptAndComeBackAtTheirLastPlaceWhenShownAgain()
		{
			var walk = new NetworkControllerForWalk(new NetworkCommandBuffer(null));
			// Hidden before any event arrives, so each event below is only stored.
			walk.Invisible();
			walk.receiveBuffer.Add(Entrant(7, 0, 0f));
			walk.receiveBuffer.Add(Entrant(9, 0, 0f));
			walk.receiveBuffer.Add(Move(7, 5f));
			walk.receiveBuffer.Add(Event(EventCode.FieldLeaving, w => { w.WriteParameterCount(1); w.WriteParameterCode(30); w.WritePackInt32(9); }));
			// Two entrant pops for the two entrants, then move and leaving, all give null while
			// hidden. 9 entered and left unseen, and 7's move to 5 is kept with its entry.
			Assert.Null(walk.PopEntrantEventForField());
			Assert.Null(walk.PopEntrantEventForField());
			Assert.Null(walk.PopMoveEvent());
			Assert.Null(walk.PopFieldLeavingEvent());

			// Shown again: only 7 is replayed, at its moved place, and a live move waits for the replay.
			walk.receiveBuffer.Add(Move(7, 6f));
			walk.Visible();
			Assert.Null(walk.PopMoveEvent());
			EntrantCharacter replayed = walk.PopEntrantEventForField();
			// Compared as one tuple: id 7, an x of 5 from the hidden move rather than the 0 it
			// entered at, and recvMove set.
			Assert.Equal((7, 5f, true), (replayed.objectId, replayed.position.x, replayed.recvMove));
			Assert.NotNull(walk.PopMoveEvent());
			// 9 never comes back.
			Assert.Null(walk.PopEntrantEventForField());
		}

		[Fact]
		public void BondInviteOpensItsModeAndTheConfirmedResultEndsIt()
		{
			FieldMain field = StartField();
			Frames(field, 1);
			field.netField.receiveBuffer.Add(Event(EventCode.BondInvite, w =>
			{
				w.WriteParameterCount(2);
				w.WriteParameterCode(0); w.WritePackInt32(3);
				w.WriteParameterCode(ParameterCode.BondName); w.WriteString("Guild");
			}));
			// Two frames take the invite from the buffer into BondAcceptInviteMode.
			Frames(field, 2);
			Assert.Equal(FieldState.BondAcceptInviteMode, field.GetState());

			// Yes sends the reply; the server's answer shows the result, whose OK ends the mode.
			Click(PopupButton(1));
			Frames(field, 2);
			// The answer carries Result 0. Its popup's button 0 is the OK that ends the mode three
			// frames later.
			field.netField.receiveBuffer.Add(Event(EventCode.BondConfirm, w => { w.WriteParameterCount(1); w.WriteParameterCode(ParameterCode.Result); w.WritePackInt32(0); }));
			Frames(field, 2);
			Click(PopupButton(0));
			Frames(field, 3);
			Assert.Equal(FieldState.WalkNormal, field.GetState());
		}
	

		[Fact]
		public void AnEntrantBesideTheLeaderShowsInTheTargetMenuAndTargetingItOpensItsMenu()
		{
			FieldMain field = StartField();
			// The entrant enters at x = 1. Ten frames let it reach the field select list as a row
			// named PC7.
			field.netField.receiveBuffer.Add(Entrant(7, 0, 1f));
			Frames(field, 10);
			Transform menu = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD_SELECT_LIST).canvasTransform;
			Assert.Contains(menu.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.gameObject.activeInHierarchy && t.text == "PC7");

			// The list's child named Button targets the entrant, and ten frames later the field is
			// in TargetOPCMenuMode.
			EngineLoop.Click(menu.Find("Button").gameObject);
			Frames(field, 10);
			Assert.Equal(FieldState.TargetOPCMenuMode, field.GetState());
		}
	}
}
