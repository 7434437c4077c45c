/*
 * Scrolls a long grid of data through a small set of reused display parts. Init sets the grid from
 * column and row counts and the item size. Drags, the SetScroll calls and Update all end in
 * layoutItems, which moves the content by scrollOffset, finds the first visible line and places
 * each part at its data's cell. In notifying passes, parts whose data changed are reported to the
 * listener through UpdateItem. Taps come back from each part's LegacyUITableViewCell through
 * OnItemPointerDown and OnItemPointerUp. itemDataIndex remembers each part's data, so unchanged
 * parts are not reported again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// 表示部品を使い回して長いリストを見せるスクロール領域. Init(横の数, 縦の数)で並べるデータの数を決め,
	/// 見えている行(横スクロールなら列)のデータだけをリスナーのUpdateItem(表示部品の番号, データの番号)で表示させる.
	/// 使い回しでは, データkは表示部品 k % 部品数 に出る.
	/// </summary>
	public class LegacyUITableView : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public enum ScrollDirection
		{
			Vertical,
			Horizontal,
		}

		private RectTransform rectTransform;
		private RectTransform content;
		private RectMask2D mask;
		private BoxCollider2D boxCollider;
		private LegacyUITableViewListener listener;
		private UITableViewScrollChangedListener scrollChangedListener;
		private List<LegacyUITableViewItemBase> items = new List<LegacyUITableViewItemBase>();
		//! 表示部品ごとに今出しているデータの番号(-1は無し).
		private List<int> itemDataIndex = new List<int>();

		private ScrollDirection direction = ScrollDirection.Vertical;
		private ScrollRect.MovementType movementType = ScrollRect.MovementType.Elastic;
		private Vector2 itemSize = new Vector2(100f, 100f);
		//! 中身の左上からの余白.
		private Vector2 padding;
		private int xNum;
		private int yNum;
		//! スクロールした量(ピクセル. 縦は下へ, 横は右へ進むと増える).
		private float scrollOffset;
		private float prevScrollOffset;
		private int firstLine = -1;
		private bool reuse = true;
		private bool enableControl = true;
		private bool scrollAreaEnabled = true;
		private bool inertiaEnabled = true;
		private bool dragEndSendPointerUp;
		/// <summary>
		/// True only from OnBeginDrag, with control and the scroll area enabled, until the drag
		/// ends or control is turned off. While true it blocks OnItemPointerUp, so a drag is not
		/// taken as a tap.
		/// </summary>
		private bool dragging;

		//! GameObjectを作る(LegacyUICreator.CreateTableViewから).
		public static LegacyUITableView Create()
		{
			GameObject obj = new GameObject("TableView");
			RectTransform rect = obj.AddComponent<RectTransform>();
			obj.AddComponent<RectMask2D>();
			obj.AddComponent<BoxCollider2D>();
			// ドラッグを受けるための透明な当たり
			RawImage hit = obj.AddComponent<RawImage>();
			hit.color = new Color(1f, 1f, 1f, 0f);
			GameObject contentObj = new GameObject("Content");
			RectTransform contentRect = contentObj.AddComponent<RectTransform>();
			contentRect.SetParent(rect, false);
			// The content is anchored and pivoted at the top left, so layoutItems can move it up
			// by scrollOffset and place parts at negative y from its corner.
			contentRect.anchorMin = new Vector2(0f, 1f);
			contentRect.anchorMax = new Vector2(0f, 1f);
			contentRect.pivot = new Vector2(0f, 1f);
			LegacyUITableView tableView = obj.AddComponent<LegacyUITableView>();
			// setup finds the content as child 0, so the content must stay the first child.
			tableView.setup();
			return tableView;
		}

		private void setup()
		{
			rectTransform = (RectTransform)transform;
			content = (RectTransform)transform.GetChild(0);
			mask = GetComponent<RectMask2D>();
			boxCollider = GetComponent<BoxCollider2D>();
		}

		//! 表示部品の上下左右の矢印(0:上か左 1:下か右).
		public static LegacyUIRawImage[] CreateScrollArrows(Transform parent, bool vertical)
		{
			Object resource = UIResource.getResource(UIPreset.GetCommonTexture());
			LegacyUIRawImage[] arrows = new LegacyUIRawImage[2];
			for (int i = 0; i < arrows.Length; i++) {
				LegacyUIRawImage arrow = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal);
				arrow.SetParent(parent);
				arrow.SetImage(resource);
				arrow.SetUVPixel(584, 904, 40, 24);
				arrow.SetSize(40f, 24f);
				// Vertical arrows are turned 0 and 180 degrees, horizontal ones 90 and 270, with
				// index 0 taking the smaller angle.
				arrow.SetRotation((vertical ? 0f : 90f) + (i == 0 ? 0f : 180f));
				arrow.SetActive(false);
				arrows[i] = arrow;
			}
			return arrows;
		}

		public void SetTableViewListener(LegacyUITableViewListener _listener)
		{
			listener = _listener;
		}

		public void SetScrollChangedListener(UITableViewScrollChangedListener _listener)
		{
			scrollChangedListener = _listener;
		}

		public RectTransform GetContentRectTransform()
		{
			return content;
		}

		public void SetScrollDirection(ScrollDirection _direction)
		{
			direction = _direction;
		}

		public void SetMovementType(ScrollRect.MovementType type)
		{
			movementType = type;
		}

		public void SetInertiaEnabled(bool enable)
		{
			inertiaEnabled = enable;
		}

		//! 表示部品を使い回すか. 使い回さない時は呼び出し側が置いた部品をそのまま見せ, 中身だけが動く.
		public void SetReuse(bool _reuse)
		{
			reuse = _reuse;
		}

		public void SetDragEndSendPointerUpCallback(bool send)
		{
			dragEndSendPointerUp = send;
		}

		public void SetPadding(float x, float y)
		{
			padding = new Vector2(x, y);
			layoutItems(false);
		}

		public void SetItemSize(float width, float height)
		{
			// The item size feeds the content size in Init and the line size in layoutItems, so
			// set it before Init.
			itemSize = new Vector2(width, height);
		}

		public void SetSize(float width, float height)
		{
			rectTransform.sizeDelta = new Vector2(width, height);
			if (boxCollider != null) {
				boxCollider.size = new Vector2(width, height);
			}
			// Shrinking the content or growing the view shrinks the scroll range, so the offset is
			// clamped again. The content moves to the new offset on the next layoutItems call,
			// such as Update.
			clampScroll();
		}

		public Vector2 GetSize()
		{
			return rectTransform.sizeDelta;
		}

		public void SetContentSize(float width, float height)
		{
			content.sizeDelta = new Vector2(width, height);
			clampScroll();
		}

		public Vector2 GetContentSize()
		{
			return content.sizeDelta;
		}

		public void SetRectMask2DSize(float width, float height)
		{
			mask.rectTransform.sizeDelta = new Vector2(width, height);
		}

		public void SetBoxCollider2DOffset(float x, float y)
		{
			boxCollider.offset = new Vector2(x, y);
		}

		public void SetPosition(float x, float y)
		{
			rectTransform.anchoredPosition = new Vector2(x, y);
		}

		public Vector2 GetPosition()
		{
			return rectTransform.anchoredPosition;
		}

		public void SetAnchor(RectTransformAnchor anchor)
		{
			rectTransform.SetAnchor(anchor);
		}

		public void SetEnableControl(bool enable)
		{
			enableControl = enable;
			if (enable == false) {
				// Turning control off ends any drag in progress, so OnDrag stops scrolling.
				dragging = false;
			}
		}

		public bool GetEnableControl()
		{
			return enableControl;
		}

		//! スクロールできるか.
		public void SetScrollAreaEnabled(bool enable)
		{
			scrollAreaEnabled = enable;
		}

		//! 表示部品を加える. 表示部品は中身(Content)の左上を基準に並ぶ.
		public void AddItem(LegacyUITableViewItemBase item)
		{
			int viewIndex = items.Count;
			items.Add(item);
			// -1 marks no data yet, so the first notifying layout reports this part.
			itemDataIndex.Add(-1);
			item.rectTransform.SetParent(content, false);
			item.rectTransform.anchorMin = new Vector2(0f, 1f);
			item.rectTransform.anchorMax = new Vector2(0f, 1f);
			item.rectTransform.pivot = new Vector2(0f, 1f);
			LegacyUITableViewCell cell = item.gameObject.GetComponent<LegacyUITableViewCell>();
			if (cell == null) {
				cell = item.gameObject.AddComponent<LegacyUITableViewCell>();
			}
			cell.tableView = this;
			cell.viewIndex = viewIndex;
			// A list that does not reuse its parts shows each part as its caller placed it.
			item.gameObject.SetActive(!reuse);
		}

		//! 表示部品を全て外して消す.
		public void ClearItems()
		{
			for (int i = 0; i < items.Count; i++) {
				if (items[i].gameObject != null) {
					// Object.Destroy removes the objects at the end of the frame, but the lists
					// are emptied now.
					Object.Destroy(items[i].gameObject);
				}
			}
			items.Clear();
			itemDataIndex.Clear();
			firstLine = -1;
		}

		//! 並べるデータの数を決めて先頭に戻す. 表示部品の中身はリスナーが入れる(GetStartIndexから順に).
		public void Init(int _xNum, int _yNum)
		{
			xNum = Mathf.Max(_xNum, 0);
			yNum = Mathf.Max(_yNum, 0);
			// For example, xNum 3, yNum 20 and 100 by 100 items give a content of 300 by 2000.
			content.sizeDelta = new Vector2(xNum * itemSize.x, yNum * itemSize.y);
			content.anchoredPosition = Vector2.zero;
			scrollOffset = 0f;
			dragging = false;
			// This layout does not notify, but it still records each part's data index. A later
			// Update therefore reports nothing for these parts, and the caller must fill them
			// itself.
			layoutItems(false);
		}

		//! 見えている先頭のデータを表示している部品の番号.
		public int GetStartIndex()
		{
			if (items.Count == 0) {
				return 0;
			}
			int first = Mathf.Max(firstLine, 0) * getItemsPerLine();
			return reuse ? first % items.Count : first;
		}

		//! 正規化したスクロール位置(縦は1が上端, 横は0が左端).
		public Vector2 GetScrollPosition()
		{
			float range = getScrollRange();
			// Example: a content 2000 tall in a 500 view gives range 1500, and offset 750 gives
			// rate 0.5. With no range, vertical reports 1, the top.
			float rate = range <= 0f ? 0f : Mathf.Clamp01(scrollOffset / range);
			if (direction == ScrollDirection.Vertical) {
				return new Vector2(0f, range <= 0f ? 1f : 1f - rate);
			}
			return new Vector2(rate, 0f);
		}

		public void SetScrollNormalizedPosition(Vector2 position)
		{
			float range = getScrollRange();
			// Vertical 1 is the top, so y is turned into 1 - y before it is scaled by the range.
			float rate = direction == ScrollDirection.Vertical ? 1f - position.y : position.x;
			setScrollOffset(range * rate);
		}

		//! 中身の位置(anchoredPosition)でスクロール位置を決める.
		public void SetScrollPosition(float x, float y)
		{
			setScrollOffset(direction == ScrollDirection.Vertical ? y : -x);
		}

		//! 今のスクロール位置を覚える.
		public void UpdatePrevPosition()
		{
			prevScrollOffset = scrollOffset;
		}

		//! 覚えていたスクロール位置に戻す(データを入れ直した後に).
		public void SetPrevScrollPosition()
		{
			setScrollOffset(prevScrollOffset);
		}

		//! 毎フレーム. 見えている行が変わった部品を入れ替える.
		public void Update()
		{
			if (content == null) {
				return;
			}
			layoutItems(true);
		}

		//! 表示部品から(LegacyUITableViewCell).
		public void OnItemPointerDown(PointerEventData e, int viewIndex)
		{
			if (enableControl && listener != null) {
				listener.OnPointerDown(e, viewIndex);
			}
		}

		public void OnItemPointerUp(PointerEventData e, int viewIndex)
		{
			// A release that ends a drag is not passed on as a tap.
			if (enableControl && listener != null && dragging == false) {
				listener.OnPointerUp(e, viewIndex);
			}
		}

		public void OnBeginDrag(PointerEventData e)
		{
			if (enableControl && scrollAreaEnabled) {
				dragging = true;
			}
		}

		public void OnDrag(PointerEventData e)
		{
			if (dragging == false) {
				return;
			}
			// Dragging up or left raises the offset, and the content, placed at y = offset or x =
			// -offset, follows the finger.
			float delta = direction == ScrollDirection.Vertical ? e.delta.y : -e.delta.x;
			// 実画面のピクセルをキャンバスの単位にする
			float scale = (float)UIGlobal.uiScreen.getHeight() / Mathf.Max(Screen.height, 1);
			setScrollOffset(scrollOffset + delta * scale);
		}

		public void OnEndDrag(PointerEventData e)
		{
			if (dragging && dragEndSendPointerUp && listener != null) {
				dragging = false;
				// dragging is cleared before the call, so the listener already sees the drag as
				// over; the -1 view index points at no part.
				listener.OnPointerUp(e, -1);
			}
			dragging = false;
		}

		private int getItemsPerLine()
		{
			int perLine = direction == ScrollDirection.Vertical ? xNum : yNum;
			// Kept at least 1, so layoutItems can divide by it even when the counts are 0.
			return Mathf.Max(perLine, 1);
		}

		private float getScrollRange()
		{
			if (direction == ScrollDirection.Vertical) {
				// A negative range, from a content smaller than the view, becomes 0, so such a
				// list cannot scroll.
				return Mathf.Max(content.sizeDelta.y - rectTransform.sizeDelta.y, 0f);
			}
			return Mathf.Max(content.sizeDelta.x - rectTransform.sizeDelta.x, 0f);
		}

		private void setScrollOffset(float offset)
		{
			float old = scrollOffset;
			scrollOffset = offset;
			clampScroll();
			// Only a real change, after clamping, re-lays the parts and tells the scroll listener.
			if (old != scrollOffset) {
				layoutItems(true);
				if (scrollChangedListener != null) {
					scrollChangedListener.OnScrollChanged(GetScrollPosition());
				}
			}
		}

		private void clampScroll()
		{
			if (content == null || movementType == ScrollRect.MovementType.Unrestricted) {
				return;
			}
			scrollOffset = Mathf.Clamp(scrollOffset, 0f, getScrollRange());
		}

		//! 見えている行から部品の位置とデータを決める. notifyなら中身の変わった部品をリスナーに知らせる.
		private void layoutItems(bool notify)
		{
			if (direction == ScrollDirection.Vertical) {
				content.anchoredPosition = new Vector2(0f, scrollOffset);
			} else {
				content.anchoredPosition = new Vector2(-scrollOffset, 0f);
			}
			if (items.Count == 0 || !reuse) {
				// A list that does not reuse its parts keeps them where its caller placed them.
				firstLine = 0;
				return;
			}
			float lineSize = direction == ScrollDirection.Vertical ? itemSize.y : itemSize.x;
			int perLine = getItemsPerLine();
			int count = xNum * yNum;
			int line = lineSize > 0f ? Mathf.Max((int)(scrollOffset / lineSize), 0) : 0;
			firstLine = line;
			int first = reuse ? line * perLine : 0;
			for (int n = 0; n < items.Count; n++) {
				int dataIndex = first + n;
				int viewIndex = reuse ? dataIndex % items.Count : dataIndex;
				LegacyUITableViewItemBase item = items[viewIndex];
				// Parts past the last data are hidden and marked empty, so they are reported again
				// when data returns to them.
				if (dataIndex >= count) {
					itemDataIndex[viewIndex] = -1;
					item.gameObject.SetActive(false);
					continue;
				}
				int lineIndex = dataIndex / perLine;
				int inLine = dataIndex % perLine;
				if (direction == ScrollDirection.Vertical) {
					item.SetPosition(padding.x + inLine * itemSize.x, -padding.y - lineIndex * itemSize.y);
				} else {
					item.SetPosition(padding.x + lineIndex * itemSize.x, -padding.y - inLine * itemSize.y);
				}
				item.gameObject.SetActive(true);
				bool changed = itemDataIndex[viewIndex] != dataIndex;
				itemDataIndex[viewIndex] = dataIndex;
				if (notify && changed && listener != null) {
					listener.UpdateItem(viewIndex, dataIndex);
				}
			}
		}
	}
}
