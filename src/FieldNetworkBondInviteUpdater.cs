/*
 * Drains the field's bond-invite receive queue on each call. Invite and confirm events go to the
 * matching receiver handlers, and any other event code is popped and discarded.
 */
using Briletro;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ボンド関するレシーブのアップデート
	/// </summary>
	public class FieldNetworkBondInviteUpdater
	{
		private FieldMain				_field;
		private FieldNetworkReceiver	_netReceiver;

		public FieldNetworkBondInviteUpdater(FieldMain field, Briletro.FieldNetworkReceiver receiver)
		{
			_field			= field;
			_netReceiver	= receiver;
		}

		public void Update()
		{
			Briletro.EventPacketQueue recvBuffer = _field.netField.bondInviteReceiveBuffer;

			// The loop runs until the queue is empty, so every branch, including the default one,
			// pops exactly one event to make progress.
			while(recvBuffer.EventList.Count > 0)
			{
				Briletro.EventCode eventCode = recvBuffer.PeekEventCode();

				switch( eventCode )
				{
				case Briletro.EventCode.BondInvite:
					_netReceiver.OnRecvBondInviteEvent(recvBuffer.PopEventPacket2<Briletro.BondInviteEvent>());
					break;
				case Briletro.EventCode.BondConfirm:
					_netReceiver.OnRecvBondConfirmEvent(recvBuffer.PopEventPacket2<Briletro.BondConfirmEvent>());
					break;
				default:
					recvBuffer.PopEvent();
					break;
				}
			}
		}
	}
}
