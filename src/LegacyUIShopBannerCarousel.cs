/*
 * Shows shop banners in a horizontal carousel that reuses two item views across any number of
 * banners. UpdateItemList keeps the master records valid at a given time, or one placeholder
 * banner if none are, and CreateList binds the data to the views. Each Update lets the items
 * finish image loads and, when there is more than one banner, runs a timer. After five idle
 * seconds the content auto-scrolls one page, and a drag snaps to the neighbouring page, both
 * animated over 0.2 seconds. A press pauses the timer, and a release without a drag reports the
 * tapped banner through pointerUpCallBack. CreateObjects must run before every other member, and
 * Destroy is the last call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro
{
    public class LegacyUIShopBannerCarousel : LegacyUITableViewListener
    {
        public delegate void OnPointerUpCallBack(UIShopBannerCarouselItemData data);

        /// <summary>
        /// The viewport is exactly one item wide, so at most two views are visible at once while
        /// scrolling, and two views are enough.
        /// </summary>
        private const int ShowMenuNum = 2;
        private const float AutoScrollDuration = 5.0f;
        private const float ScrollDuration = 0.2f;

        /// <summary>
        /// Receives the data of the tapped banner; when it is null, taps are ignored.
        /// </summary>
        public OnPointerUpCallBack pointerUpCallBack;

        private LegacyUITableView _scrollArea;
        private RectTransform _rectTransform;
        private List<LegacyUIShopBannerCarouselItem> _itemList = new List<LegacyUIShopBannerCarouselItem>();
        private List<UIShopBannerCarouselItemData> _dataList = new List<UIShopBannerCarouselItemData>();

        private SaveData _saveData;
        /// <summary>
        /// Serves two purposes: it counts idle time toward auto-scroll, and it counts elapsed time
        /// of a running scroll animation.
        /// </summary>
        private float _updateTime;
		private Vector2 _startPos;
		private Vector2 _targetPos;
        private bool _autoScroll;
        private bool _pointerDown;
        /// <summary>
        /// Shared by every item for texture loading and released in Destroy.
        /// </summary>
        private UIResourceManager _uiResourceManager = new UIResourceManager(3);

        public LegacyUIShopBannerCarousel(SaveData saveData)
        {
            _saveData = saveData;
        }

        public void CreateObjects(RectTransform parent, LegacyUICreator uiCreator)
        {
            GameObject res = uiCreator.CreateTableView();
            res.transform.SetParent(parent, false);
            _rectTransform = res.transform as RectTransform;
            _rectTransform.SetAnchor(RectTransformAnchor.LeftCenter);

            _scrollArea = res.GetComponent<LegacyUITableView>();
            _scrollArea.SetScrollDirection(LegacyUITableView.ScrollDirection.Horizontal);
            _scrollArea.SetItemSize(LegacyUIShopBannerCarouselItem.Width, LegacyUIShopBannerCarouselItem.Height);
            // Viewport size equals one item, so each page shows exactly one banner.
            _scrollArea.SetSize
            (
                (float)LegacyUIShopBannerCarouselItem.Width,
                (float)LegacyUIShopBannerCarouselItem.Height
            );
            _scrollArea.SetTableViewListener(this);
            _scrollArea.SetReuse(true);
            // OnPointerUp tells drags from taps by e.dragging, so it relies on a pointer-up being
            // sent when a drag ends.
            _scrollArea.SetDragEndSendPointerUpCallback(true);
            // Without inertia the content stops where it was released, and the snap animation
            // starts from there.
            _scrollArea.SetInertiaEnabled(false);

            CreateMenuItems(ShowMenuNum, uiCreator);
        }

        public void Destroy()
        {
            _scrollArea.ClearItems();
            if (_rectTransform != null)
            {
                UnityEngine.Object.DestroyImmediate(_rectTransform.gameObject);
                _rectTransform = null;
            }

            if (_uiResourceManager != null)
            {
                _uiResourceManager.deleteAll();
                _uiResourceManager = null;
            }
        }

        /// <summary>
        /// Items still loading are polled every frame. Carousel motion runs only with two or more
        /// banners, so a single banner never moves.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < _itemList.Count; i++)
            {
                LegacyUIShopBannerCarouselItem item = _itemList[i];
                if (item.IsActive())
                {
                    item.Update();
                }
            }

            if (_dataList.Count > 1)
            {
                UpdateCarousel();
            }
        }

        /// <summary>
        /// Records are kept only when targetTime lies within their interval. With none left, a
        /// Gacha placeholder with ids 0 is shown, and its item loads the image path without an id
        /// suffix.
        /// </summary>
        public void UpdateItemList(MasterShopBannerData masterShopBannerData, long targetTime)
        {
            _dataList.Clear();
            ShopBannerData data;
            for (int i = 0; i < masterShopBannerData.records.Length; i++)
            {
                data = masterShopBannerData.records[i];
                if (data.IsInnerInterval(targetTime))
                {
                    _dataList.Add(new UIShopBannerCarouselItemData(data.bannerCategory, data.viewId, data.bannerId));
                }
            }

            // データが1件以下の際はスライドさせない
            if (_dataList.Count > 1)
            {
                // Unrestricted movement lets the content be scrolled and auto-scrolled to the next
                // page.
                _scrollArea.SetMovementType(ScrollRect.MovementType.Unrestricted);
            }
            else
            {
                if (_dataList.Count == 0)
                {
                    _dataList.Add(new UIShopBannerCarouselItemData(ShopBannerCategory.Gacha, 0, 0));
                }
                _scrollArea.SetMovementType(ScrollRect.MovementType.Clamped);
            }

            CreateList();
        }

        /// <summary>
        /// Only the first view is built from scratch; later ones are clones of its GameObject
        /// rebound through Duplicate, so they share its child layout.
        /// </summary>
        private void CreateMenuItems(int num, LegacyUICreator uiCreator)
        {
            _scrollArea.ClearItems();
            _itemList.Clear();

            RectTransform parent = _scrollArea.GetContentRectTransform();
            for (int i = 0; i < num; i++)
            {
                LegacyUIShopBannerCarouselItem item;
                if (i < 1)
                {
                    item = new LegacyUIShopBannerCarouselItem(parent, _uiResourceManager);
                    item.CreateObjects(uiCreator);
                }
                else // 複製
                {
                    GameObject res = GameObject.Instantiate(_itemList[0].gameObject);
                    item = new LegacyUIShopBannerCarouselItem(_uiResourceManager);
                    item.Duplicate(parent, res);
                }

                _scrollArea.AddItem(item);
                _itemList.Add(item);
            }
        }

        public void SetColor(Color baseColor)
        {
            for (int i = 0; i < _itemList.Count; i++)
            {
                LegacyUIShopBannerCarouselItem item = _itemList[i];
                item.SetColor(baseColor);
            }
        }

        /// <summary>
        /// Jumps without animation, cancels any running scroll, and restarts the five-second idle
        /// countdown. For example, index 2 puts the content at x = -512.
        /// </summary>
        public void MoveByIndex(int index)
        {
            _autoScroll = false;
            _updateTime = 0.0f;
            Vector2 pos = CalcTargetPosition(index);
            _scrollArea.SetScrollPosition(pos.x, pos.y);
        }

        // Show Panel.
        void CreateList()
        {
            // Binds at most two data entries; with one banner the loop stops after the first view.
            _scrollArea.Init(_dataList.Count, 1);
            for (int i = 0; i < ShowMenuNum; i++)
            {
                if (i >= _dataList.Count)
                {
                    break;
                }

                int allIndex = i;
                // Maps a position to one of the two view slots. With start index 0, i = 1 binds
                // data 1 to view 1; with start index 1, i = 1 binds data 1 to view 0.
                int startIndex = (_scrollArea.GetStartIndex() + i) % ShowMenuNum;
                UpdateItem(startIndex, allIndex);
            }
        }

        /// <summary>
        /// startIndex selects a view slot (0 or 1) and allIndex selects a data entry; both must be
        /// in range of their lists.
        /// </summary>
        public void UpdateItem(int startIndex, int allIndex)
        {
            LegacyUIShopBannerCarouselItem item = _itemList[startIndex];
            UIShopBannerCarouselItemData data = _dataList[allIndex];
            item.SetData(data, _saveData);
        }

        public void SetActive(bool b)
        {
            // Clearing the press flag on hide keeps the timer from staying paused if the carousel
            // is hidden mid-press.
            if (!b)
            {
                _pointerDown = false;
            }
            _rectTransform.gameObject.SetActive(b);
        }

        public bool IsActive()
        {
            return _rectTransform.gameObject.activeSelf;
        }

        public RectTransform GetRectTransform()
        {
            return _rectTransform;
        }

        public void SetPosition(float x, float y)
        {
            _rectTransform.anchoredPosition = new Vector2(x, y);
        }

        public Vector2 GetSize()
        {
            return _rectTransform.sizeDelta;
        }

        public void SetEnableControl(bool b)
        {
            _scrollArea.SetEnableControl(b);
        }

        public bool GetEnableControl()
        {
            return _scrollArea.GetEnableControl();
        }

        // TableView Listener
        public void OnPointerDown(PointerEventData e, int viewIndex)
        {
            _pointerDown = true;
        }

        public void OnPointerUp(PointerEventData e, int viewIndex)
        {
            // A release with no matching press is ignored, and the flag is cleared so the next
            // frame's timer resumes.
            if (_pointerDown)
            {
                _pointerDown = false;
                if (e.dragging)
                {
                    OnCarouselEndDrag(e);
                }
                else
                {
                    // Hit-tests only active views, and the break reports at most one banner per
                    // tap.
                    for (int i = 0; i < _itemList.Count; i++)
                    {
                        LegacyUIShopBannerCarouselItem item = _itemList[i];
                        if (!item.IsActive())
                        {
                            continue;
                        }

                        if (item.GetPushedButtonFlag(e))
                        {
                            if (pointerUpCallBack != null)
                            {
                                pointerUpCallBack(item.data);
                            }
                            break;
                        }
                    }
                }
            }
        }


        // Animation
        private void StartScroll(int index)
        {
            // Starting from the content's current position lets a drag-release animate smoothly
            // from wherever the finger left it.
            RectTransform contents = _scrollArea.GetContentRectTransform();
			_startPos = contents.anchoredPosition;
            _targetPos = CalcTargetPosition(index);
            _autoScroll = true;
            // Resetting the timer also restarts the idle countdown once the animation finishes.
            _updateTime = 0.0f;
        }

        private void UpdateScroll()
        {
            // アニメーション
            float t = Mathf.Clamp(_updateTime / ScrollDuration, 0.0f, 1.0f);
            Vector2 pos = Vector2.Lerp(_startPos, _targetPos, EaseHelper.QuadEaseOut(t));
            _scrollArea.SetScrollPosition(pos.x, pos.y);
        }

        private Vector2 CalcTargetPosition(int index)
        {
            RectTransform contents = _scrollArea.GetContentRectTransform();
            // Pages are one item width apart to the left: index 3 gives x = -768, and the current
            // y is kept.
            return new Vector2((index * -LegacyUIShopBannerCarouselItem.Width), contents.anchoredPosition.y);
        }

        private int GetCurrentIndex()
        {
            RectTransform contents = _scrollArea.GetContentRectTransform();
            // Truncates toward zero, so x = -300 gives 300 / 256 ≈ 1.17, which becomes page 1.
            return (int)(contents.anchoredPosition.x / -LegacyUIShopBannerCarouselItem.Width);
        }


        private void OnCarouselEndDrag(PointerEventData e)
        {
            RectTransform contents = _scrollArea.GetContentRectTransform();
            // A fractional page index; for example x = -300 gives about 1.17.
            float index = contents.anchoredPosition.x / -LegacyUIShopBannerCarouselItem.Width;
            int dirCalc, nextIndex;
            // ドラッグ時は自分で値を計算して出す.
            if ((e.pressPosition.x - e.position.x) > 0.0f)
            {
                dirCalc = 1;
                nextIndex = Mathf.FloorToInt(index);
            }
            else
            {
                dirCalc = -1;
                nextIndex = Mathf.CeilToInt(index);
            }

            // A release with no horizontal movement takes the rightward branch, so from exactly
            // page 1 it goes to ceil 1 − 1 = page 0.
            StartScroll(nextIndex + dirCalc);
        }

        private void UpdateCarousel()
        {
            // Time does not advance while pressed, so holding a banner both pauses and delays
            // auto-scroll.
            if (!_pointerDown)
            {
                _updateTime += Time.deltaTime;
                if (!_autoScroll)
                {
                    // 一定時間で自動スクロール.
                    if (_updateTime > AutoScrollDuration)
                    {
                        StartScroll(GetCurrentIndex() + 1);
                    }
                }
                else
                {
                    // The position is applied before the end check, so the final frame lands
                    // exactly on the target.
                    UpdateScroll();
                    if (_updateTime >= ScrollDuration)
                    {
                        _autoScroll = false;
                        _updateTime = 0.0f;
                    }
                }
            }
        }
    }
}
