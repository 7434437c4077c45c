//---------------------------------------------------------------------------------
/**
 *	@file	UIFieldBondInvite.cs
 *	@brief	フィールドでのボンド招待処理
 */
//---------------------------------------------------------------------------------
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// Waits for a bond invite response, shows the result in an OK popup and reports finished once
    /// the popup is confirmed. The owner must call UpdateBondInvite each frame, because
    /// updateNormal is not overridden.
    /// </summary>
    public class UIFieldBondInvite : UIBase
    {
		private enum STEP
        {
            WaitResponse,                       //!< 返事待ち
            WAITING_CLOSE_POPUP_THEN_FINISH,    //!< ポップアップを表示していて閉じたら終了
            FINISHED,		                    //!< 終了
        };

        public UIFieldBondInvite(UICanvas _uiCanvas,FieldContext fieldContext)
            : base(_uiCanvas)
        { 
			step = STEP.WaitResponse;
			// The popup lives on the POPUP canvas, separate from the canvas passed in.
			_Alert = new UIAlert ( UICanvasManager.getInstance ().getCanvas ( UICanvasManager.CanvasType.POPUP ) );

			message = fieldContext.messageResource;
        }

		public void setTargetName(string name)
		{
			targetName = name;
		}

        public bool isFinished()
        {
            if( step == STEP.FINISHED )
            {
                return true;
            }
            return false;
        }

        protected override void destroyObjects()
        {
			// The alert is released once and then nulled, so a second destroy call does nothing.
			if( _Alert != null )
			{
				_Alert.Release ();
				_Alert = null;
			}
        }

		public void UpdateBondInvite()
		{
            // WaitResponse and FINISHED do nothing here; the step moves forward only from the
            // response handler and the popup check.
            switch( step )
            {
				case STEP.WaitResponse:
					break;
				case STEP.WAITING_CLOSE_POPUP_THEN_FINISH:
					// FINISHED is reached only when TryOK returns true, so isFinished waits for
					// the popup to be confirmed.
					if ( _Alert.TryOK () )
					{
						step = STEP.FINISHED;
					}
					break;
            }

		}

		public void OnRecvBondInviteResponseEvent( BondInviteResponseEvent packet )
		{
			// Every result, known or not, shows a popup and then waits for it to close.
			step = STEP.WAITING_CLOSE_POPUP_THEN_FINISH;
			switch( packet.result )
			{
			case BondInviteResponseEvent.BondInviteResponseResult.SUCCESS:
				// Only the success text has the target name inserted, so setTargetName must run
				// before the response arrives.
				_Alert.AlertOK ( TextUtil.Replace( message.bondInviteMenuMessage.GetMessage ( 13 ), targetName ) );
				break;
			case BondInviteResponseEvent.BondInviteResponseResult.ERROR_NOT_FOUND:
				_Alert.AlertOK ( message.bondInviteMenuMessage.GetMessage ( 3 ) );
				break;
			case BondInviteResponseEvent.BondInviteResponseResult.ERROR_NOT_AFFILIATION:
				_Alert.AlertOK ( message.bondInviteMenuMessage.GetMessage ( 4 ) );
				break;
			case BondInviteResponseEvent.BondInviteResponseResult.ERROR_TARGET_AFFILIATE:
				_Alert.AlertOK ( message.bondInviteMenuMessage.GetMessage ( 5 ) );
				break;
			case BondInviteResponseEvent.BondInviteResponseResult.ERROR_NOT_CONNECT:
				_Alert.AlertOK ( message.bondInviteMenuMessage.GetMessage ( 6 ) );
				break;
			case BondInviteResponseEvent.BondInviteResponseResult.ERROR_NOT_LEADER:
				_Alert.AlertOK ( message.bondInviteMenuMessage.GetMessage ( 9 ) );
				break;
			case BondInviteResponseEvent.BondInviteResponseResult.ERROR_BOND_LIMIT:
				_Alert.AlertOK ( message.bondInviteMenuMessage.GetMessage ( 10 ) );
				break;
			case BondInviteResponseEvent.BondInviteResponseResult.ERROE_TARGET_BOND_LIMIT:
				_Alert.AlertOK ( "相手がボンド所属上限です" );
				break;
			// Any result not listed above gets the generic message.
			default:
				// エラー
				_Alert.AlertOK ( message.bondInviteMenuMessage.GetMessage ( 2 ) );
				break;
			}
		}

		//!< 現在のステップ
		private STEP step;

		private FieldMessageResource	message;
		private UIAlert _Alert;

		private string targetName;
    }
}
