namespace Briletro
{
	/// <summary>
	/// The root menu of the bond recruitment (BondAutoRecruitmentMenuMode): its canvas and observer,
	/// the field's menu title whose back button leaves, and the recruitment screen
	/// (NoticeBoardRecruitBond) shown on it. The server's answers are handed to the recruitment's
	/// network controller. BackRootMenu closes the recruitment and ends the menu; nextWebShop says
	/// whether the web shop was asked for on the way out.
	/// </summary>
	public class NoticeBoardMain : IScene, UIControllableObserverListner
	{
		public bool nextWebShop;

		private UIControllableObserver observer;
		private UIFieldMenuTitle menuTitle;
		private NoticeBoardRecruitBond recruitBond;
		private bool finished;

		public void Start(FieldContext _fieldContext, UserData _userData)
		{
			UICanvas canvas = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.NOTICE_BOARD);
			observer = new UIControllableObserver(canvas, this);
			UIGlobal.uiManager.instantiateAndAdd(observer);

			menuTitle = new UIFieldMenuTitle(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.UIFIELDMENU));
			UIGlobal.uiManager.instantiateAndAdd(menuTitle);
			menuTitle.setClosingButton(true);
			menuTitle.setText("絆（きずな）紹介");

			recruitBond = new NoticeBoardRecruitBond();
			recruitBond.Show(canvas, UIGlobal.uiManager, _userData, new LegacyUICreator(), _fieldContext, observer, this);
		}

		public void Update()
		{
			if (recruitBond == null)
			{
				return;
			}
			recruitBond.Update();
			if (recruitBond != null && menuTitle.getPushedBackButton())
			{
				BackRootMenu();
			}
		}

		//! 絆（きずな）紹介の答え (handed by the field's network to the screen of its mode).
		public void OnRecvRecruitBondAffiliatedBondEvent(RecruitBondAffiliatedBondEvent packet)
		{
			if (recruitBond != null && recruitBond.GetNetworkController() != null)
			{
				recruitBond.GetNetworkController().OnRecvRecruitBondAffiliatedBondEvent(packet);
			}
		}

		//! 絆（きずな）紹介を閉じてメニューを終える.
		public void BackRootMenu()
		{
			if (recruitBond != null)
			{
				recruitBond.Destroy();
				recruitBond = null;
			}
			finished = true;
		}

		public bool IsFinished()
		{
			return finished;
		}

		public void Destroy()
		{
			BackRootMenu();
			if (menuTitle != null)
			{
				menuTitle.setDestroyImmediately();
				menuTitle = null;
			}
			if (observer != null)
			{
				observer.setDestroyImmediately();
				observer = null;
			}
		}

		public void TotalizedEnableStatedChanged(bool enable)
		{
			if (recruitBond != null)
			{
				recruitBond.TotalizedEnableStatedChanged(enable);
			}
		}

		public void CalledChangedScreenSize()
		{
			if (recruitBond != null)
			{
				recruitBond.CalledChangedScreenSize();
			}
		}
	}
}
