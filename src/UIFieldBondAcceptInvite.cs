/*
 * Runs the accept-invite dialog as a step machine driven by repeated UpdateAcceptBondInvite calls.
 * It shows a yes/no prompt containing the bond name and sends the player's answer with the bond
 * id. It then waits for the network controller to flag a confirm result, shows the matching OK
 * message, and reaches FINISHED once OK is pressed. SetBondName and setBondID must be called
 * before the first update, because the Init step and the send both use them.
 */
using UnityEngine;

namespace Briletro{
	public class UIFieldBondAcceptInvite : UIBase{
		enum STEP{
			Init,
			WAITING_CLOSE_POPUP_THEN_CONFIRM,
			WAITING_CONFIRM,
			WAITING_CLOSE_POPUP_THEN_FINISH,
			FINISHED,
		}
		private STEP step;

		private FieldMessageResource message;
		private NetworkControllerForBondInvite netBondInvite;
		private FieldContext fieldContext;

		private UIBondAcceptInviteAlert		_Alert;

		private string bondName;
		private int bondID;
		public UIFieldBondAcceptInvite(UICanvas _uiCanvas,NetworkControllerForBondInvite netBondInvite,FieldContext fieldContext):base(_uiCanvas) {
			this.message = fieldContext.messageResource;
			this.netBondInvite = netBondInvite;
			this.fieldContext = fieldContext;
			this.step = STEP.Init;
			this._Alert				= new UIBondAcceptInviteAlert(message.commonMessage);

		}
		public void SetBondName(string name){
			bondName = name;
		}
		public void	setBondID(int bondid){
			bondID = bondid;
		}

		public bool isFinished(){
			if (step == STEP.FINISHED) {
				return true;
			}
			return false;
		}

		protected override void destroyObjects()
		{
			if(_Alert != null)
			{ 
				_Alert.Release();
				_Alert = null;
			}
		}

		public void UpdateAcceptBondInvite(){
			switch (this.step) {
			case STEP.Init:
				// TextUtil.Replace puts the bond name into message 1. The prompt is shown only
				// once, on the first update, because the step then moves on.
				this._Alert.AlertYesNo(TextUtil.Replace(this.message.bondInviteMenuMessage.GetMessage(1),bondName));
				this.step = STEP.WAITING_CLOSE_POPUP_THEN_CONFIRM;
				break;
			case STEP.WAITING_CLOSE_POPUP_THEN_CONFIRM:
				if(this._Alert.TryYes()){ //対象とのボンド締結の承諾
					this.fieldContext.sendBuffer.SendBondConfirm(bondID,true);
					step = STEP.WAITING_CONFIRM;

				}
				// Both answers are polled in the same frame. They lead to the same step and differ
				// only in the flag sent with SendBondConfirm.
				if(this._Alert.TryNo()){ //対象とのボンド締結の拒否
					this.fieldContext.sendBuffer.SendBondConfirm(bondID,false);
					this.step = STEP.WAITING_CONFIRM;

				}
				break;

			case STEP.WAITING_CLOSE_POPUP_THEN_FINISH: //ポップアップが閉じたら終わり
				if(this._Alert.TryOK()){
					this.step = STEP.FINISHED;
				}
				break;

			case STEP.WAITING_CONFIRM: //Confirmパケットの到着
				// isconfirmed clears its flag when it returns true, so this branch handles each
				// confirm event once. Each listed result maps to its own message id.
				if(netBondInvite.isconfirmed()){
					this.step = STEP.WAITING_CLOSE_POPUP_THEN_FINISH;

					switch(netBondInvite.getConfirmResult()){
					case BondConfirmEvent.BondConfirmResult.SUCCESS:
						_Alert.AlertOK(this.message.bondInviteMenuMessage.GetMessage(12));
						break;
					case BondConfirmEvent.BondConfirmResult.ERROR_MY_LIMIT:
						_Alert.AlertOK(this.message.bondInviteMenuMessage.GetMessage(7));
						break;
					case BondConfirmEvent.BondConfirmResult.CANCEL:
						_Alert.AlertOK(this.message.bondInviteMenuMessage.GetMessage(11));
						break;
					case BondConfirmEvent.BondConfirmResult.ERROR_TARGET_AFFILIATE:
						_Alert.AlertOK(this.message.bondInviteMenuMessage.GetMessage(5));
						break;
					case BondConfirmEvent.BondConfirmResult.ERROR_BOND_LIMIT:
						_Alert.AlertOK(this.message.bondInviteMenuMessage.GetMessage(10));
						break;
					case BondConfirmEvent.BondConfirmResult.SERVER_BUSY:
						_Alert.AlertOK(this.message.bondInviteMenuMessage.GetMessage(8));
						break;
					}
				}
				break;
			}
		}
	}
}
