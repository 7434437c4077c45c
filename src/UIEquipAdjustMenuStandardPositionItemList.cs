/*
 * Shows a vertical, scrollable menu of accessory standard positions (body points such as head,
 * hands, feet and root). Each row's data holds the position enum as its item type and a
 * status-menu message as its title. The constructor builds the animation container, a reusing
 * scroll list and a small pool of row objects; UpdateItemList then fills the data and binds it.
 * While scrolling, the list calls UpdateItem to copy data into pooled rows, and a release on a row
 * sends that row's data to pointerUpCallBack. Selection is stored on both the data entries and the
 * visible rows, so SetSelectedByItemType updates both.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using MainData;

namespace Briletro
{
    public class UIEquipAdjustMenuStandardPositionItemList : IUIAnimationLoop ,LegacyUITableViewListener
    {
        /// <summary>
        /// The callback receives the pressed row's data entry, not the row view object.
        /// </summary>
        public delegate void OnPointerUpCallBack(UISystemMenuItemData data);
        public OnPointerUpCallBack pointerUpCallBack;	// 項目が押された時に呼ばれるコールバック

        public const int Width = 512;
        public const int Height = 400;

        private const int ScrollAreaWidth = 512;
        private const int ScrollAreaHeight = 400;

        private FieldMessageResource _message;

        private LegacyUICreator _uiCreator;

        private LegacyUIAnimationObjectNew _animObject;
        private LegacyUIListBase<UISystemMenuItemData, UISystemMenuItem> _scrollArea;

        /// <summary>
        /// Remembers the state asked for through SetEnableControl, so TotalizedEnableStatedChanged
        /// cannot turn on input that this list itself turned off.
        /// </summary>
        private bool _enableControl = true;


        public UIEquipAdjustMenuStandardPositionItemList(RectTransform parent,
            FieldMessageResource message, LegacyUICreator uiCreator)
        {
            this._message = message;
            this._uiCreator = uiCreator;

            this._animObject = new LegacyUIAnimationObjectNew(parent, string.Empty);
            this._animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.Custom);
            this._animObject.SetAnchor(RectTransformAnchor.Center);
            this._animObject.SetActive(false);
            // This list is passed as the loop object; UpdateLoopAnimation forwards the time on to
            // the scroll area.
            this._animObject.SetLoopObject(this);
            this._animObject.SetOpenAnimationDuration(0);
            this._animObject.SetCloseAnimationDuration(0);

            RectTransform baseTransform = this._animObject.GetTransform();

            this._scrollArea = new LegacyUIListBase<UISystemMenuItemData, UISystemMenuItem>(baseTransform, string.Empty);
            // Rows are UISystemMenuItem.Height tall, and this object is the table view listener,
            // so pointer events arrive at OnPointerDown and OnPointerUp.
            this._scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, ScrollAreaWidth, UISystemMenuItem.Height, ScrollAreaWidth, ScrollAreaHeight, this, uiCreator);
            this._scrollArea.updateItemCallBack = UpdateItem;
            // With reuse on, a fixed pool of row objects is rebound through UpdateItem instead of
            // one object per data entry.
            this._scrollArea.SetReuse(true);
            // The pool covers the 400-pixel view plus two rows, so rows that are partly visible at
            // both edges are filled. For example, a row height of 50 gives 400 / 50 + 2 = 10 rows,
            // and integer division drops any remainder.
            CreateMenuItems(ScrollAreaHeight / UISystemMenuItem.Height + 2, uiCreator);

            // SetSize also resizes _scrollArea, so it has to run after the scroll area exists.
            SetSize(UIEquipAdjustMenuStandardPositionItemList.Width, UIEquipAdjustMenuStandardPositionItemList.Height);
        }

        /// <summary>
        /// The null checks and resets make a second call do nothing.
        /// </summary>
        public void Destroy()
        {
            if (this._scrollArea != null)
            {
                this._scrollArea.Destroy();
                this._scrollArea = null;
            }
            if (this._animObject != null)
            {
                this._animObject.Destroy();
                this._animObject = null;
            }
        }

        public void Update()
        {
            this._scrollArea.Update();
        }

		/// <summary>
		/// Old data is cleared and then 21 entries are added in a fixed order. That order sets each
		/// entry's allIndex and therefore the scroll offset MoveByItemType uses.
		/// </summary>
		public void UpdateItemList ()
		{
			_scrollArea.ClearData();

			AddData (AccessoryStandardPositionType.None, _message.statusMenuMessage.GetMessage (2311));
			AddData (AccessoryStandardPositionType.Head, _message.statusMenuMessage.GetMessage (2312));
			AddData (AccessoryStandardPositionType.Neck, _message.statusMenuMessage.GetMessage (2313));
			AddData (AccessoryStandardPositionType.Spine1, _message.statusMenuMessage.GetMessage (2314));
			AddData (AccessoryStandardPositionType.LeftShoulder, _message.statusMenuMessage.GetMessage (2315));
			AddData (AccessoryStandardPositionType.LeftArm, _message.statusMenuMessage.GetMessage (2316));
			AddData (AccessoryStandardPositionType.LeftForeArm, _message.statusMenuMessage.GetMessage (2317));
			AddData (AccessoryStandardPositionType.LeftHand, _message.statusMenuMessage.GetMessage (2318));
			AddData (AccessoryStandardPositionType.RightShoulder, _message.statusMenuMessage.GetMessage (2323));
			AddData (AccessoryStandardPositionType.RightArm, _message.statusMenuMessage.GetMessage (2324));
			AddData (AccessoryStandardPositionType.RightForeArm, _message.statusMenuMessage.GetMessage (2325));
			AddData (AccessoryStandardPositionType.RightHand, _message.statusMenuMessage.GetMessage (2326));
			AddData (AccessoryStandardPositionType.Spine, _message.statusMenuMessage.GetMessage (2331));
			AddData (AccessoryStandardPositionType.Hips, _message.statusMenuMessage.GetMessage (2332));
			AddData (AccessoryStandardPositionType.LeftUpLeg, _message.statusMenuMessage.GetMessage (2333));
			AddData (AccessoryStandardPositionType.LeftLeg, _message.statusMenuMessage.GetMessage (2334));
			AddData (AccessoryStandardPositionType.LeftFoot, _message.statusMenuMessage.GetMessage (2335));
			AddData (AccessoryStandardPositionType.RightUpLeg, _message.statusMenuMessage.GetMessage (2337));
			AddData (AccessoryStandardPositionType.RightLeg, _message.statusMenuMessage.GetMessage (2338));
			AddData (AccessoryStandardPositionType.RightFoot, _message.statusMenuMessage.GetMessage (2339));
			AddData (AccessoryStandardPositionType.Root, _message.statusMenuMessage.GetMessage (2341));

			// This must follow the AddData calls, because InitList binds the data added so far.
			CreateList ();
		}

		/// <summary>
		/// The selected flag is set on the first data entry with a matching type, then on the
		/// visible row showing it. The method returns that entry, or null when no entry matches.
		/// </summary>
		public UISystemMenuItemData SetSelectedByItemType (bool b, int itemType)
		{
			UISystemMenuItemData ret = null;

			for (int i = 0, l = this._scrollArea.GetDataCount (); i < l; i++) {
				UISystemMenuItemData d = this._scrollArea.GetData (i);
				if (d.itemType == itemType) {
					d.selected = b;
					ret = d;
					break;
				}
			}

			// Only rows in view are touched here; rows scrolled in later get the data's flag
			// through UpdateItem.
			for (int i = 0; i < this._scrollArea.GetItemCount (); i++) {
				UISystemMenuItem item = this._scrollArea.GetItem (i);
				if (!item.IsActive ())
					continue;

				if (item.itemData.itemType == itemType) {
					item.SetSelected (b);
					break;
				}
			}

			return ret;
		}

		/// <summary>
		/// The list scrolls so the matching entry's row sits at the top; index 3 gives an offset of
		/// 3 * UISystemMenuItem.Height. If no entry matches, nothing moves.
		/// </summary>
		public void MoveByItemType (int itemType)
		{
			for (int i = 0, l = this._scrollArea.GetDataCount (); i < l; i++) {
				UISystemMenuItemData d = this._scrollArea.GetData (i);
				if (d.itemType == itemType) {
					this._scrollArea.SetScrollPosition (0, (i * UISystemMenuItem.Height));
					break;
				}
			}
		}

        public void SetActive(bool b)
        {
            this._animObject.SetActive(b);
        }

        public void SetPosition(float x, float y)
        {
            this._animObject.SetPosition(x, y);
        }

        public void SetSize(float width, float height)
        {
            this._animObject.SetSize(width, height);
            // The height expression reduces to height itself: SetSize(512, 300) gives 400 - (400 -
            // 300) = 300. Width stays at ScrollAreaWidth whatever width is passed.
            this._scrollArea.SetScrollAreaAndScrollbarSize(UIEquipAdjustMenuStandardPositionItemList.ScrollAreaWidth,
                                                            UIEquipAdjustMenuStandardPositionItemList.ScrollAreaHeight - (UIEquipAdjustMenuStandardPositionItemList.ScrollAreaHeight - height));
        }

        public Vector2 GetSize()
        {
            return (this._animObject.GetSize());
        }

		public void SetEnableControl (bool b)
		{
			this._enableControl = b;
			this._scrollArea.SetEnableControl (b);
		}

        /// <summary>
        /// Scroll input stays on only when both the outer state and _enableControl are true.
        /// </summary>
        public void TotalizedEnableStatedChanged(bool enable)
        {
			if (enable)
				enable = this._enableControl;

            this._scrollArea.SetEnableControl(enable);
        }

        public void StartOpenAnimation()
        {
            this._animObject.StartOpenAnimation();
            SetEnableControl(true);
        }

        public void StartCloseAnimation()
        {
            this._animObject.StartCloseAnimation();
            SetEnableControl(false);
        }

        public void UpdateLoopAnimation(float t)
        {
            this._scrollArea.UpdateLoopAnimation(t);
        }

        /// <summary>
        /// startIndex picks the pooled row and allIndex picks the data entry. The selection is
        /// applied again because a pooled row may still show the state of the entry it held before.
        /// </summary>
        public void UpdateItem(int startIndex, int allIndex)
        {
            UISystemMenuItem item = this._scrollArea.GetItem(startIndex);
            UISystemMenuItemData itemData = this._scrollArea.GetData(allIndex);

            item.SetData(itemData);
            item.SetSelected(itemData.selected);
        }

        /// <summary>
        /// Pressing does nothing; rows react only on release.
        /// </summary>
        public void OnPointerDown(PointerEventData e, int viewIndex)
        {
        }

        /// <summary>
        /// viewIndex is ignored. Active rows are scanned and each is asked whether this event
        /// pressed it, and the first hit fires the callback, so it fires at most once per release.
        /// </summary>
        public void OnPointerUp(PointerEventData e, int viewIndex)
        {
            for (int i = 0; i < this._scrollArea.GetItemCount (); i++) {
				UISystemMenuItem item = this._scrollArea.GetItem (i);
				if (!item.IsActive ())
					continue;

                if (item.GetPushedFlag(e))
                {
                    if (this.pointerUpCallBack != null)
                    {
                        this.pointerUpCallBack(item.itemData);
                    }
                    break;
                }
            }
        }

        // 項目を作成する。アイテムリストの生成前に必ず行うこと。
        private void CreateMenuItems(int num, LegacyUICreator uiCreator)
        {
            // Reserves room for num rows before they are added below.
            this._scrollArea.CreateMenuItems(num);

            RectTransform content = this._scrollArea.GetContentRectTransform();

            for (int i = 0; i < num; i++)
            {
                UISystemMenuItem item;
                // The first row is built from scratch with uiCreator; each later row clones row
                // 0's GameObject and then attaches to the same content.
                if (i < 1)
                {
                    item = new UISystemMenuItem(content);
                    item.SetSelectable(true);
                    item.CreateObjects(uiCreator);
                }
                else
                {
                    GameObject obj = GameObject.Instantiate(this._scrollArea.GetItem(0).gameObject);	// 1つ目の項目を複製して項目を作る
                    item = new UISystemMenuItem();
                    item.SetSelectable(true);
                    item.Duplicate(content, obj);
                }

                // Adding row 0 inside the loop is what lets GetItem(0) return it for the clones
                // that follow.
                this._scrollArea.AddScrollItem(item);
            }
        }

        // 複製など、項目の準備がすでに終了していて、あとはテキストデータを入れるだけの状態でリストを作成する場合
        private void CreateList()
        {
            this._scrollArea.InitList();
            // The empty text comes from the same status-menu message set as the row titles.
            this._scrollArea.ShowEmptyText(this._message.statusMenuMessage.GetMessage(2310), this._uiCreator);
        }

		private void AddData
		(
			AccessoryStandardPositionType standardPosition,
			string title
		)
		{
			UISystemMenuItemData itemData = new UISystemMenuItemData ();

			// The count before adding becomes the index, so entries are numbered 0, 1, 2 in
			// insertion order.
			itemData.allIndex = this._scrollArea.GetDataCount ();
			// The enum is stored as a byte. SetSelectedByItemType and MoveByItemType compare it
			// with an int, so callers pass the enum's numeric value.
			itemData.itemType = (byte)standardPosition;
			itemData.title = title;
			itemData.enable = true;
			itemData.selected = false;

			this._scrollArea.AddData (itemData);
		}
    }
}
