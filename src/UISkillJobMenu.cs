/*
 * Shows a character's jobs as a four-column grid of icons in a reusable scroll list. UpdateList
 * rebuilds the data from the character's job list plus the partner's current job. The list then
 * calls UpdateItem to bind data to one of 24 pooled items as rows come into view. Tapping an icon
 * runs SelectItem, which moves the selection mark, stores the chosen index and passes the data to
 * pointerUpSelectCallBack. Icons load asynchronously through a shared resource manager, so Update
 * must run each frame to apply them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro
{
    public class UISkillJobMenu : LegacyUITableViewListener
    {
		public const float LandscapeWidth = 540f;
		public const float LandscapeHeight = 632f;
		public const float PortRaitWidth = 524f;
		public const float PortRaitHeight = 628f;

		public const int ScrollAreaWidth = 425;
		public const int ScrollAreaHeight = 425;

		/// <summary>
		/// The list has 24 pooled items that are rebound to data as rows scroll, not one item per
		/// job.
		/// </summary>
		private const int ScrollItemNum = 24;
        private const int ScrollColumn = 4;

        private LegacyUIListBase<UISkillJobMenuItemData, UISkillJobMenuItem> _scrollArea = null;
        /// <summary>
        /// Shared by every item for loading icons; Destroy calls deleteAll on it.
        /// </summary>
        private UIResourceManager _uiResourceManager = new UIResourceManager(28);
        private FieldMessageResource _message = null;
        private SaveData _saveData = null;
        /// <summary>
        /// The allIndex of the selected entry in the list data, or -1 when nothing is selected;
        /// UpdateList resets it.
        /// </summary>
        private int _selectedIndex = -1;

        public delegate void OnPointerUpSelectCallBack(UISkillJobMenuItemData data);
        public OnPointerUpSelectCallBack pointerUpSelectCallBack = null;
        
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public UISkillJobMenu(RectTransform parent, FieldMessageResource message, MasterDatas masterDatas, SaveData saveData, LegacyUICreator uiCreator)
        {
            this._message = message;
            this._saveData = saveData;

            this._scrollArea = new LegacyUIListBase<UISkillJobMenuItemData, UISkillJobMenuItem>(parent, "ScrollArea");
			this._scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, UISkillJobMenuItem.Width, UISkillJobMenuItem.Height, ScrollAreaWidth,
                ScrollAreaHeight, this, uiCreator);
            this._scrollArea.SetScrollDirection(LegacyUITableView.ScrollDirection.Vertical);
			this._scrollArea.SetAnchor(RectTransformAnchor.TopLeft);
            this._scrollArea.SetVisibleScrollbar(false);
            this._scrollArea.SetVisibleArrow(false);
			this._scrollArea.SetReuse(true);
            // UpdateItem serves both as this callback and as the listener method of the object
            // passed to CreateScrollAreaObject.
            this._scrollArea.updateItemCallBack = UpdateItem;
            this._scrollArea.SetActive(false);

            // The list stays hidden until UpdateList or StartOpenAnimation activates it.
            this.CreateMenuItems(ScrollItemNum, uiCreator);

            this.SetSize(425f, 425f);
        }

		/// <summary>
		/// 破棄。
		/// </summary>
        public void Destroy()
        {
            if (this._scrollArea != null)
            {
                this._scrollArea.Destroy();
                this._scrollArea = null;
            }
            this._uiResourceManager.deleteAll();
        }

        /// <summary>
        /// Updateループ。
        /// </summary>
        public void Update()
        {
            // Only active items are updated, so pooled items without data do not poll for icons.
            // The list itself is updated afterwards.
            for (int i = 0; i < this._scrollArea.GetItemCount(); i++)
            {
                var item = this._scrollArea.GetItem(i);
                if (item.IsActive())
                {
                    item.Update();
                }
            }
            this._scrollArea.Update();
        }

        /// <summary>
        /// 設定。
        /// </summary>
        public void SetSize(float width, float height)
        {
            this._scrollArea.SetScrollAreaAndScrollbarSize(width, height);
        }

		/// <summary>
		/// 設定。
		/// </summary>
		public Vector2 GetSize()
		{
			return this._scrollArea.GetScrollAreaSize();
		}

        /// <summary>
        /// 設定。
        /// </summary>
        public void SetPosition(float x, float y)
        {
            this._scrollArea.SetPosition(x, y);
        }

        /// <summary>
        /// 開いているかを返します。
        /// </summary>
        public bool IsActive()
        {
            return this._scrollArea.IsActive();
        }

        /// <summary>
        /// 直前のスクロール位置を設定します。
        /// </summary>
        public void SetPrevScrollPosition()
        {
            this._scrollArea.SetPrevScrollPosition();
        }

        /// <summary>
        /// 一連の流れでの、有効状態の変化を行います。
        /// </summary>
        public void TotalizedEnableStatedChanged(bool enable)
        {
            // Makes the same two calls as SetEnableControl, toggling table view control and the
            // scroll area together.
            this._scrollArea.SetEnableControlTableView(enable);
            this._scrollArea.SetScrollAreaEnabled(enable);
        }

        /// <summary>
        /// 操作可否を設定します。
        /// </summary>
        public void SetEnableControl(bool b)
        {
			this._scrollArea.SetEnableControlTableView(b);
			this._scrollArea.SetScrollAreaEnabled(b);
        }

        public void UpdateList(CharacterJob characterJobData)
        {
            // Resetting the index first keeps SelectItem from reading an index into the old data.
            this._selectedIndex = -1;
            this._scrollArea.ClearData();

            int cnt = 0;

            for (int i = 0; i < characterJobData.jobList.Length; i++)
            {
                var status = characterJobData.jobList[i];

                // Jobs missing from the master table are skipped, and allIndex counts only the
                // entries that are added, so it matches the entry's position in the list data. For
                // example, if the second of three jobs is missing, the two entries get 0 and 1.
                var jobData = GlobalData.masterDatas.masterJobData.GetById(status.jobId);

                if (jobData != null)
                {
                    var data = new UISkillJobMenuItemData(status.jobLv, status.jobExp, jobData);
                    data.allIndex = cnt++;

                    this._scrollArea.AddData(data);
                }
            }

            // The partner's current job is appended after the job list as its own entry, using the
            // base level and EXP. When there is no partner, nothing is added.
            var character = this._saveData.GetPartner();

            // 持っていない場合は除外。
            if (character != null)
            {
                var status = this._saveData.GetCharacterStatus(character.id);
                var jobData = GlobalData.masterDatas.masterJobData.GetById(status.growth.jobId);

                var data = new UISkillJobMenuItemData(status.growth.baseLevel, status.growth.baseExp, jobData);
                data.allIndex = cnt++;

                this._scrollArea.AddData(data);
            }

            // The row count is the ceiling of the data count over four columns: 9 entries give (9
            // + 3) / 4 = 3 rows.
            var num = (this._scrollArea.GetDataCount() + ScrollColumn - 1) / ScrollColumn;
			this._scrollArea.InitList(ScrollColumn, num, this._scrollArea.GetDataCount());
            this._scrollArea.SetActive(true);
        }

        public void UpdateItem(int startIndex, int allIndex)
        {
            // startIndex picks the pooled item and allIndex picks the data entry. Cells past the
            // last entry are hidden; for example, with 9 entries in 3 rows, the last 3 of the 12
            // cells are hidden.
            var item = this._scrollArea.GetItem(startIndex);
            UISkillJobMenuItemData data = null;

            if (allIndex >= this._scrollArea.GetDataCount())
            {
                item.SetActive(false);
                return;
            }
            else
            {
                item.SetActive(true);

                data = this._scrollArea.GetData(allIndex);
                item.SetData(data, this._uiResourceManager);
            }
        }

        //-------------------------------------------------------------------
        // ITableViewListener
        //-------------------------------------------------------------------
        public void OnPointerDown(PointerEventData e, int viewIndex)
        {

        }

        public void OnPointerUp(PointerEventData e, int viewIndex)
        {
            // Only the first active item whose icon contains the pointer gets selected; the break
            // stops at the first hit.
            for (int i = 0; i < this._scrollArea.GetItemCount(); i++)
            {
                var item = this._scrollArea.GetItem(i);
                if (!item.IsActive())
                {
                    continue;
                }

                if (item.GetPushedButtonFlag(e))
                {
                    this.SelectItem(item);
                    break;
                }
            }
        }

        private void CreateMenuItems(int num, LegacyUICreator uiCreator)
        {
            this._scrollArea.CreateMenuItems(num);

            var content = this._scrollArea.GetContentRectTransform();
            for (int i = 0; i < num; i++)
            {
                UISkillJobMenuItem item = null;

                // Only the first item builds its own objects. Every other item clones that game
                // object and rebinds the child parts in Duplicate, so the child order in
                // CreateObjects and Duplicate must stay in step.
                if (i < 1)
                {
                    item = new UISkillJobMenuItem(content, this._message);
                    item.CreateObjects(uiCreator);
                }
                else
                {
                    // Item 0 was added to the list in the first iteration, so GetItem(0) exists
                    // here.
                    var tf = UnityEngine.Object.Instantiate(this._scrollArea.GetItem(0).gameObject) as GameObject;
                    item = new UISkillJobMenuItem(this._message);
                    item.Duplicate(content, tf);
                }
                this._scrollArea.AddScrollItem(item);
            }
        }

        private void SelectItem(UISkillJobMenuItem item)
        {
            int selectIndex = 0;
            var data = item.GetData();

            // The previous entry is unmarked in its data and also on the pooled item that shows
            // it, if there is one. Items that are off screen pick up the cleared flag through
            // SetData later.
            if (this._selectedIndex >= 0)
            {
                var prevSelectedData = this._scrollArea.GetData(this._selectedIndex);
                prevSelectedData.selected = false;

                for (int i = 0; i < this._scrollArea.GetItemCount(); i++)
                {
                    var tableViewItem = this._scrollArea.GetItem(i);
                    if (!tableViewItem.IsActive())
                    {
                        continue;
                    }

                    // This is a reference comparison, so an item matches only while it is bound to
                    // that exact data object.
                    if (tableViewItem.GetData() == prevSelectedData)
                    {
                        tableViewItem.SetSelected(false);
                        break;
                    }
                }
            }
            data.selected = true;
            item.SetSelected(true);

            selectIndex = data.allIndex;

            // The callback runs before _selectedIndex is updated, so during the callback the field
            // still holds the previous index.
            if (this.pointerUpSelectCallBack != null)
            {
                this.pointerUpSelectCallBack(data);
            }

            this._selectedIndex = selectIndex;
        }

        //-------------------------------------------------------------------
        // IUIAnimationOpen
        //-------------------------------------------------------------------
        public void StartOpenAnimation()
        {
            this._scrollArea.SetActive(true);
			this.SetEnableControl(true);
        }

		public void StartCloseAnimation()
		{
			this._scrollArea.SetActive(false);
			this.SetEnableControl(false);
		}
    }

    public class UISkillJobMenuItemData
    {
        /// <summary>
        /// allIndex is the entry's position in the list data, set by UpdateList. selected lives on
        /// the data, so the mark follows the entry rather than the pooled item it is shown in.
        /// </summary>
        public int allIndex = 0;
        public int itemIndex = 0;

        public bool selected = false;
        public int level = 0;
        public int exp = 0;
        public JobData masterData = null;

        public UISkillJobMenuItemData(int level, int exp, JobData jobData)
        {
            this.level = level;
            this.exp = exp;
            this.masterData = jobData;
        }
    }

    public class UISkillJobMenuItem : LegacyUITableViewItemBase
    {
        /// <summary>
        /// The grid cell size; the frame and icon inside are 98 square, leaving 10 units of margin.
        /// </summary>
        public const int Width = 108;
        public const int Height = 108;
        
        public UISkillJobMenuItemData _data = null;

		private LegacyUIRawImage _baseImage = null;
        private LegacyUIRawImage _iconImage = null;
        private CustomText _selectText = null;

        private IResource _loadingResource = null;

        /// <summary>
        /// Used for clones. This constructor builds nothing, so Duplicate must attach the game
        /// object and its parts before the item is used.
        /// </summary>
        public UISkillJobMenuItem(FieldMessageResource message)
        {
            
        }

        public UISkillJobMenuItem(RectTransform parent, FieldMessageResource message) : base(parent)
        {
			this.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
        }

        /// <summary>
        /// 親の下に、オブジェクトを作成。
        /// </summary>
        public void CreateObjects(LegacyUICreator uiCreator)
        {
            // Children are added in a fixed order (base frame, icon, select text), and Duplicate
            // reads them back by that index.
            var blueFrameImage = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);

			this._baseImage = LegacyUIUtil.CreateBaseImage(LegacyUIRawImage.ImageType.NinePatchClipRect, blueFrameImage, uiCreator);
			this._baseImage.SetParent(this.rectTransform);
			this._baseImage.SetSize(98f, 98f);

            this._iconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
            this._iconImage.SetParent(this.rectTransform);
            this._iconImage.SetAnchor(RectTransformAnchor.Center);
			this._iconImage.SetSize(98f, 98f);

            this._selectText = uiCreator.CreateClipRectText();
            this._selectText.transform.SetParent(this.rectTransform, false);
            this._selectText.rectTransform.SetAnchor(RectTransformAnchor.Center);
            this._selectText.alignment = TextAnchor.MiddleCenter;
            this._selectText.color = UIGlobal.IMAGE_COLOR_WHITE;
            this._selectText.horizontalOverflow = HorizontalWrapMode.Wrap;
            this._selectText.lineSpacing = 1.3f;
            this._selectText.SetFontSize(16);
            this._selectText.rectTransform.sizeDelta = new Vector2(88f, 72f);
            // The job name text stays hidden until SetSelected(true) shows it.
            this._selectText.SetActive(false);

            this.SetSize(Width, Height);
        }

        /// <summary>
        /// 複製が行われた場合の、UI要素を分解します。
        /// </summary>
        public void Duplicate(RectTransform parent, GameObject res)
        {
            // Rebinds this wrapper to the cloned object and reads its first three children by
            // position.
            this._parent = parent;
            this.gameObject = res;
            this.rectTransform = res.GetComponent<RectTransform>();
            this.rectTransform.SetParent(parent, false);

            int num = 0;
            var tf = res.transform;

            this._baseImage = new LegacyUIRawImage(tf.GetChild(num++).GetComponent<RawImage>());
            this._iconImage = new LegacyUIRawImage(tf.GetChild(num++).GetComponent<RawImage>());
            this._selectText = tf.GetChild(num++).GetComponent<CustomText>();
        }

        public RectTransform GetTransform()
        {
            return this.rectTransform;
        }

        /// <summary>
        /// データを設定。
        /// </summary>
        public void SetData(UISkillJobMenuItemData data, UIResourceManager uiResourceManager)
        {
            this._data = data;

            var skillIconName = TextUtil.GetJobIcon2Filename(data.masterData.id);

			// If the icon is already loaded, it is applied at once and the handle is dropped.
			// Otherwise the icon is hidden and Update applies it when ready. Rebinding starts a
			// new load that replaces any handle left from the previous data.
			this._loadingResource = uiResourceManager.startLoading(skillIconName);

			if (this._loadingResource != null && this._loadingResource.IsReady())
			{
				if (this._iconImage != null)
				{
					var jobIconImage = this._loadingResource.GetResource();
					this._iconImage.SetImage(jobIconImage);
					this._iconImage.SetActive(jobIconImage != null);
					this._loadingResource = null;
				}
			}
			else
			{
				this._iconImage.SetActive(false);
			}
            // Restores the selection state carried by the data, because a reused item may have
            // shown a selected entry before.
            this.SetSelected(data.selected);
        }

        public void SetSelected(bool b)
        {
            if (b)
            {
                this._iconImage.SetColor(UIGlobal.SELECT_COLOR);

                // Selecting shows the job name over the tinted icon. Deselecting only hides the
                // text and leaves the old name in place.
                this._selectText.text = this._data.masterData.jobName;
            }
            else
            {
                this._iconImage.SetColor(Color.white);
                
            }
            this._selectText.SetActive(b);
        }

        public UISkillJobMenuItemData GetData()
        {
            return this._data;
        }

        public bool GetPushedButtonFlag(PointerEventData e)
        {
            bool pushedFlag = false;

            // The hit test uses the icon's rectangle and the press camera, so a tap on the cell
            // margin outside the 98-square icon does not count.
            if (this._iconImage.GetRectTransform().RectangleContainsScreenPoint(e.position, e.pressEventCamera)) { 
                pushedFlag = true;
            }
            return pushedFlag;
        }

        public void Update()
        {
            // Applies a pending icon once it is ready; a null resource keeps the icon hidden.
            if (this._loadingResource != null && this._loadingResource.IsReady() && this._iconImage != null)
            {
                var jobIconImage = this._loadingResource.GetResource();
                this._iconImage.SetImage(jobIconImage);
                this._iconImage.SetActive(jobIconImage != null);
                this._loadingResource = null;
            }
        }
    }
}
