/*
 * Builds the bond-introduction panel on Show from what the network controller last heard of the
 * player's bond. It then passes per-frame animation, screen-size changes and enable changes on to
 * that panel until Destroy releases it.
 */
namespace Briletro
{
	/// <summary>
	/// 絆（きずな）紹介メインメニュー: the panel (NoticeBoardRecruitBondExplanation) that names the bond
	/// the player belongs to, as the network controller last heard it; it slides in on Show.
	/// </summary>
	public class NoticeBoardRecruitBondMenu
	{
		public delegate void OnWebShopOpenEventDelegate(WebShopBootType _shopType);

		private NoticeBoardRecruitBondExplanation explanation;
		private RecruitBondNetworkController networkController;
		private OnWebShopOpenEventDelegate onWebShopOpen;

		public void Show(UICanvas _canvas, FieldMessageResource _messageResource, UIManager _uiManager, UserData _userData, LegacyUICreator _uiCreator, UIControllableObserver _observer, RecruitBondNetworkController _networkController, OnWebShopOpenEventDelegate _onWebShopOpen)
		{
			networkController = _networkController;
			onWebShopOpen = _onWebShopOpen;

			// The panel is created only on the first Show; a later Show reuses it and only
			// rewrites its text before opening it again.
			if (explanation == null)
			{
				explanation = new NoticeBoardRecruitBondExplanation(_canvas, _uiCreator);
			}
			explanation.SetTitle("絆（きずな）紹介");
			string bondName = networkController.GetAffiliatedBondName();
			// A bond id of 0 means the player has no bond. Otherwise the bond's name replaces
			// <x0>, so a bond named Alpha reads 所属している絆（きずな）：Alpha.
			explanation.SetExplanation(networkController.GetAffiliatedBondId() != 0 ? TextUtil.Replace("所属している絆（きずな）：<x0>", bondName) : "所属している絆（きずな）はありません");
			explanation.Open();
		}

		public void Update()
		{
			if (explanation != null)
			{
				explanation.UpdateAnimation();
			}
		}

		public void PostUpdate()
		{
		}

		public void Destroy()
		{
			if (explanation != null)
			{
				explanation.Destroy();
				explanation = null;
			}
			// After Destroy the controller is gone, so Show must be called again, with a
			// controller, before the panel can be used.
			networkController = null;
			onWebShopOpen = null;
		}

		public void CalledChangedScreenSize()
		{
			if (explanation != null)
			{
				explanation.SetPosition();
			}
		}

		public void TotalizedEnableStatedChanged(bool enable)
		{
			if (explanation != null)
			{
				explanation.SetEnabled(enable);
			}
		}
	}
}
