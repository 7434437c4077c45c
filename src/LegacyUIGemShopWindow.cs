namespace Briletro
{
	/// <summary>
	/// Webショップのジェムショップのページ (LegacyUIProductWindows.PAGE.GemShop): a button for each gem
	/// product (GemProduct0...: its name and price); a press buys it through the shop (the age check,
	/// then the device store). A product held back (NeedsSuspend) shows no button.
	/// </summary>
	public class LegacyUIGemShopWindow : MenuPageViewModelBase
	{
		private LegacyUICreator _uiCreator = new LegacyUICreator();
		private System.Collections.Generic.List<LegacyUIRawImageButton> _buttons = new System.Collections.Generic.List<LegacyUIRawImageButton>();
		private System.Collections.Generic.List<WebShopProductData> _products = new System.Collections.Generic.List<WebShopProductData>();

		protected override void onPrepareStateEntered()
		{
			InitializePage();
			IsShowingThisPage = true;
			base.onPrepareStateEntered();
		}

		public override void InitializePage()
		{
			ReleaseItems();
			_buttons.Clear();
			_products.Clear();
			foreach (WebShopProductData data in ParentActivity.GemShopProductDataList)
			{
				if (data.NeedsSuspend)
				{
					continue;
				}
				LegacyUIRawImageButton button = new LegacyUIRawImageButton(_uiCreator);
				button.gameObject.name = "GemProduct" + _buttons.Count;
				button.SetParent(transform);
				button.SetSize(WebShopDefine.SCROLL_AREA_SIZE_X, 56f);
				button.SetColliderSize(WebShopDefine.SCROLL_AREA_SIZE_X, 56f);
				button.SetFontSize(22);
				button.SetText(data.name + "  " + data.costText);
				button.SetPosition(0f, -60f - _buttons.Count * 64f);
				_buttons.Add(button);
				_products.Add(data);
			}
		}

		protected override void onHideStateEntered()
		{
			IsShowingThisPage = false;
			base.onHideStateEntered();
		}

		private void Update()
		{
			if (!IsShowingThisPage || !IsPlayable())
			{
				return;
			}
			for (int i = 0; i < _buttons.Count; i++)
			{
				if (_buttons[i].GetPushedFlag() && ParentActivity.ShopMenu.StartBuyGem(_products[i].productIdString))
				{
					SoundManager.PlaySE(1004);
					return;
				}
			}
		}
	}
}
