namespace Briletro
{
	/// <summary>
	/// The field's receiver of the events that FieldNetworkBondInviteUpdater drains from
	/// netField.bondInviteReceiveBuffer: a bond invite and the answer to this player's reply, both
	/// kept by the field's NetworkControllerForBondInvite until the field reads them.
	/// </summary>
	public class FieldNetworkReceiver
	{
		private FieldMain _field;

		public FieldNetworkReceiver(FieldMain field)
		{
			_field = field;
		}

		public void OnRecvBondInviteEvent(BondInviteEvent packet)
		{
			_field.netBondInvite.OnRecvBondInviteEvent(packet);
		}

		public void OnRecvBondConfirmEvent(BondConfirmEvent packet)
		{
			_field.netBondInvite.OnRecvBondConfirmEvent(packet);
		}
	}
}
