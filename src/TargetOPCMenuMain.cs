namespace Briletro
{
	/// <summary>
	/// 他のプレイヤーのメニュー (TargetOPCMenuMode, entered from the target menu's
	/// TransitionTargetOPCMenuMode): the player's profile beside the list of what can be done with
	/// them (LegacyUITargetOPCMenu). Inviting them to the bond sends the invite and waits for the
	/// server's answer (UIFieldBondInvite) within this mode; the side panel's back button closes it.
	/// </summary>
	public class TargetOPCMenuMain : IScene
	{
		private enum StateId
		{
			Menu,
			BondInvite,
			Close,
			Finished,
		}

		private StateId _state;
		private FieldContext _fieldContext;
		private TargetOPCData _opcData;
		private LegacyUITargetOPCMenu _menu;
		private UIFieldBondInvite _bondInvite;

		public void Start(FieldContext fieldContext, int networkId, string name, int level, MasterJobData masterJobData)
		{
			_fieldContext = fieldContext;
			// What the target menu knows of the player; the rest shows as not known.
			_opcData = new TargetOPCData();
			_opcData.id = networkId;
			_opcData.name = name;
			_opcData.level = level;

			UICanvas canvas = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.UIFIELDMENU);
			_menu = new LegacyUITargetOPCMenu(canvas, fieldContext, new LegacyUICreator(), _opcData, masterJobData);
			_menu.AddCommand((int)LegacyUITargetOPCMenu.ItemType.InviteBond, "ボンドに招待");
			_menu.CreateList();
			_menu.Open();
			_state = StateId.Menu;
		}

		public void Update()
		{
			switch (_state)
			{
			case StateId.Menu:
				_menu.Update();
				if (_menu.GetIsCloseButtonPushed())
				{
					_menu.Close();
					_state = StateId.Close;
				}
				else if (_menu.GetButtonResult() == (int)LegacyUITargetOPCMenu.ItemType.InviteBond)
				{
					_menu.ClearPushedButtonData();
					_menu.Close();
					StartBondInvite();
				}
				break;

			case StateId.BondInvite:
				_bondInvite.UpdateBondInvite();
				if (_bondInvite.isFinished() && !_menu.IsAnimation())
				{
					_state = StateId.Finished;
				}
				break;

			case StateId.Close:
				if (!_menu.IsAnimation())
				{
					_state = StateId.Finished;
				}
				break;
			}
		}

		private void StartBondInvite()
		{
			_bondInvite = new UIFieldBondInvite(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP), _fieldContext);
			_bondInvite.setTargetName(_opcData.name);
			UIGlobal.uiManager.instantiateAndAdd(_bondInvite);
			_fieldContext.sendBuffer.SendBondInvite(_opcData.id);
			_state = StateId.BondInvite;
		}

		//! 招待の返事 (handed by the field's network to the screen of its mode).
		public void OnRecvBondInviteResponseEvent(BondInviteResponseEvent packet)
		{
			if (_bondInvite != null)
			{
				_bondInvite.OnRecvBondInviteResponseEvent(packet);
			}
		}

		public bool IsFinished()
		{
			return _state == StateId.Finished;
		}

		public void Destroy()
		{
			if (_bondInvite != null)
			{
				_bondInvite.setDestroyImmediately();
				_bondInvite = null;
			}
			if (_menu != null)
			{
				_menu.Destroy();
				_menu = null;
			}
		}
	}
}
