using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Webショップの窓の土台 (LegacyUIProductWindows): the pages (PageList, one at a time), what the
	/// shop hands every page (SetShopInformation: the shop, the field, its messages, the sign-in),
	/// the products of the web API (gem shop, courses), the frame around the pages (background,
	/// title, footer) and the money header.
	/// </summary>
	public class LegacyUIProductWindowsBase : MenuParentWindowViewBase
	{
		public WebShopMenu ShopMenu;
		public FieldContext FieldContext;
		public FieldMain FieldMain;
		public Message Message;
		public Authenticate Authenticate;
		public UIBackInfo uiBackInfo;
		public LegacyUIFade UiFade;
		public CharacterManager CharacterManager;
		public UIWebView UiWebView;
		public UITalkWindow UiTalkWindow;
		public UIMoneyHeader MoneyHeader;

		//! 最初のページだけはスライドせずに出る (MenuPageViewModelBase.BasePrepare).
		public bool IsInitialized;

		//! ログインボーナスに取ってある商品 (買われたら売り止め).
		public string[] PreservedProductIdForLoginBonus = new string[0];
		public WebShopProductData[] GemShopProductDataList = new WebShopProductData[0];
		public WebShopProductData[] SubscriptionShopProductDataList = new WebShopProductData[0];
		//! 選ばれた商品 (コースショップ).
		public WebShopProductData WebShopProductData;
		//! 押されたガチャ (ステップアップでは次の段).
		public GachaClickedResult ReservedClickedGachaData;

		public LegacyUIRawImage ProductWindowBackgroundImage;
		public LegacyUIRawImage ProductWindowCenterImage;
		public CustomText ProductTitleText;
		public RectTransform FooterButtonGroupRectTransform;

		public LegacyUIProductWindowsBase()
		{
			PageList = new MenuPageViewModelBase[System.Enum.GetValues(typeof(LegacyUIProductWindows.PAGE)).Length];
		}

		public void SetActiveUiTalkWindow(bool active)
		{
			if (UiTalkWindow == null)
			{
				return;
			}
			if (active)
			{
				UiTalkWindow.resume();
			}
			else
			{
				UiTalkWindow.setSuspendImmediately();
			}
		}

		//! 所持金の表示を読み直す.
		public void UpdateUiMoneyWindow()
		{
			if (MoneyHeader != null)
			{
				MoneyHeader.SetMoney();
			}
		}

		//! 全ページの開放.
		public void DestroyObject()
		{
			for (int i = 0; i < PageList.Length; i++)
			{
				if (PageList[i] != null)
				{
					PageList[i].DestroyObject();
				}
			}
		}
	}
}
