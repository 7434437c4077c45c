/*
 * Shows a scrolling window of reward entries built from login-bonus catalogs, with a take-all
 * button and a sort button. UpdateList turns each catalog entry into row data, sorts it by the
 * stored sort type and rebuilds the view. UpdateItem binds the entry at a data index to one of a
 * small pool of reused row objects. Presses are reported outward through the three delegates:
 * take-all and sort from Update, and a single row's use button from OnPointerUp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro
{
	public class LegacyUIPresentBoxList : LegacyUIListBase<UIPresentBoxListData, LegacyUIPresentBoxButton>, LegacyUITableViewListener
	{
    public enum ListType
		{
			All = 0,
			Max
		}
		public const int Width = 488;
		public const int Height = 636;
		public const int ScrollAreaWidth = 448;
		public const int ScrollAreaHeight = 512;
		private const int ButtonIndexReceiveAll = 0;
		private const int ButtonIndexSort = 1;
		private const int ButtonIndexMax = 2;
		/// <summary>
		/// Negative ids are given to gem, gold and kariGold rows in UpdateList, so those rows share
		/// the itemId field with real items and sort by it.
		/// </summary>
		private const int GemItemId = -3;
		private const int GoldItemId = -2;
		private const int KariGoldItemId = -1;

		private LegacyUIMenuWindow _window;
		public delegate void OnPointerUpCallBack (UIPresentBoxListData itemData); 
		public LegacyUIPresentBoxList.OnPointerUpCallBack pointerUpCallBack;
		public delegate void OnPointerUpTakeAllCallBack ();
		public OnPointerUpTakeAllCallBack pointerUpTakeAllCallBack;
		public delegate void OnPointerUpSortButtonCallBack ();
		public OnPointerUpSortButtonCallBack pointerUpSortButtonCallBack;
		
		private FieldMessageResource _message;
		
		private CustomText _notPresentBoxListText;
		private PresentBoxSortType _sortType;
		
		/// <summary>
		/// The steps must run in this order. The scroll area has to exist before CreateMenuItems
		/// adds rows to its content, and the window has to exist before CreateButtons.
		/// </summary>
		public LegacyUIPresentBoxList (UICanvas uiCanvas, FieldMessageResource message) : base (uiCanvas.canvasTransform, "PresentBoxList")
		{
			// とりあえず縦幕サイズに合わせる
			_message = message;
			SetAnchor (RectTransformAnchor.Center);
			
			_window = new LegacyUIMenuWindow (_rectTransform);
			
			CreateScrollAreaObject (ScrollAreaWidth, LegacyUIPresentBoxButton.Height, ScrollAreaWidth, ScrollAreaHeight, this);
			CreateMenuItems (5);
			CreateButtons ();
			
			_scrollbar.SetSize (8, ScrollAreaHeight);
			SetSize (Width, Height);
			LocateObjects ();
		}
		/// <summary>
		/// Builds showMenuNum pooled rows. Only the first (ListType.Max is 1) is made with
		/// CreateObjects; the rest are Instantiate copies of _itemList[0] bound by Duplicate, so
		/// that row must already be in the list when i reaches 1.
		/// </summary>
		public override void CreateMenuItems (int num)
		{
			base.CreateMenuItems (num);
			RectTransform contentTransform = _scrollArea.GetContentRectTransform ();
			
			for (int i = 0; i < showMenuNum; ++i) {
				LegacyUIPresentBoxButton listItem;
				
				if (i < (int)ListType.Max) {
					listItem = new LegacyUIPresentBoxButton (contentTransform, _message);
					listItem.CreateObjects ();
				} else {
					GameObject res = _itemList[0].gameObject;
					GameObject obj = (GameObject)UnityEngine.Object.Instantiate (res);
					listItem = new LegacyUIPresentBoxButton (_message);
					listItem.Duplicate (contentTransform, obj);
				}
				
				_scrollArea.AddItem (listItem);
				
				_itemList.Add (listItem);
			}
		}
		
		private void CreateButtons ()
		{
			_window.CreateButtons (ButtonIndexMax);
			_window.SetButton (ButtonIndexReceiveAll, LegacyUIMenuWindow.ButtonType.Normal, _message.presentBoxMenuMessage.GetMessage(1201));
			_window.SetButtonSize (ButtonIndexReceiveAll, 152f);
			_window.SetButtonPosition (ButtonIndexReceiveAll, -136f);

			_window.SetButton (ButtonIndexSort, LegacyUIMenuWindow.ButtonType.Normal, _message.fieldMessage.GetMessage(602));
			_window.SetButtonSize (ButtonIndexSort, 152f);
			_window.SetButtonPosition (ButtonIndexSort, 136f);
		}

		/// <summary>
		/// The take-all check comes first, so if both buttons report a push in the same frame, only
		/// take-all fires. Only the sort press plays a sound here.
		/// </summary>
		public override void Update ()
		{
			base.Update ();
			
			if (_window.GetButton (ButtonIndexReceiveAll).GetPushedFlag ()) {
				if (pointerUpTakeAllCallBack != null) {
					pointerUpTakeAllCallBack ();
				}
			} else if (_window.GetButton (ButtonIndexSort).GetPushedFlag ()) {
				SoundManager.PlaySE (1004);
				if (pointerUpSortButtonCallBack != null) {
					pointerUpSortButtonCallBack ();
				}
			}
		}

		/// <summary>
		/// Rebuilds _dataList from scratch. A null list is treated as empty, which disables the
		/// take-all button and shows a count of 0.
		/// </summary>
		public void UpdateList (List<LoginBonusParameter> catalogs)
		{
			_dataList.Clear ();

			var catalogNum = 0;
			if (catalogs != null) {
				catalogNum = catalogs.Count;
			    // Walks backwards, so before sorting the last catalog entry comes first.
			    for (var i = catalogNum-1; i >= 0; i--) {
				    var parameter = catalogs [i];
				    var itemData = new UIPresentBoxListData(parameter.BoxId, parameter.BonusType, parameter.Contents);
				    // The first non-zero amount decides the kind: gem, then item, then kariGold,
				    // then gold. An entry with gem 50 and gold 100 becomes a gem row showing 50
				    // with itemId -3. A catalog title or message is kept, and only empty ones are
				    // filled in.
				    if (itemData.gem != 0) {
					    if (string.IsNullOrEmpty (itemData.title)) {
						    itemData.title = _message.fieldMessage.GetMessage (1128);
					    }
					    itemData.displayStack = itemData.gem;
					    itemData.itemId = GemItemId;
				    } else if (itemData.itemId != 0) {
					    // If no master record is found, the row keeps its catalog text and
					    // rareRank stays 0, so no rank images show.
					    var itemParameter = GlobalData.masterItemData.GetById (parameter.Contents.ItemMstId);
					    if (itemParameter != null) {
						    if (string.IsNullOrEmpty (itemData.title)) {
							    itemData.title = itemParameter.name;
						    }
						    if (string.IsNullOrEmpty (itemData.message)) {
							    itemData.message = itemParameter.explanation;
						    }
						    itemData.rareRank = itemParameter.rareRank;
					    }
					    itemData.displayStack = itemData.itemStack;
				    } else if (itemData.kariGold != 0) {
					    if (string.IsNullOrEmpty (itemData.title)) {
						    itemData.title = _message.fieldMessage.GetMessage (1131);
					    }
					    itemData.displayStack = itemData.kariGold;
					    itemData.itemId = KariGoldItemId;
				    } else if (itemData.gold != 0) {
					    if (string.IsNullOrEmpty (itemData.title)) {
						    itemData.title = _message.fieldMessage.GetMessage (1537);
					    }
					    itemData.displayStack = itemData.gold;
					    itemData.itemId = GoldItemId;
				    }
				    // For the listed bonus types, the shown count is overwritten with 1 regardless
				    // of the amount found above. Other types keep that amount.
				    switch (parameter.BonusType) {
				    case LoginBonusType.Dayly:
				    case LoginBonusType.Event:
				    case LoginBonusType.Monthly:
				    case LoginBonusType.SpecificDays:
				    case LoginBonusType.Continuation:
				    case LoginBonusType.VIP:
				        itemData.displayStack = 1;
				        break;
				    case LoginBonusType.Distribution:
				        itemData.displayStack = 1;
				        break;
				    }
				    _dataList.Add (itemData);
			    }
			}
		    // catalogNum counts the input entries, and this equals the rows added, since every
		    // entry is added.
		    bool b = catalogNum > 0;
		    _window.GetButton (ButtonIndexReceiveAll).SetEnableControlReserve (b);
			_window.GetButton (ButtonIndexReceiveAll).SetEnableControlColor (b);
		    // Sort runs before CreateList so that rows are bound in sorted order.
		    Sort ();
		    CreateList ();
		    _window.SetTitle (_message.presentBoxMenuMessage.GetMessage (1001));
		    _window.SetCount (catalogNum.ToString ());
		}
		
		/// <summary>
		/// Resets the view through InitList, then shows or hides the empty-list text. That text is
		/// created once, the first time it is needed, and reused afterwards.
		/// </summary>
		public void CreateList ()
		{
			InitList ();
			
			
			if (_dataList.Count > 0) {
				if (_notPresentBoxListText != null) {
					_notPresentBoxListText.gameObject.SetActive (false);
				}
			} else {
				if (_notPresentBoxListText == null) {
					_notPresentBoxListText = GlobalData.CreateText ();
					_notPresentBoxListText.rectTransform.SetAnchor (RectTransformAnchor.Top);
					_notPresentBoxListText.alignment = TextAnchor.MiddleCenter;
					_notPresentBoxListText.transform.SetParent (_rectTransform, false);
					_notPresentBoxListText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
					_notPresentBoxListText.SetFontSize (22);
					_notPresentBoxListText.rectTransform.anchoredPosition = new Vector2 (0, -88);
					_notPresentBoxListText.text = _message.presentBoxMenuMessage.GetMessage (1101);
				}
				_notPresentBoxListText.gameObject.SetActive (true);
			}
		}
		
		/// <summary>
		/// startIndex picks the pooled row and allIndex picks the data entry, so the same row is
		/// rebound as the list scrolls. Enabling the row each time lets GetPushedButtonFlag accept
		/// hits.
		/// </summary>
		public override void UpdateItem (int startIndex, int allIndex)
		{
			LegacyUIPresentBoxButton item = _itemList [startIndex];
			
			UIPresentBoxListData itemData = _dataList [allIndex];
			item.itemData = itemData;
			item.SetItemName (itemData.title);
			item.SetItemExplanation (itemData.message);
			item.SetButtonType (LegacyUIPresentBoxButton.ButtonType.Use);
			// The count text comes from message 1003 with displayStack substituted in by
			// TextUtil.Replace.
			item.SetItemStack (TextUtil.Replace (_message.fieldMessage.GetMessage (1003), itemData.displayStack.ToString ()));
			item.SetRareRank (itemData.rareRank);
			item.SetEnabled (true);
		}
		
		/// <summary>
		/// Does not call the base SetSize; only this transform and the window are resized.
		/// </summary>
		public override void SetSize (float width, float height)
		{
			_rectTransform.sizeDelta = new Vector2 (width, height);
			_window.SetSize (width, height);
		}
		
		public override void SetEnableControl (bool b)
		{
			base.SetEnableControl (b);
			
			_window.SetEnableControl (b);
		}

		public void SetSortType (PresentBoxSortType sortType)
		{
			_sortType = sortType;
		}
		
		public PresentBoxSortType GetSortType ()
		{
			return _sortType;
		}

		/// <summary>
		/// Public entry point: stores the type, reorders the data and rebuilds the view.
		/// </summary>
		public void Sort (PresentBoxSortType sortType)
		{
			SetSortType (sortType);
			Sort ();
			CreateList ();
		}
		
		/// <summary>
		/// An unlisted sort type leaves the order as it is. List.Sort is not stable, so entries
		/// with equal keys may change their relative order.
		/// </summary>
		private void Sort ()
		{
			switch (GetSortType ()) {
			case PresentBoxSortType.IdAsc:
				_dataList.Sort (CompareByIdAsc);
				break;
			case PresentBoxSortType.IdDesc:
				_dataList.Sort (CompareByIdDesc);
				break;
			case PresentBoxSortType.ObtainedTimeAsc:
				// Both obtained-time orders compare boxId.
				_dataList.Sort (CompareByBoxIdAsc);
				break;
			case PresentBoxSortType.ObtainedTimeDesc:
				_dataList.Sort (CompareByBoxIdDesc);
				break;
			}
		}
		
		/// <summary>
		/// Compares with &lt; and &gt; rather than subtracting. A negative result means lhs sorts
		/// first.
		/// </summary>
		public static int CompareByIdAsc (UIPresentBoxListData lhs, UIPresentBoxListData rhs)
		{
			if (lhs.itemId < rhs.itemId) {
				return -1;
			} else if (lhs.itemId > rhs.itemId) {
				return 1;
			}
			return 0;
		}
		
		/// <summary>
		/// Swaps the operands to give the reverse of CompareByIdAsc.
		/// </summary>
		public static int CompareByIdDesc (UIPresentBoxListData lhs, UIPresentBoxListData rhs)
		{
			if (rhs.itemId < lhs.itemId) {
				return -1;
			} else if (rhs.itemId > lhs.itemId) {
				return 1;
			}
			return 0;
		}
		
		public static int CompareByBoxIdAsc (UIPresentBoxListData lhs, UIPresentBoxListData rhs)
		{
			if (lhs.boxId < rhs.boxId) {
				return -1;
			} else if (lhs.boxId > rhs.boxId) {
				return 1;
			}
			return 0;
		}
		
		public static int CompareByBoxIdDesc (UIPresentBoxListData lhs, UIPresentBoxListData rhs)
		{
			if (rhs.boxId < lhs.boxId) {
				return -1;
			} else if (rhs.boxId > lhs.boxId) {
				return 1;
			}
			return 0;
		}
		
    /// <summary>
    /// Nothing happens on press; the row is chosen on release in OnPointerUp.
    /// </summary>
    public void OnPointerDown (PointerEventData e, int viewIndex)
		{
		}

		/// <summary>
		/// Checks the active pooled rows in order and reports only the first whose use button
		/// contains the release point. Rows hidden by the pool are skipped.
		/// </summary>
		public void OnPointerUp (PointerEventData e, int viewIndex)
		{
			for (int i = 0; i < _itemList.Count; ++i) {
				LegacyUIPresentBoxButton item = _itemList [i];

				if (!item.gameObject.activeSelf) {
					continue;
				}

				if (item.GetPushedButtonFlag (e)) {
					if (pointerUpCallBack != null) {
						pointerUpCallBack (item.itemData);
					}
					break;
				}
			}
		}
	}
}
