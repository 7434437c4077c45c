/*
 * Provides a vertical scrolling list menu inside a window that slides in from the left, drawing
 * any number of data entries with a fixed pool of ten reusable row objects. Data is added with
 * AddData and rows are built with CreateList. As the list scrolls, the list base calls UpdateItem
 * to bind a data entry to a pooled row. It also calls OnPointerUp on a release, which this class
 * turns into pointerUpCallBack carrying the pressed row's data. Enable flags can be set for the
 * whole list or for one item type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;




namespace Briletro
{
	public class UISimpleButtonListMenu : IUIAnimationLoop, LegacyUITableViewListener
	{

		/// <summary>
		/// ボタンが押下された際に呼ばれるコールバック
		/// </summary>
		public delegate void OnPointerUpCallBack(UISystemMenuItemData data);

		/// <summary>
		/// Window size; the scroll area inside it is 512x512.
		/// </summary>
		public const int Width = 552;

		public const int Height = 636;

		public const int ScrollAreaWidth = 512;

		public const int ScrollAreaHeight = 512;

		/// <summary>
		/// Pool size: with 68-high rows in a 512-high view, about 7.5 rows are visible, so ten rows
		/// cover the partial rows at both edges while scrolling.
		/// </summary>
		private const int ScrollItemNum = 10;

		private LegacyUIMenuWindow _window;

		private LegacyUIListBase<UISystemMenuItemData, UISystemMenuItem> _scrollArea;

		private LegacyUIAnimationObjectNew _animObject;

		/// <summary>
		/// When true, OnPointerUp uses the ignore-enable press check, so disabled rows still raise
		/// the callback.
		/// </summary>
		private bool _ignoreItemEnable = false;

		/// <summary>
		/// May be left null; OnPointerUp checks for null before invoking it.
		/// </summary>
		public OnPointerUpCallBack pointerUpCallBack;

		public UISimpleButtonListMenu(RectTransform parent, LegacyUICreator uiCreator)
		{
			_animObject = new LegacyUIAnimationObjectNew(parent, "ListMenu");
			_animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromLeft);
			_animObject.SetAnchor(RectTransformAnchor.CenterLeft);
			_animObject.SetActive(false);
			_animObject.SetLoopObject(this);

			RectTransform transform = _animObject.GetTransform();

			_window = new LegacyUIMenuWindow(transform, uiCreator);

			_scrollArea = new LegacyUIListBase<UISystemMenuItemData, UISystemMenuItem>(transform, "ScrollArea");
			// Rows are as wide as the scroll area and 68 high.
			_scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, ScrollAreaWidth, 68, ScrollAreaWidth, ScrollAreaHeight, this, uiCreator);
			_scrollArea.updateItemCallBack = new LegacyUIListBase<UISystemMenuItemData, UISystemMenuItem>.UpdateItemCallback(UpdateItem);
			// Reuse lets the ten pooled rows be rebound through UpdateItem instead of one row per
			// data entry.
			_scrollArea.SetReuse(true);

			// Needs the scroll area object from above, because rows are parented to its content
			// transform.
			CreateMenuItems(ScrollItemNum, uiCreator);

			SetSize(Width, Height);
			LocateObjects();
		}

		public void Destroy()
		{
			if(_scrollArea != null)
			{
				_scrollArea.Destroy();
				_scrollArea = null;
			}

			if(_animObject != null)
			{
				_animObject.Destroy();
				_animObject = null;
			}
		}

		public void Update()
		{
			_scrollArea.Update();
		}

		public void SetSize(float width, float height)
		{
			_animObject.SetSize(width, height);
			_window.SetSize(width, height);
		}

		public Vector2 GetSize()
		{
			return _animObject.GetSize();
		}

		public void SetPosition(float x, float y)
		{
			_animObject.SetPosition(x, y);
			LocateObjects();
		}

		public void SetWindowName(string text)
		{
			_window.SetTitle(text);
		}

		private void LocateObjects()
		{
		}

		public void SetActive(bool b)
		{
			_animObject.SetActive(b);
		}

		public bool IsActive()
		{
			return _animObject.IsActive();
		}

		public bool IsAnimation()
		{
			return _animObject.IsAnimation();
		}

		/// <summary>
		/// アイテム全体の使用可否を設定する
		/// </summary>
		/// <param name="b"></param>
		public void TotalizedEnableStatedChanged(bool b)
		{
			_scrollArea.SetScrollAreaEnabled(b);
			_scrollArea.SetEnableControl(b);
		}

		public void SetEnableControl(bool b)
		{
			_scrollArea.SetScrollAreaEnabled(b);
			_scrollArea.SetEnableControl(b);
		}

		/// <summary>
		/// 指定した種類のアイテムの使用可否を設定する
		/// </summary>
		/// <param name="type"></param>
		/// <param name="b"></param>
		public void SetEnableControlByType(int type, bool b)
		{
			// Only active pooled rows are searched, and the search stops at the first one of the
			// type; SetData is called only on a change, so an unchanged row is not redrawn.
			bool isFound = false;
			for (int i = 0; i < _scrollArea.GetItemCount(); i++)
			{
				UISystemMenuItem item = _scrollArea.GetItem(i);
				if(item.IsActive() == false)
				{
					continue;
				}
				UISystemMenuItemData itemData = item.itemData;
				if (itemData.itemType == type)
				{
					isFound = true;
					//変更があった場合のみ反映させる
					if(itemData.enable != b)
					{
						itemData.enable = b;
						item.SetData(itemData);
					}
					break;
				}
			}

			//データから検索
			//有効なアイテムが検索できなかった場合はデータから直接検索
			if (isFound == false)
			{
				int max = _scrollArea.GetDataCount();
				for (int i = 0; i < max; i++)
				{
					UISystemMenuItemData item = _scrollArea.GetData(i);
					//変更があった場合のみ反映させる
					if (item.itemType == type && item.enable != b)
					{
						item.enable = b;
						break;
					}
				}

			}
		}

		public void SetIgnoreItemEnable(bool b)
		{
			_ignoreItemEnable = b;
		}

		public RectTransform GetButtonTransform(int type)
		{
			// Stays null when no active row shows the type, for example when that row is scrolled
			// out of view.
			RectTransform targetTransform = null;
			for (int i = 0; i < _scrollArea.GetItemCount(); i++)
			{
				UISystemMenuItem item = _scrollArea.GetItem(i);
				if (item.IsActive() == false)
				{
					continue;
				}
				if (item.itemData.itemType == type)
				{
					targetTransform = item.GetTransform();
					break;
				}
			}
			return targetTransform;
		}

		/// <summary>
		/// 表示するデータをクリアする
		/// </summary>
		public void ClearData()
		{
			_scrollArea.ClearData();
		}

		/// <summary>
		/// 表示するデータを追加する
		/// </summary>
		/// <param name="type"></param>
		/// <param name="title"></param>
		public void AddData(int type, string title)
		{
			UISystemMenuItemData data = new UISystemMenuItemData();
			// The count before adding becomes the index, so entries are numbered 0, 1, 2 in the
			// order they are added.
			data.allIndex = _scrollArea.GetDataCount();
			data.itemType = type;
			data.title = title;
			_scrollArea.AddData(data);
		}

		/// <summary>
		/// 表示する項目をまとめて作る
		/// </summary>
		public void CreateList()
		{
			_scrollArea.InitList();
		}

		/// <summary>
		/// 表示する項目を前回の位置に定義します。
		/// </summary>
		public void SetPrevScrollPosition()
		{
			_scrollArea.SetPrevScrollPosition();
		}

		#region delegate

		/// <summary>
		/// Itemが表示するデータの切り替わりの通知を受け、中身を作る
		/// LegacyUIListBase内で通知が発生する
		/// </summary>
		public void UpdateItem(int startIndex, int allIndex)
		{
			// startIndex picks the pooled row and allIndex picks the data entry, e.g. after
			// scrolling, pool row 3 may show data entry 12.
			UISystemMenuItem item = _scrollArea.GetItem(startIndex);
			UISystemMenuItemData data = _scrollArea.GetData(allIndex);
			item.SetData(data);
		}

		/// <summary>
		/// ポインターが押下されたことを通知
		///LegacyUIListBase内で通知が発生する
		/// </summary>
		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}

		/// <summary>
		/// ポインターが押下が解除されたことを通知
		/// LegacyUIListBase内で通知が発生する
		/// </summary>
		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
			// Active rows are scanned and the first pressed one wins; viewIndex is not used, and
			// the callback gets that row's bound data.
			if (_ignoreItemEnable == false)
			{
                for (int i = 0; i < _scrollArea.GetItemCount(); i++)
				{
					UISystemMenuItem item = _scrollArea.GetItem(i);
					if (item.IsActive() == false)
					{
						continue;
					}
					if (item.GetPushedFlag(e))
					{
						if (pointerUpCallBack != null)
						{
							pointerUpCallBack.Invoke(item.itemData);
						}
						break;
					}
				}
			}
			else
			{
				for (int i = 0; i < _scrollArea.GetItemCount(); i++)
				{
					UISystemMenuItem item = _scrollArea.GetItem(i);
					if (item.IsActive() == false)
					{
						continue;
					}
					if (item.GetPushedFlagIgnoreEnable(e))
					{
						if (pointerUpCallBack != null)
						{
							pointerUpCallBack.Invoke(item.itemData);
						}
						break;
					}
				}
			}
		}
		#endregion

		#region implement
		public void StartOpenAnimation()
		{
			_animObject.StartOpenAnimation();
			// Opening enables list input and closing disables it, so rows do not react while the
			// window slides.
			SetEnableControl(true);
		}

		public void StartCloseAnimation()
		{
			_animObject.StartCloseAnimation();
			SetEnableControl(false);
		}

		public void UpdateLoopAnimation(float t)
		{
			_scrollArea.UpdateLoopAnimation(t);
		}
		#endregion

		#region private

		/// <summary>
		///		リストに表示するオブジェクトを作る
		/// </summary>
		private void CreateMenuItems(int num, LegacyUICreator uiCreator)
		{
			// Prepares the pool for num rows before they are filled below.
			_scrollArea.CreateMenuItems(num);
			//アイテム数だけcontentの子供として作る
			var contentRectTransform = _scrollArea.GetContentRectTransform();
			for (int i = 0; i < num; i++)
			{
				UISystemMenuItem item;

				//0番目だけ自身で作って管理する。2個目以降は0番目を複製する
				if (i < 1)
				{
					item = new UISystemMenuItem(contentRectTransform);
					item.CreateObjects(uiCreator);
				}
				else
				{
					GameObject go = GameObject.Instantiate(_scrollArea.GetItem(0).gameObject);
					item = new UISystemMenuItem();
					item.Duplicate(contentRectTransform, go);
				}
				_scrollArea.AddScrollItem(item);
			}
		}

		#endregion
	}

}
