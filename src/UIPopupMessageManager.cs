namespace Briletro
{
	/// <summary>
	/// The guide's messages during a tutorial. A message reserved for outside the screen's menus
	/// (setReservedOutSideScreenMessage) shows at the top of the screen until another replaces it.
	/// </summary>
	public class UIPopupMessageManager
	{
		private UIWrapText _uiText;

		public void setReservedOutSideScreenMessage(string message)
		{
			if (_uiText == null)
			{
				_uiText = new UIWrapText(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP));
				UIGlobal.uiManager.instantiateAndAdd(_uiText);
				_uiText.setFontSize(28);
				_uiText.setPosition(UIGlobal.uiScreen.getCenterX(), UIGlobal.uiScreen.getTopY() + 48);
			}
			_uiText.setText(message);
		}

		public void Destroy()
		{
			if (_uiText != null)
			{
				_uiText.setDestroyImmediately();
				_uiText = null;
			}
		}
	}
}
