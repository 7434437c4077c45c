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

		//! 下の釦: ページごとに一つ (PageButton0...), 閉じる (ProductWindowClose).
		public LegacyUIRawImageButton[] FooterButtons = new LegacyUIRawImageButton[0];
		public LegacyUIRawImageButton CloseButton;

		/// <summary>
		/// 窓の枠: the title above the pages and the footer below them, with a button for each
		/// named page and the close button.
		/// </summary>
		public void CreateFrame(LegacyUICreator uiCreator, string title, string[] pageNames, string closeText)
		{
			ProductTitleText = uiCreator.CreateClipRectText();
			ProductTitleText.gameObject.name = "ProductTitle";
			ProductTitleText.rectTransform.SetParent(transform, false);
			ProductTitleText.rectTransform.SetAnchor(RectTransformAnchor.UpperCenter);
			ProductTitleText.alignment = TextAnchor.MiddleCenter;
			ProductTitleText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			ProductTitleText.SetFontSize(28);
			ProductTitleText.rectTransform.sizeDelta = new Vector2(WebShopDefine.SCROLL_AREA_SIZE_X, 40f);
			ProductTitleText.rectTransform.anchoredPosition = new Vector2(0f, 30f);
			ProductTitleText.text = title;

			GameObject footer = new GameObject("Footer");
			FooterButtonGroupRectTransform = footer.AddComponent<RectTransform>();
			FooterButtonGroupRectTransform.SetParent(transform, false);
			FooterButtonGroupRectTransform.SetAnchor(RectTransformAnchor.UpperCenter);
			FooterButtonGroupRectTransform.anchoredPosition = new Vector2(0f, -WebShopDefine.PRODUCT_WINDOW_BACKGROUND_IMAGE_SIZE_Y - 30f);
			float width = WebShopDefine.PRODUCT_WINDOW_BACKGROUND_IMAGE_SIZE_X / (pageNames.Length + 1);
			FooterButtons = new LegacyUIRawImageButton[pageNames.Length];
			for (int i = 0; i <= pageNames.Length; i++)
			{
				LegacyUIRawImageButton button = new LegacyUIRawImageButton(uiCreator);
				button.gameObject.name = i < pageNames.Length ? "PageButton" + i : "ProductWindowClose";
				button.SetParent(FooterButtonGroupRectTransform);
				button.SetSize(width - 8f, 48f);
				button.SetColliderSize(width - 8f, 48f);
				button.SetFontSize(20);
				button.SetText(i < pageNames.Length ? pageNames[i] : closeText);
				button.SetPosition((i - pageNames.Length * 0.5f) * width, 0f);
				if (i < pageNames.Length)
				{
					FooterButtons[i] = button;
				}
				else
				{
					CloseButton = button;
				}
			}
		}

		//! 押された下の釦のページ (無ければ -1).
		public int GetPushedFooterPage()
		{
			for (int i = 0; i < FooterButtons.Length; i++)
			{
				if (FooterButtons[i].GetPushedFlag())
				{
					return i;
				}
			}
			return -1;
		}
	}
}
