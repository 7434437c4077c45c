/*
 * Shows a list of TData entries through a smaller pool of reused TItem views in a
 * LegacyUITableView, with a scrollbar, two scroll arrows and an optional empty message. Setup
 * order matters: CreateScrollAreaObject builds the table view, bar and arrows; items are added
 * with AddScrollItem, data with AddData or SetData, and then InitList sizes the table to the data
 * and fills the items. Afterwards the table view reports through a Forwarder: content requests go
 * to UpdateItem, which a subclass overrides or hands to updateItemCallBack, and taps go to the
 * caller's listener. Update keeps the bar and arrows in step with the content each frame.
 * locateParts repositions them whenever a size or offset changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// データの一覧(TData)を, 使い回す表示部品(TItem)でスクロール領域(LegacyUITableView)に見せる.
	/// スクロール領域, 棒, 上下の矢印, データが無い時の文字を持つ. 表示部品の中身はupdateItemCallBack(表示部品の番号, データの番号)で入れる.
	/// </summary>
	public class LegacyUIListBase<TData, TItem> : LegacyUIObjectBase, LegacyUITableViewListener where TItem : LegacyUITableViewItemBase
	{
		/// <summary>
		/// showIndex is the item's position in _itemList, and allIndex is the data entry's position
		/// in _dataList.
		/// </summary>
		public delegate void UpdateItemCallback(int showIndex, int allIndex);

		//! 表示部品にデータを入れる.
		public UpdateItemCallback updateItemCallBack;

		protected LegacyUITableView _scrollArea;
		protected LegacyUIScrollbar _scrollbar;
		protected LegacyUIRawImage[] _scrollArrow;
		protected List<TData> _dataList = new List<TData>();
		protected List<TItem> _itemList = new List<TItem>();
		protected int showMenuNum;

		/// <summary>
		/// Kept so SetScrollbarSize knows whether the bar's length runs vertically or horizontally.
		/// </summary>
		private LegacyUIScrollbar.ScrollDirection scrollbarDirection = LegacyUIScrollbar.ScrollDirection.Vertical;
		private CustomText emptyText;
		private float scrollbarOffset;
		private float arrowOffset;
		private bool visibleArrow = true;
		private bool visibleScrollbar = true;
		private bool enableControl = true;

		public LegacyUIListBase(Transform parent, string name) : base(parent, name)
		{
		}

		public RectTransform GetTransform()
		{
			return _rectTransform;
		}

		public void CreateScrollAreaObject(float itemWidth, float itemHeight, float areaWidth, float areaHeight, LegacyUITableViewListener listener)
		{
			CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, itemWidth, itemHeight, areaWidth, areaHeight, listener, null);
		}

		public void CreateScrollAreaObject(float itemWidth, float itemHeight, float areaWidth, float areaHeight, LegacyUITableViewListener listener, LegacyUICreator uiCreator)
		{
			CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, itemWidth, itemHeight, areaWidth, areaHeight, listener, uiCreator);
		}

		//! スクロール領域, 棒, 矢印を作る. リスナーには押した・離したが届く(表示部品の中身はupdateItemCallBack).
		public void CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection direction, float itemWidth, float itemHeight, float areaWidth, float areaHeight, LegacyUITableViewListener listener, LegacyUICreator uiCreator)
		{
			// Without a creator a new LegacyUICreator is made, which is what the shorter overloads
			// rely on.
			if (uiCreator == null) {
				uiCreator = new LegacyUICreator();
			}
			scrollbarDirection = direction;
			_scrollArea = uiCreator.CreateTableView().GetComponent<LegacyUITableView>();
			_scrollArea.transform.SetParent(_rectTransform, false);
			_scrollArea.SetScrollDirection(direction == LegacyUIScrollbar.ScrollDirection.Vertical ? LegacyUITableView.ScrollDirection.Vertical : LegacyUITableView.ScrollDirection.Horizontal);
			_scrollArea.SetItemSize(itemWidth, itemHeight);
			_scrollArea.SetSize(areaWidth, areaHeight);
			// The table view talks to a Forwarder rather than to the caller, so content updates
			// stay with this list. The listener may be null, in which case taps go nowhere.
			_scrollArea.SetTableViewListener(new Forwarder(this, listener));
			// Arrow 0 is placed above the area and arrow 1 below it by locateParts.
			_scrollArrow = uiCreator.CreateScrollArrows(_rectTransform, direction == LegacyUIScrollbar.ScrollDirection.Vertical);
			_scrollbar = new LegacyUIScrollbar(_rectTransform, direction, uiCreator);
			// These two calls read _scrollArea, _scrollbar and _scrollArrow, so they must come
			// after all three are made.
			InitScrollBar();
			locateParts();
		}

		//! 表示部品を全て外し, num個作り直す準備をする(派生クラスや呼び出し側がAddScrollItemで加える).
		public virtual void CreateMenuItems(int num)
		{
			// The items are only removed here; the caller adds num new ones with AddScrollItem.
			_scrollArea.ClearItems();
			_itemList.Clear();
			showMenuNum = num;
		}

		public void ClearMenuItem()
		{
			_scrollArea.ClearItems();
			_itemList.Clear();
		}

		public void AddScrollItem(TItem item)
		{
			// Added to the table view and to _itemList in the same order, so an item's index here
			// matches the view index the table view reports.
			_scrollArea.AddItem(item);
			_itemList.Add(item);
		}

		public TItem GetItem(int index)
		{
			return _itemList[index];
		}

		public int GetItemCount()
		{
			return _itemList.Count;
		}

		public void AddData(TData data)
		{
			_dataList.Add(data);
		}

		public void SetData(List<TData> list)
		{
			_dataList.Clear();
			// The caller's list is copied into the held list, so later changes to the caller's
			// list do not reach this one.
			_dataList.AddRange(list);
		}

		public TData GetData(int index)
		{
			return _dataList[index];
		}

		public int GetDataCount()
		{
			return _dataList.Count;
		}

		public void ClearData()
		{
			_dataList.Clear();
		}

		public void SortData(Comparison<TData> comparison)
		{
			// Only the data is reordered; the items keep their old contents until InitList runs.
			_dataList.Sort(comparison);
		}

		public void SetReuse(bool reuse)
		{
			_scrollArea.SetReuse(reuse);
		}

		public void SetScrollDirection(LegacyUITableView.ScrollDirection direction)
		{
			_scrollArea.SetScrollDirection(direction);
		}

		//! データの数で一覧を作り直し, 先頭から表示部品に入れる.
		public void InitList()
		{
			int perLine = 1;
			_scrollArea.Init(perLine, _dataList.Count);
			fillItems();
			InitScrollBar();
		}

		//! 中身の大きさを呼び出し側が決めた(SetContentSize)一覧を, 大きさはそのままで作り直す.
		public void InitListSpecify()
		{
			// The content size is read before Init and written back after it, so the caller's size
			// holds whatever Init sets.
			Vector2 size = _scrollArea.GetContentSize();
			_scrollArea.Init(1, _dataList.Count);
			_scrollArea.SetContentSize(size.x, size.y);
			fillItems();
			InitScrollBar();
		}

		private void fillItems()
		{
			int start = _scrollArea.GetStartIndex();
			for (int i = 0; i < _itemList.Count && i < _dataList.Count; i++) {
				// Items are used as a ring starting at the table view's start index. With 8 items
				// and start 3, entry 0 goes to item 3 and entry 5 to item 0. The loop stops at the
				// smaller of the item and data counts.
				UpdateItem((start + i) % _itemList.Count, i);
			}
			// The empty message is toggled only once ShowEmptyText has created it.
			if (emptyText != null) {
				emptyText.gameObject.SetActive(_dataList.Count == 0);
			}
		}

		//! データが無い時に出す文字.
		public void ShowEmptyText(string text, LegacyUICreator uiCreator)
		{
			// The text is made once. Its size is taken from the scroll area at that moment, and
			// later calls change only the wording and visibility.
			if (emptyText == null) {
				emptyText = uiCreator.CreateText();
				emptyText.gameObject.name = "EmptyText";
				emptyText.transform.SetParent(_rectTransform, false);
				emptyText.alignment = TextAnchor.MiddleCenter;
				emptyText.SetFontSize(22);
				emptyText.rectTransform.sizeDelta = _scrollArea.GetSize();
			}
			emptyText.text = text;
			emptyText.gameObject.SetActive(_dataList.Count == 0);
		}

		//! 表示部品の中身を入れる(リスナーとして).
		public virtual void UpdateItem(int showIndex, int allIndex)
		{
			// The base version only passes the call on, and does nothing when no callback is set.
			if (updateItemCallBack != null) {
				updateItemCallBack(showIndex, allIndex);
			}
		}

		public virtual void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}

		public virtual void OnPointerUp(PointerEventData e, int viewIndex)
		{
		}

		//! 毎フレーム. スクロールに合わせて棒と矢印を動かす.
		public virtual void Update()
		{
			_scrollArea.Update();
			// The bar is fed the vertical area and content sizes and the content's y position.
			_scrollbar.SetScrollAreaSize(_scrollArea.GetSize().y, _scrollArea.GetContentSize().y);
			_scrollbar.SetScrollPosition(_scrollArea.GetContentRectTransform().anchoredPosition.y);
			updateArrows();
		}

		private void updateArrows()
		{
			// Arrows show only when the content is taller than the area and this object is active.
			// Arrow 0 shows while the y scroll position is below 1 and arrow 1 while it is above
			// 0, so at 0.5 both show.
			bool scrollable = _scrollArea.GetContentSize().y > _scrollArea.GetSize().y;
			bool active = IsActive() && visibleArrow && scrollable;
			_scrollArrow[0].SetActive(active && _scrollArea.GetScrollPosition().y < 1f);
			_scrollArrow[1].SetActive(active && _scrollArea.GetScrollPosition().y > 0f);
		}

		//! 表示中ずっと動くもの(ループアニメーション)を表示部品に伝える.
		public void UpdateLoopAnimation(float t)
		{
			for (int i = 0; i < _itemList.Count; i++) {
				IUIAnimationLoop loop = _itemList[i] as IUIAnimationLoop;
				// Items that do not implement IUIAnimationLoop, or are inactive, are skipped.
				if (loop != null && _itemList[i].gameObject.activeSelf) {
					loop.UpdateLoopAnimation(t);
				}
			}
		}

		public override void SetActive(bool active)
		{
			base.SetActive(active);
			// _scrollArrow stays null until CreateScrollAreaObject runs, so the loop checks it
			// before use.
			for (int i = 0; _scrollArrow != null && i < _scrollArrow.Length; i++) {
				_scrollArrow[i].SetActive(active && visibleArrow);
			}
		}

		public override void SetEnableControl(bool enable)
		{
			enableControl = enable;
			SetEnableControlTableView(enable);
		}

		public void SetEnableControlTableView(bool enable)
		{
			_scrollArea.SetEnableControl(enable);
		}

		public void SetScrollAreaEnabled(bool enable)
		{
			_scrollArea.SetScrollAreaEnabled(enable);
		}

		public void SetPrevScrollPosition()
		{
			_scrollArea.SetPrevScrollPosition();
		}

		public void SetScrollPosition(float x, float y)
		{
			_scrollArea.SetScrollPosition(x, y);
		}

		public Vector2 GetContentSize()
		{
			return _scrollArea.GetContentSize();
		}

		public void SetContentSize(float width, float height)
		{
			_scrollArea.SetContentSize(width, height);
		}

		public RectTransform GetContentRectTransform()
		{
			return _scrollArea.GetContentRectTransform();
		}

		public Vector2 GetScrollAreaSize()
		{
			return _scrollArea.GetSize();
		}

		public void SetScrollAreaSize(float width, float height)
		{
			_scrollArea.SetSize(width, height);
			locateParts();
		}

		public void SetScrollbarSize(float length)
		{
			Vector2 size = _scrollbar.GetSize();
			if (scrollbarDirection == LegacyUIScrollbar.ScrollDirection.Vertical) {
				// The bar keeps its current thickness; if that is zero, it falls back to 8.
				_scrollbar.SetSize(size.x > 0f ? size.x : 8f, length);
			} else {
				_scrollbar.SetSize(length, size.y > 0f ? size.y : 8f);
			}
		}

		public void SetScrollAreaAndScrollbarSize(float width, float height)
		{
			SetScrollAreaSize(width, height);
			// The bar's length is set to the area's height for a vertical list, or its width
			// otherwise.
			SetScrollbarSize(scrollbarDirection == LegacyUIScrollbar.ScrollDirection.Vertical ? height : width);
		}

		public void InitScrollBar()
		{
			_scrollbar.SetScrollAreaSize(_scrollArea.GetSize().y, _scrollArea.GetContentSize().y);
			_scrollbar.SetScrollPosition(_scrollArea.GetContentRectTransform().anchoredPosition.y);
			// The bar stays hidden while this object is inactive, even when visibleScrollbar is
			// on.
			_scrollbar.SetActive(visibleScrollbar && IsActive());
		}

		public void SetScrollBarImproveImage()
		{
			_scrollbar.SetImproveImage();
		}

		//! 棒をスクロール領域の右端から離す量.
		public void SetScrollBarOffset(float offset)
		{
			scrollbarOffset = offset;
			locateParts();
		}

		//! 矢印をスクロール領域の上下から離す量.
		public void SetArrowOffset(float offset)
		{
			arrowOffset = offset;
			locateParts();
		}

		public void SetVisibleArrow(bool visible)
		{
			visibleArrow = visible;
			updateArrows();
		}

		public void SetVisibleScrollbar(bool visible)
		{
			visibleScrollbar = visible;
			// Unlike InitScrollBar, this does not check IsActive.
			_scrollbar.SetActive(visible);
		}

		//! スクロール領域の内側の余白(横, 縦).
		public void SetPadding(float x, float y)
		{
			_scrollArea.SetPadding(x, y);
		}

		public override void SetPosition(float x, float y)
		{
			base.SetPosition(x, y);
		}

		public override void SetSize(float width, float height)
		{
			base.SetSize(width, height);
			locateParts();
		}

		public override void Destroy()
		{
			if (_scrollArea != null) {
				// The table view's items are removed before the arrows and the base object are
				// destroyed.
				_scrollArea.ClearItems();
			}
			for (int i = 0; _scrollArrow != null && i < _scrollArrow.Length; i++) {
				_scrollArrow[i].Destroy();
			}
			base.Destroy();
		}

		private void locateParts()
		{
			// locateParts can be reached through SetSize before the scroll area exists, and
			// returns early in that case.
			if (_scrollArea == null) {
				return;
			}
			Vector2 area = _scrollArea.GetSize();
			// The bar sits 8 past the area's right edge and the arrows 12 past its top and bottom,
			// each plus its offset. For a 512x512 area with zero offsets, the bar is at x = 264
			// and the arrows at y = ±268.
			_scrollbar.SetPosition(area.x * 0.5f + 8f + scrollbarOffset, 0f);
			_scrollArrow[0].SetPosition(0f, area.y * 0.5f + 12f + arrowOffset);
			_scrollArrow[1].SetPosition(0f, -(area.y * 0.5f + 12f + arrowOffset));
		}

		/// <summary>
		/// スクロール領域の知らせを, 中身はこの一覧(UpdateItem, 派生クラスかupdateItemCallBack)へ, 押した・離したは呼び出し側のリスナーへ渡す.
		/// </summary>
		private class Forwarder : LegacyUITableViewListener
		{
			private LegacyUIListBase<TData, TItem> list;
			private LegacyUITableViewListener listener;

			public Forwarder(LegacyUIListBase<TData, TItem> _list, LegacyUITableViewListener _listener)
			{
				list = _list;
				listener = _listener;
			}

			public void UpdateItem(int viewIndex, int allIndex)
			{
				list.UpdateItem(viewIndex, allIndex);
			}

			public void OnPointerDown(PointerEventData e, int viewIndex)
			{
				if (listener != null) {
					listener.OnPointerDown(e, viewIndex);
				}
			}

			public void OnPointerUp(PointerEventData e, int viewIndex)
			{
				if (listener != null) {
					listener.OnPointerUp(e, viewIndex);
				}
			}
		}

		//! perLine 列 rows 行の格子の一覧として作り直す (count はデータ数).
		public void InitList(int perLine, int rows, int count)
		{
			// Init receives perLine and rows; fillItems still pairs items with data entries one to
			// one.
			_scrollArea.Init(perLine, rows);
			fillItems();
			InitScrollBar();
		}

		//! 表示部品(スクロール領域の棒と矢印)を今の大きさに合わせて配置し直す.
		public void LocateObjects()
		{
			locateParts();
		}
	}
}
