/*
 * Builds and runs a horizontal strip of stamp or emotion icons inside a table view, with a
 * scrollbar and left and right paging arrows. Initialize creates the widgets once.
 * ChangeStampStatus then collects the unlocked ids from master data, and CreateMenuItems rebuilds
 * a pool of five icon items and fills them through UpdateItem, which reads the shared status
 * field. The pointer callbacks enlarge and tint the pressed icon and, on release, hand it to
 * OnChangeItemClick. Every frame, Update cancels the press highlight once the strip has scrolled,
 * syncs the scrollbar, shows or hides the arrows at the ends and pages when an arrow is pushed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace Briletro
{
    public class LegacyUIStampEmotionScrollView : MonoBehaviour, LegacyUITableViewListener
    {

        // ============================================
        // 数定数 

        public const int ScrollAreaWidth = 500;

        public const int ScrollAreaHeight = 140;

        // 表示するメニューの数
        private const int showMenuNum = 5;

        // ============================================
        private LegacyUITableView stampEmotionScrollView;

        private LegacyUIScrollbar itemScrollBar;

        private UICanvas _uiCanvas;

        private List<LegacyUIStampEmotionItem> _buttonList = new List<LegacyUIStampEmotionItem>();

        private LegacyUIRawImageButton rightStampEmotionArrowImageButton;

        private LegacyUIRawImageButton leftStampEmotionArrowImageButton;

        /// <summary>
        /// Ids of unlocked stamps, in master-record order; updateActiveStampData rebuilds this on
        /// every switch to Stamp.
        /// </summary>
        private int[] activeStampIDAry;

        /// <summary>
        /// Ids of unlocked emotions, in master-record order; UpdateActiveEmotionData rebuilds this
        /// on every switch to Emotion.
        /// </summary>
        private int[] actiiveEmotionIDAry;

        /// <summary>
        /// Scroll x captured at pointer down. Update compares it with the live position to tell
        /// whether a press has turned into a scroll.
        /// </summary>
        private float currentScrollNormalizedPositionX;

        /// <summary>
        /// Item whose icon is shown enlarged and tinted by a press; Update resets it and clears the
        /// field as soon as scrolling is seen.
        /// </summary>
        private LegacyUIStampEmotionItem selectingButton;

        public delegate void OnChangeItemClickDelegate(LegacyUIStampEmotionItem itemData);
        public OnChangeItemClickDelegate OnChangeItemClick;

        /// <summary>
        /// Mode last passed to ChangeStampStatus. UpdateItem reads it to pick which id array and
        /// which master table to use.
        /// </summary>
        private UILogWindowController.ChangingChatStatus status;


        // アイコンリソース確保用
        private UIResourceManager      uiResourceManager = new UIResourceManager(10);

        // ============================================
        // スクロールビューのタッチに用いるコールバック郡 ( ここから ) 

        void LegacyUITableViewListener.OnPointerDown(PointerEventData e, int viewIndex)
        {
            // Records where the strip sits, so Update can tell whether the view moves while this
            // press is held.
            currentScrollNormalizedPositionX = stampEmotionScrollView.GetScrollPosition().x;

            // Stops at the first item hit by the pointer. The field is reassigned on each pass, so
            // when no item matches it is left on the last item checked.
            for (int i = 0; i < _buttonList.Count; i++)
            {
                selectingButton = _buttonList[i];

                if (selectingButton.GetPushedButtonFlag(e))
                {
                    // Press feedback is scale 1.5 and the pressed colour; OnPointerUp or Update
                    // later restores scale 1 and the normal colour.
                    selectingButton.ExpandIcon(1.5f, 1.5f);
                    selectingButton.IsPressingIconColor(true);
                    break;
                }
            }
        }

        void LegacyUITableViewListener.OnPointerUp(PointerEventData e, int viewIndex)
        {
            // Only the first item hit by the release fires a click, and its press feedback is
            // undone before the listener runs.
            for (int i = 0; i < _buttonList.Count; i++)
            {
                LegacyUIStampEmotionItem button = _buttonList[i];
                if (button.GetPushedButtonFlag(e))
                {
                    button.ExpandIcon(1f, 1f);
                    button.IsPressingIconColor(false);
                    // The listener is optional; when none is set, a release only restores the
                    // icon.
                    if (OnChangeItemClick != null)
                    {
                        OnChangeItemClick(button);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Must run before ChangeStampStatus or Update, since both use the table view, scrollbar
        /// and arrows created here.
        /// </summary>
        public void Initialize(UICanvas uiCanvas)
        {
            _uiCanvas = uiCanvas;

            // One texture feeds both arrows, and each arrow cuts the same pixel region from it.
            Object resObj = UIResource.getResource(UIResource.NUM.LOGO_RES_START);


            itemScrollBar = new LegacyUIScrollbar(this.transform, LegacyUIScrollbar.ScrollDirection.Horizontal);

            // Items are square, ScrollAreaHeight on each side; pagerToScroll relies on this when
            // it divides the content width by ScrollAreaHeight to count icons.
            GameObject tableView = GlobalData.CreateTableView();
            tableView.transform.SetParent(this.transform, false);
            stampEmotionScrollView = tableView.GetComponent<LegacyUITableView>();
            stampEmotionScrollView.SetScrollDirection(LegacyUITableView.ScrollDirection.Horizontal);

            stampEmotionScrollView.SetItemSize(ScrollAreaHeight, ScrollAreaHeight);
            // Offsets the view to (7, -11) from the centre of this object.
            stampEmotionScrollView.SetPosition(0f + 7f, 0f + 6 - 17f);
            stampEmotionScrollView.SetSize(ScrollAreaWidth, ScrollAreaHeight);
            // The mask clips to 485 by 160, which is 15 narrower and 20 taller than the 500 by 140
            // view.
            stampEmotionScrollView.SetRectMask2DSize(ScrollAreaWidth - 15f, ScrollAreaHeight + 20);
            stampEmotionScrollView.SetBoxCollider2DOffset(0f, 10f);
            stampEmotionScrollView.SetTableViewListener(this);
            // Placeholder content size; CreateMenuItems replaces it with one item width per active
            // id.
            stampEmotionScrollView.SetContentSize(UIChatLogDefine.CHAT_LOG_WINDOW_BACKGROUND_IMAGE_SIZE_X, 140 + 20);



            itemScrollBar.SetSize(stampEmotionScrollView.GetSize().x, 8);
            // With the 140 height set above, this places the 8-high bar at y = -63, near the
            // bottom edge.
            itemScrollBar.SetPosition(0, -(stampEmotionScrollView.GetSize().y / 2) + 7f);


            rightStampEmotionArrowImageButton = new LegacyUIRawImageButton();
            rightStampEmotionArrowImageButton.SetParent(this.transform);
            rightStampEmotionArrowImageButton.SetAnchor(RectTransformAnchor.Center);
            rightStampEmotionArrowImageButton.baseImage.SetImage(resObj);
            rightStampEmotionArrowImageButton.baseImage.SetUVPixel(920, 288, UIChatLogDefine.CHAT_LOG_WINDOW_ARROW_SIZE, UIChatLogDefine.CHAT_LOG_WINDOW_ARROW_SIZE);
            rightStampEmotionArrowImageButton.SetColliderSize(UIChatLogDefine.CHAT_LOG_WINDOW_ARROW_SIZE, UIChatLogDefine.CHAT_LOG_WINDOW_ARROW_SIZE);
            // Turning the shared arrow graphic by 180 makes it face the opposite way from the left
            // arrow, which keeps rotation 0.
            rightStampEmotionArrowImageButton.baseImage.SetRotation(180);
            rightStampEmotionArrowImageButton.SetSize(UIChatLogDefine.CHAT_LOG_WINDOW_ARROW_SIZE, UIChatLogDefine.CHAT_LOG_WINDOW_ARROW_SIZE);
            // Both arrows sit on the horizontal centre line, inset from the background's half
            // width by 30 on the right and by 47 on the left.
            rightStampEmotionArrowImageButton.SetPosition(UIChatLogDefine.CHAT_LOG_WINDOW_BACKGROUND_IMAGE_SIZE_X / 2 - 30, 0);


            leftStampEmotionArrowImageButton = new LegacyUIRawImageButton();
            leftStampEmotionArrowImageButton.SetParent(this.transform);
            leftStampEmotionArrowImageButton.SetAnchor(RectTransformAnchor.Center);
            leftStampEmotionArrowImageButton.baseImage.SetImage(resObj);
            leftStampEmotionArrowImageButton.baseImage.SetUVPixel(920, 288, UIChatLogDefine.CHAT_LOG_WINDOW_ARROW_SIZE, UIChatLogDefine.CHAT_LOG_WINDOW_ARROW_SIZE);
            leftStampEmotionArrowImageButton.SetColliderSize(UIChatLogDefine.CHAT_LOG_WINDOW_ARROW_SIZE, UIChatLogDefine.CHAT_LOG_WINDOW_ARROW_SIZE);
            leftStampEmotionArrowImageButton.baseImage.SetRotation(0);
            leftStampEmotionArrowImageButton.SetSize(UIChatLogDefine.CHAT_LOG_WINDOW_ARROW_SIZE, UIChatLogDefine.CHAT_LOG_WINDOW_ARROW_SIZE);
            leftStampEmotionArrowImageButton.SetPosition(-UIChatLogDefine.CHAT_LOG_WINDOW_BACKGROUND_IMAGE_SIZE_X / 2 +47, 0);

        }

        // スタンプステータスチェンジ
        public void ChangeStampStatus(UILogWindowController.ChangingChatStatus status)
        {

            // The status is stored first because UpdateItem, called from CreateMenuItems, reads
            // this field rather than the argument. Any other status leaves the current items in
            // place.
            this.status = status;
            switch (status)
            {
                case UILogWindowController.ChangingChatStatus.Stamp:
                    updateActiveStampData();
                    CreateMenuItems(activeStampIDAry, UILogWindowController.ChangingChatStatus.Stamp);
                    break;
                case UILogWindowController.ChangingChatStatus.Emotion:
                    UpdateActiveEmotionData();
                    CreateMenuItems(actiiveEmotionIDAry, UILogWindowController.ChangingChatStatus.Emotion);
                    break;
            }


        }


        private void locateObjects()
        {

            float posX = -13;
            itemScrollBar.SetPosition(posX, stampEmotionScrollView.GetSize().x / 2 + itemScrollBar.GetSize().x / 2 + 45);
        }

        // アンロック情報に従って開放済みのスタンプ一覧を取得
        private void updateActiveStampData()
        {
            List<StampData> list = new List<StampData>();
            // Walks the master records in order and keeps only those the user data reports as
            // unlocked, so the strip follows master order. If nothing is unlocked, the array is
            // empty and the strip gets zero content width.
            foreach (StampData data in GlobalData.masterStampData.records)
            {
                if (GlobalData.userData.usableStampData.IsStampUnlock(data))
                {
                    list.Add(data);
                }
            }
            activeStampIDAry = new int[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                activeStampIDAry[i] = list[i].id;
            }
        }

        // アンロック情報に従って開放済みのエモーション一覧を取得
        private void UpdateActiveEmotionData()
        {
            List<EmotionData> list = new List<EmotionData>();
            EmotionData[] emotionIDAry = GlobalData.masterEmotionData.records;

            // Uses the same filter as the stamp list, except that the unlock check also consults
            // the save data.
            foreach (EmotionData data in emotionIDAry)
            {
                if (GlobalData.userData.usableEmotionData.IsEmotionUnlock(data, GlobalData.saveData))
                {
                    list.Add(data);
                }
            }
            actiiveEmotionIDAry = new int[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                actiiveEmotionIDAry[i] = list[i].id;
            }
        }

        // スクロールビューのタッチに用いるコールバック郡 ( ここまで ) 
        // ============================================
        void Update()
        {
            // The float comparison is exact, so any movement since pointer down, however small,
            // cancels the press highlight.
            if (currentScrollNormalizedPositionX != stampEmotionScrollView.GetScrollPosition().x)
            {
                if (selectingButton != null)
                {
                    selectingButton.ExpandIcon(1f, 1f);
                    selectingButton.IsPressingIconColor(false);
                    selectingButton = null;
                }
            }

            // The scrollbar is synced only when the content is wider than the view, since
            // otherwise there is nothing to scroll.
            if( stampEmotionScrollView.GetContentSize().x > stampEmotionScrollView.GetSize().x)
            {
                itemScrollBar.SetScrollPosition(stampEmotionScrollView.GetContentRectTransform().anchoredPosition.x);
            }

            // Each pooled item is ticked here every frame.
            for (int i = 0, max = _buttonList.Count; i < max; i++)
            {
                _buttonList[i].Update();
            }

            // Arrow visibility follows normalized x: at 1 or more the right arrow hides, and at 0
            // or less the left one hides. When the content fits the view this block is skipped,
            // and both arrows keep whatever state they had.
            if (stampEmotionScrollView.GetContentSize().x > stampEmotionScrollView.GetSize().x)
            {
                if (stampEmotionScrollView.GetScrollPosition().x >= 1)
                {
                    rightStampEmotionArrowImageButton.gameObject.SetActive(false);
                }
                else
                {
                    rightStampEmotionArrowImageButton.gameObject.SetActive(true);

                }

                if (stampEmotionScrollView.GetScrollPosition().x <= 0)
                {
                    leftStampEmotionArrowImageButton.gameObject.SetActive(false);
                }
                else
                {
                    leftStampEmotionArrowImageButton.gameObject.SetActive(true);
                }
            }

            // Both arrows are polled every frame. A push pages one section and plays the same
            // sound effect for either direction.
            if (rightStampEmotionArrowImageButton.GetPushedFlag())
            {
                pagerToScroll(true);
                SoundManager.PlaySE(1004);
            }
            if (leftStampEmotionArrowImageButton.GetPushedFlag())
            {
                pagerToScroll(false);
                SoundManager.PlaySE(1004);
            }
        }


        /// <summary>
        /// Splits the normalized range into sections of four icons and jumps to the next section
        /// boundary past the current position in the chosen direction.
        /// </summary>
        private void pagerToScroll(bool isRight)
        {

            Vector2 currentScrollArea = stampEmotionScrollView.GetScrollPosition();
            // Counts icons from the content width, since each item is ScrollAreaHeight wide; for
            // example, 10 icons give 1400 / 140 = 10.
            int maxIconNum = Mathf.RoundToInt(stampEmotionScrollView.GetContentSize().x / ScrollAreaHeight);
            // Takes the ceiling of icons / 4, so 10 icons give 3 sections and each step is 1/3 of
            // the range.
            int viewSectionNum = maxIconNum % 4 == 0 ? maxIconNum / 4 : (maxIconNum / 4) + 1;
            float viewSectionValueX = 1f / viewSectionNum;


            // Going right, it tries 1/3, 2/3 and 1 in turn and takes the first boundary clearly
            // above the current x. From 0.333 the first boundary is approximately equal and is
            // skipped, so it lands on 0.667. If no boundary is above, nothing changes.
            if (isRight)
            {
                float scrollValueX = 0;
                for (int i = 0; i < viewSectionNum; i++)
                {
                    scrollValueX += viewSectionValueX;
                    if (scrollValueX > currentScrollArea.x && !Mathf.Approximately(scrollValueX, currentScrollArea.x))
                    {
                        stampEmotionScrollView.SetScrollNormalizedPosition(new Vector2(scrollValueX, currentScrollArea.y));
                        break;
                    }
                }
            }
            else
            {
                // Going left mirrors this, counting down 2/3, 1/3 and 0 from 1 and taking the
                // first boundary clearly below x.
                float scrollValueX = 1;
                for (int i = 0; i < viewSectionNum; i++)
                {
                    scrollValueX -= viewSectionValueX;
                    if (scrollValueX < currentScrollArea.x && !Mathf.Approximately(scrollValueX, currentScrollArea.x))
                    {
                        stampEmotionScrollView.SetScrollNormalizedPosition(new Vector2(scrollValueX, currentScrollArea.y));
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds the strip for a new id list. It discards the old items and resets scroll
        /// tracking and the selection so Update does not act on removed items, then creates the
        /// pool and fills it.
        /// </summary>
        private void CreateMenuItems(int[] items, UILogWindowController.ChangingChatStatus status)
        {

            stampEmotionScrollView.ClearItems();
            _buttonList.Clear();

            currentScrollNormalizedPositionX = 0f;
            selectingButton = null;

            // Allows one item width per id, so 7 ids give 980, and returns the view to the left
            // end.
            stampEmotionScrollView.SetContentSize(ScrollAreaHeight * items.Length, 140);
            stampEmotionScrollView.SetScrollNormalizedPosition(new Vector2(0, 0));
            // The pool always gets five items; when there are fewer ids, the extra items are
            // created but UpdateItem never fills them.
            for (int i = 0; i < showMenuNum; i++)
            {
                LegacyUIStampEmotionItem item = null;
                item = new LegacyUIStampEmotionItem(_uiCanvas, stampEmotionScrollView.GetContentRectTransform());
                stampEmotionScrollView.AddItem(item);
                _buttonList.Add(item);
            }

            // 更新
            switch (status)
            {
                case UILogWindowController.ChangingChatStatus.Stamp:
                    stampEmotionScrollView.Init(activeStampIDAry.Length, 1);
                    break;
                case UILogWindowController.ChangingChatStatus.Emotion:
                    stampEmotionScrollView.Init(actiiveEmotionIDAry.Length, 1);
                    break;
            }

            for (int i = 0; i < showMenuNum; i++)
            {
                // Maps data index i to a pool slot by wrapping the view's start index over the
                // pool; with a start index of 0, id i goes into slot i.
                int index = (stampEmotionScrollView.GetStartIndex() + i) % 5;
                UpdateItem(index, i);
            }

            // Gives the scrollbar the view and content widths so that its range matches the new
            // content.
            itemScrollBar.SetScrollAreaSize(stampEmotionScrollView.GetSize().x, stampEmotionScrollView.GetContentSize().x);
        }

        /// <summary>
        /// Puts the id at allIndex of the current mode's list into pool slot showIndex and loads
        /// its icon file through the shared resource manager. An index past the end of the list
        /// leaves the slot untouched, and showIndex must be below the pool size.
        /// </summary>
        public void UpdateItem(int showIndex, int allIndex)
        {
            switch (status)
            {
                case UILogWindowController.ChangingChatStatus.Stamp:
                    if (allIndex < activeStampIDAry.Length)
                    {
                        LegacyUIStampEmotionItem itemObject = _buttonList[showIndex];
                        int stampId = activeStampIDAry[allIndex];
                        // The GetById result is used directly, so every active id must exist in
                        // the master table.
                        StampData data = GlobalData.masterStampData.GetById(stampId);

                        itemObject.SetData(data.id, UILogWindowController.ChangingChatStatus.Stamp, data.fileName, uiResourceManager);
                    }
                    break;
                case UILogWindowController.ChangingChatStatus.Emotion:
                    if (allIndex < actiiveEmotionIDAry.Length)
                    {
                        LegacyUIStampEmotionItem itemObject = _buttonList[showIndex];
                        int emotionId = actiiveEmotionIDAry[allIndex];
                        EmotionData data = GlobalData.masterEmotionData.GetById(emotionId);
                        itemObject.SetData(data.id, UILogWindowController.ChangingChatStatus.Emotion, data.iconFileName, uiResourceManager);
                    }
                    break;
            }
        }

        /// <summary>
        /// Clears the table items, releases every icon loaded through uiResourceManager, then
        /// destroys this object at once.
        /// </summary>
        public void Destroy()
        {
            stampEmotionScrollView.ClearItems();
            uiResourceManager.deleteAll();
            DestroyImmediate(this.gameObject);
        }

    }
}
