/*
 * Holds the latest bond invite and bond confirm data from the network and exposes them as one-shot
 * flags. Each receive handler stores its data and raises a flag. isInvited or isconfirmed then
 * returns true once and clears the flag, so a poller sees each event only once.
 */
using UnityEngine;

namespace Briletro{
	public class NetworkControllerForBondInvite{
		private int bondID;
		private string bondName;
		private bool invitedFlag;
		private bool confirmedFlag;
		private BondConfirmEvent.BondConfirmResult ConfirmResult;

		public NetworkControllerForBondInvite()
		{
		}
		
		public BondConfirmEvent.BondConfirmResult getConfirmResult()
		{
			return ConfirmResult;
		}
		public bool isInvited(){
			if (invitedFlag) {
				invitedFlag = false;
				return true;
			}
			return false;
		}
		public bool isconfirmed(){
			if (confirmedFlag) {
				confirmedFlag = false;
				return true;
			}
			return false;
		}
		public int getBondID(){ return bondID;}
		public string getBondName(){ return bondName;}

		public void OnRecvBondInviteEvent(BondInviteEvent packet)
		{
			this.bondID = packet.BondID;
			this.bondName = packet.BondName;
			this.invitedFlag = true;
		}
		public void OnRecvBondConfirmEvent(BondConfirmEvent packet)
		{
			ConfirmResult = packet.result;
			// The result is stored before the switch, so getConfirmResult reflects even results
			// not listed here. Only the listed results raise confirmedFlag; any other result
			// leaves the flag as it was.
			switch (packet.result) {
			case BondConfirmEvent.BondConfirmResult.SUCCESS:
				confirmedFlag = true;
				break;
			case BondConfirmEvent.BondConfirmResult.ERROR_MY_LIMIT:
			case BondConfirmEvent.BondConfirmResult.CANCEL:
			case BondConfirmEvent.BondConfirmResult.ERROR_TARGET_AFFILIATE:
			case BondConfirmEvent.BondConfirmResult.ERROR_BOND_LIMIT:
			case BondConfirmEvent.BondConfirmResult.SERVER_BUSY:
				confirmedFlag = true;
				break;
			}
		}

	}
}
