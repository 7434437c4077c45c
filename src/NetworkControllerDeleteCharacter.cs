/*
 * Runs one character-deletion request as a small state machine that the caller advances by calling
 * Update repeatedly. StartDeleteCharacter stores the client and credentials and arms the Connect
 * step. The connection then opens to a server taken from the game config and is pumped until it is
 * up. Once connected, a delete request carrying the auth parameters is sent, and incoming events
 * are drained until the deletion reply arrives. Reaching None means finished, whether the request
 * succeeded, the connection failed or it dropped.
 */
using UnityEngine;

namespace Briletro
{
	public class NetworkControllerDeleteCharacter
	{
		public void StartDeleteCharacter(NetworkClient networkClient, Authenticate authenticate)
		{
			this.networkClient = networkClient;
			this.authenticate = authenticate;
			// Reset so that a run ending on a failed or lost connection reports false.
			this.successToDelete = false;
			// Drops events left over from an earlier run, so an old reply cannot finish this one.
			this.receiveEventList.EventList.Clear();
			this.step = NetworkControllerDeleteCharacter.Step.Connect;
		}

		public void Destroy()
		{
			this.networkClient.Destroy();
		}

		public void Update()
		{
			// Plain ifs rather than else-if, so a step that advances runs its next state in the
			// same call: Connect goes on straight into Connecting.
			if (this.step == NetworkControllerDeleteCharacter.Step.Connect)
			{
				this.StateConnect();
			}
			if (this.step == NetworkControllerDeleteCharacter.Step.Connecting)
			{
				this.StateConnecting();
			}
			if (this.step == NetworkControllerDeleteCharacter.Step.WaitPacket)
			{
				this.StateWaitPacket();
			}
		}

		public bool IsFinished()
		{
			return this.step == NetworkControllerDeleteCharacter.Step.None;
		}

		public void OnRecvDeleteCharacterEvent(DeleteCharacterEvent packet)
		{
			this.successToDelete = packet.result;
			this.step = NetworkControllerDeleteCharacter.Step.None;
		}

		private void StateConnect()
		{
			ServerDestination gameServerForRandom = GlobalData.gameConfigData.GetGameServerForRandom();
			this.networkClient.Connect(gameServerForRandom.host, gameServerForRandom.protocol);
			this.step = NetworkControllerDeleteCharacter.Step.Connecting;
		}

		private void StateConnecting()
		{
			this.networkClient.peer.Receive();
			this.networkClient.peer.FlushSendBuffer();
			// Still connecting: wait for a later Update. Neither connecting nor connected falls
			// through to None as a failure.
			if (this.networkClient.peer.IsConnect && !this.networkClient.peer.Connected)
			{
				return;
			}
			if (this.networkClient.peer.Connected)
			{
				this.networkClient.peer.Send(new DeleteCharacterReq(new AuthReqParameter(this.authenticate.GetAuthMethod(), this.authenticate.GetAuthToken(), this.authenticate.GetPlatform(), this.authenticate.GetGarnorexAuthOrigin())));
				this.step = NetworkControllerDeleteCharacter.Step.WaitPacket;
				return;
			}
			this.step = NetworkControllerDeleteCharacter.Step.None;
		}

		private void StateWaitPacket()
		{
			if (this.networkClient.peer.Connected)
			{
				this.networkClient.peer.ReceiveBuffer(this.receiveEventList);
				this.networkClient.peer.FlushSendBuffer();
				// Only a DeleteCharacter event at the head of the queue is consumed; it carries
				// the result and ends the machine.
				if (this.receiveEventList.PeekEventCode() == EventCode.DeleteCharacter)
				{
					this.OnRecvDeleteCharacterEvent(this.receiveEventList.PopEventPacket2<DeleteCharacterEvent>());
				}
			}
			else
			{
				this.step = NetworkControllerDeleteCharacter.Step.None;
			}
		}

		public NetworkClient networkClient;

		public bool successToDelete;

		private NetworkControllerDeleteCharacter.Step step;

		private Authenticate authenticate;

		private EventPacketQueue receiveEventList = new EventPacketQueue();

		private enum Step
		{
			None,
			Connect,
			Connecting,
			WaitPacket
		}
	}
}
