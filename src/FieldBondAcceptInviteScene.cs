namespace Briletro
{
	/// <summary>
	/// The screen of the field's BondAcceptInviteMode: runs UIFieldBondAcceptInvite (the invite's
	/// yes/no, the reply, the result) until it is finished.
	/// </summary>
	public class FieldBondAcceptInviteScene : IScene
	{
		private UIFieldBondAcceptInvite _ui;

		public void Start(FieldContext fieldContext, NetworkControllerForBondInvite netBondInvite)
		{
			_ui = new UIFieldBondAcceptInvite(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP), netBondInvite, fieldContext);
			_ui.SetBondName(netBondInvite.getBondName());
			_ui.setBondID(netBondInvite.getBondID());
			UIGlobal.uiManager.instantiateAndAdd(_ui);
		}

		public void Update()
		{
			_ui.UpdateAcceptBondInvite();
		}

		public bool IsFinished()
		{
			return _ui.isFinished();
		}

		public void Destroy()
		{
			_ui.setDestroyImmediately();
		}
	}
}
