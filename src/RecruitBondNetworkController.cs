namespace Briletro
{
	/// <summary>
	/// 絆（きずな）紹介の通信: sends the bond recruitment menu's requests, keeps their answers until
	/// Update hands each to the one waiting callback, and holds the root menu's controls (observer)
	/// and shows the connecting icon while a request is out. Its events are handed to it by the screen
	/// that hosts the menu (NoticeBoardRecruitBond.GetNetworkController).
	/// </summary>
	public class RecruitBondNetworkController
	{
		public delegate void ResAffiliatedBondEventDelegate(bool _success);

		private FieldContext fieldContext;
		private UIManager uiManager;
		private UIControllableObserver observer;

		private ResAffiliatedBondEventDelegate resAffiliatedBond;
		private RecruitBondAffiliatedBondEvent affiliatedBondPacket;

		private int affiliatedBondId;
		private string affiliatedBondName = string.Empty;

		public RecruitBondNetworkController(FieldContext _fieldContext, UIManager _uiManager, UIControllableObserver _observer)
		{
			fieldContext = _fieldContext;
			uiManager = _uiManager;
			observer = _observer;
		}

		public void Destroy()
		{
			resAffiliatedBond = null;
			affiliatedBondPacket = null;
			fieldContext = null;
			uiManager = null;
			observer = null;
		}

		//! 所属している絆（きずな）を聞く; the answer comes to _callback (true: answered).
		public void ReqAffiliatedBond(ResAffiliatedBondEventDelegate _callback)
		{
			resAffiliatedBond = _callback;
			observer.setEnableControl(false);
			fieldContext.connectingIcon.Show();
			fieldContext.sendBuffer.SendRecruitBondAffiliatedBond();
		}

		public void OnRecvRecruitBondAffiliatedBondEvent(RecruitBondAffiliatedBondEvent _packet)
		{
			affiliatedBondPacket = _packet;
		}

		//! 届いた答えを待っている側へ渡す.
		public void Update()
		{
			if (affiliatedBondPacket == null)
			{
				return;
			}
			RecruitBondAffiliatedBondEvent packet = affiliatedBondPacket;
			affiliatedBondPacket = null;
			fieldContext.connectingIcon.Hide();
			observer.setEnableControl(true);

			bool success = packet.result == 0;
			if (success)
			{
				affiliatedBondId = packet.bondId;
				affiliatedBondName = packet.bondName;
			}
			if (resAffiliatedBond != null)
			{
				ResAffiliatedBondEventDelegate callback = resAffiliatedBond;
				resAffiliatedBond = null;
				callback(success);
			}
		}

		public int GetAffiliatedBondId()
		{
			return affiliatedBondId;
		}

		public string GetAffiliatedBondName()
		{
			return affiliatedBondName;
		}
	}
}
