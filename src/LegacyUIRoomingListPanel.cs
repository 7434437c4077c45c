/*
 * Places room-list items on a scrollable grid and sends each pointer-up tap to one item's
 * selection callback. AddGridItem computes an item's position from the layout fields at the moment
 * it is added, so SetLayout has to be called before any items are added. Every item lives in the
 * base class's _itemList, which is shared by the enable toggle, the tap handler and the id lookup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	// 部屋簿内スキルレベルアップ時の選択リスト表示パネルクラス.
	public class LegacyUIRoomingListPanel :
	LegacyUIListBase<UISkillListData, LegacyUIRoomingViewItem>,
	LegacyUITableViewListener
	{
		/// <summary>
		/// Grid geometry in pixels. Each half value must stay at half of its matching size, because
		/// AddGridItem uses the half values to put each item's centre.
		/// </summary>
		private float icon_margin = 16.0f;
		private float icon_width = 112.0f;
		private float icon_height = 112.0f;

		private float icon_half_w = 56.0f;
		private float icon_half_h = 56.0f;
		private float icon_space = 2.0f;

		public LegacyUIRoomingListPanel(RectTransform parent, float itemWidth, float itemHeight,
			float scrollAreaWidth, float scrollAreaHeight, bool useScrollBar,LegacyUICreator uiCreator)
			: base(parent, "GridView")
		{
			SetAnchor(RectTransformAnchor.Center);
			// The float sizes are truncated to int here.
			CreateScrollAreaObject((int)itemWidth, (int)itemHeight, (int)scrollAreaWidth, (int)scrollAreaHeight, this, uiCreator);

			if(useScrollBar) {
				this._scrollbar.SetSize(8.0f, scrollAreaHeight);
				this._scrollbar.SetActive(true);
			}
			this.LocateObjects();
		}

		/**
		 * @brief 各種アイコンのレイアウト設定を行います.
		 */
		public void SetLayout(
			float margin,
			float icon_width, float icon_height,
			float space)
		{
			this.icon_margin = margin;
			this.icon_width = icon_width;
			this.icon_height = icon_height;
			// The half sizes are derived here to keep them consistent. Items that were added
			// earlier keep their old positions.
			this.icon_half_w = 0.5f * icon_width;
			this.icon_half_h = 0.5f * icon_height;
			this.icon_space = space;
		}

		public void AddGridItem(int column, int row, LegacyUIRoomingViewItem item)
		{
			item.GetTransform().SetParent(_scrollArea.GetContentRectTransform());
			// The y value is negated because rows grow downward from the top of the content. With
			// the default layout, column 1 and row 2 give x = 16+56+114 = 186 and y = -(16+56+228)
			// = -300.
			item.SetPosition2(icon_margin + icon_half_w + (icon_space + icon_width) * column, - (icon_margin + icon_half_h + ((icon_space + icon_height) * row)));
			AddScrollItem(item);
		}

		public List<LegacyUIRoomingViewItem> GetItems()
		{
			return _itemList;
		}

		public override void SetEnableControl(bool b) {
			base.SetEnableControl(b);

			// Passes the state to each item, so a disabled panel's items report no hit in
			// GetPushedFlag.
			int i = 0, i_max = _itemList.Count;
			for(; i < i_max; ++i) {
				var item = _itemList[i];
				item.SetEnableControl(b);
			}
		}

		/* LegacyUITableViewListener */
		public void OnPointerDown(UnityEngine.EventSystems.PointerEventData e, int viewIndex)
		{
		}
		public void OnPointerUp(UnityEngine.EventSystems.PointerEventData e, int viewIndex)
		{
			// Inactive items are skipped. The break means only the first hit item in list order
			// fires its callback, even when items overlap.
			for(int i = 0; i < this._itemList.Count; ++i) {
				var item = this._itemList[i];
				if(this._itemList[i].gameObject.activeSelf == false) continue;
				if(item.GetPushedFlag(e) == true) {
					// タップされたアイテムを実装クラスに通知.
					SoundManager.PlaySE(1004);
					item.pointerUpSelectedCallBack.Invoke(this,item);
					break;
				}
			}
		}

		/// <summary>
		/// Returns the first item in list order whose itemId matches, or null if none matches.
		/// </summary>
		public LegacyUIRoomingViewItem FindFirstItem(int itemId)
		{
			for (int i = 0; i < _itemList.Count; i++)
			{
				var item = _itemList[i] as LegacyUIRoomingViewItem;
				if (item.itemId == itemId)
				{
					return item;
				}
			}
			return null;
		}
	}
}
