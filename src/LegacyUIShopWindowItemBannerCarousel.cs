/*
 * A table row that stacks banner buttons in one place and keeps only the current one active.
 * Update fills in the current banner's image once its resource has loaded. It also advances a
 * timer and switches to the next banner after ShowSeconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// ショップの先頭の旗の回転 (LegacyUICourseShopWindow): one banner (ShopItemBannerButton) shown at a
	/// time, the next one every few seconds; a press hands back the banner shown.
	/// </summary>
	public class LegacyUIShopWindowItemBannerCarousel : LegacyUITableViewItemBase
	{
		public const float ShowSeconds = 5f;

		private List<ShopItemBannerButton> _banners = new List<ShopItemBannerButton>();
		private int _current;
		private float _time;

		public LegacyUIShopWindowItemBannerCarousel(RectTransform parent, List<UIBannerData> bannerDatas, LegacyUICreator uiCreator) : base(parent)
		{
			SetSize(512f, 224f);
			foreach (UIBannerData data in bannerDatas)
			{
				ShopItemBannerButton banner = new ShopItemBannerButton(null, data, uiCreator);
				// Banners are built without a parent and then moved under this row, keeping their
				// local layout.
				banner.shopItemChildTransfrom.SetParent(rectTransform, false);
				_banners.Add(banner);
			}
			Show(0);
		}

		private void Show(int index)
		{
			_current = index;
			for (int i = 0; i < _banners.Count; i++)
			{
				_banners[i].shopItemChildTransfrom.gameObject.SetActive(i == index);
			}
		}

		public void Update()
		{
			ShopItemBannerButton banner = _banners[_current];
			if (banner.LoadingItemResource != null && banner.LoadingItemResource.IsReady())
			{
				banner.bannerImage.SetImage(banner.LoadingItemResource.GetResource());
			}
			_time += Time.deltaTime;
			if (_time >= ShowSeconds && _banners.Count > 1)
			{
				_time = 0f;
				// The index wraps, so with three banners index 0 comes after index 2. With a
				// single banner the timer never switches.
				Show((_current + 1) % _banners.Count);
			}
		}

		//! 押された旗 (無ければ null).
		public UIBannerData GetPushedBannerData(PointerEventData e)
		{
			// The whole row's rectangle is tested rather than the banner's, and the answer is
			// whichever banner is active at the press.
			if (_banners.Count == 0 || !rectTransform.RectangleContainsScreenPoint(e.position, e.pressEventCamera))
			{
				return null;
			}
			return _banners[_current].BannerData;
		}
	}
}
