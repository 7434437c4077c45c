/*
 * On prepare, asks the shop for the gacha list when it has none and no request is pending, then
 * builds buttons from a copy of the records. Each frame, Update compares that copy with the shop's
 * current records and rebuilds the page when they differ, so a list that arrives later is shown. A
 * press on an entry that is not sold out calls StartGacha, and only a true result plays the sound
 * and ends the frame's checks.
 */
using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// Webショップのガチャのページ (LegacyUIProductWindows.PAGE.Gacha): asks the shop for the gachas
	/// when it has none, then shows each with its single draw (GachaOnce0...) and, where it has
	/// one, its continuous draw (GachaContinuous0...), with what a draw costs; a press draws through
	/// the shop (WebShopMenu.StartGacha).
	/// </summary>
	public class LegacyUIGachaWindow : MenuPageViewModelBase
	{
		private class Entry
		{
			public LegacyUIRawImageButton button;
			public GachaData data;
			public bool continuous;
		}

		private LegacyUICreator _uiCreator = new LegacyUICreator();
		private List<Entry> _entries = new List<Entry>();
		/// <summary>
		/// This is a copy of the records as shown, so Update can notice when the shop's list
		/// changes.
		/// </summary>
		private List<GachaData> _shown = new List<GachaData>();

		protected override void onPrepareStateEntered()
		{
			WebShopMenu shop = ParentActivity.ShopMenu;
			// The waiting flag stops a second request while one is in flight.
			if (shop.gachaDataList.records.Count == 0 && !shop.waitGachaListConnect)
			{
				shop.RequestGachaList();
			}
			InitializePage();
			IsShowingThisPage = true;
			base.onPrepareStateEntered();
		}

		public override void InitializePage()
		{
			ReleaseItems();
			_entries.Clear();
			_shown = new List<GachaData>(ParentActivity.ShopMenu.gachaDataList.records);
			// With a continuous draw, the single button sits at -60 and the continuous one at
			// -124, and the next gacha starts at -204. Without a continuous draw, the next one
			// starts at -140.
			float y = -60f;
			for (int i = 0; i < _shown.Count; i++)
			{
				GachaData data = _shown[i];
				AddButton("GachaOnce" + i, data, false, y);
				if (!data.gachaParam.noContinuous)
				{
					AddButton("GachaContinuous" + i, data, true, y - 64f);
					y -= 64f;
				}
				y -= 80f;
			}
		}

		private void AddButton(string name, GachaData data, bool continuous, float y)
		{
			GachaParam param = data.gachaParam;
			int count = continuous ? param.Continuation : 1;
			int price = continuous ? param.ContinuationPrice : param.OncePrice;
			ItemData cost = GlobalData.masterDatas.masterItemData.GetById(param.ticketId);
			// With no gacha name, message 90 and the gacha id are shown. The cost shows the ticket
			// item's name, or its id when the master has no such item.
			string text = (string.IsNullOrEmpty(param.GachaName) ? ParentActivity.Message.GetMessage(90) + " " + data.gacha_id : param.GachaName)
				+ "  x" + count + "  (" + (cost != null ? cost.name : param.ticketId.ToString()) + " x" + price + ")";
			if (data.soldoutFlag)
			{
				// Sold-out entries get a trailing marker, and Update ignores their presses.
				text += "  -";
			}
			LegacyUIRawImageButton button = new LegacyUIRawImageButton(_uiCreator);
			button.gameObject.name = name;
			button.SetParent(transform);
			button.SetSize(WebShopDefine.SCROLL_AREA_SIZE_X, 56f);
			button.SetColliderSize(WebShopDefine.SCROLL_AREA_SIZE_X, 56f);
			button.SetFontSize(22);
			button.SetText(text);
			button.SetPosition(0f, y);
			_entries.Add(new Entry { button = button, data = data, continuous = continuous });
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
			// The list came (or changed): show it again.
			if (!System.Linq.Enumerable.SequenceEqual(_shown, ParentActivity.ShopMenu.gachaDataList.records))
			{
				// Returning skips the old entries, whose buttons the rebuild has replaced.
				InitializePage();
				return;
			}
			foreach (Entry entry in _entries)
			{
				if (entry.button.GetPushedFlag() && !entry.data.soldoutFlag && ParentActivity.ShopMenu.StartGacha(entry.data, entry.continuous))
				{
					SoundManager.PlaySE(1004);
					return;
				}
			}
		}
	}
}
