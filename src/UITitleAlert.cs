/*
 * Wraps a single popup with one OK button. AlertOK creates and registers the popup on its first
 * call; later calls replace the text and resume the same popup. TryOK, called each frame, reports
 * true and suspends the popup once its result is 0. Release destroys it, so the next AlertOK
 * creates a new one.
 */
using UnityEngine;

namespace Briletro
{
	public class UITitleAlert {
		UIPopupWindow	_alertOK = null;
		Message _commonMessage;
		
		public UITitleAlert (Message commonMessage)
		{
			_commonMessage = commonMessage;
		}		
		
		public void	Release ()
		{
			if( _alertOK != null )
			{
				_alertOK.setDestroyImmediately();
				_alertOK = null;
			}
		}

		public void AlertOK (string text)
		{
			if(_alertOK == null)
			{
				_alertOK = UIPopupWindow.createNewPopupWindowWithOK("", 
				                                                    text,
				                                                    _commonMessage.GetMessage(101));
				UIGlobal.uiManager.instantiateAndAdd(_alertOK);
				
			}else{
				_alertOK.setText( text);
				_alertOK.resume();
			}
			
			// The title is cleared on both paths, so a reused popup never keeps an old title.
			_alertOK.setTitle( "" );
		}

		public bool	TryOK ()
		{
			if(_alertOK == null)
				return false;
			
			// A result of 0 counts as OK; any other result leaves the popup shown.
			if( _alertOK.getResult() == 0 )
			{
				_alertOK.setSuspendImmediately();
				return true;
			}
			return false;
		}
	}
}
