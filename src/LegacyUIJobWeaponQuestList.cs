/*
 * Shows a sliding window with a scrollable list of job weapon quests of one type, built from
 * master quest records and the player's save data. The constructor creates the animated container,
 * the window and the scroll area, then five row views that the scroll area reuses. UpdateList
 * picks the quests, hands them to the scroll area and shows their count. Each bound row is filled
 * through UpdateItem, Update keeps pending row icons loading, and releasing the pointer over a
 * row's button passes that row's data to pointerUpCallBack.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
    public class LegacyUIJobWeaponQuestList : IUIAnimationLoop, LegacyUITableViewListener
    {
        public const int Width = 552;
        public const int Height = 636;
        
        public const int ScrollAreaWidth = 512;
        public const int ScrollAreaHeight = 512;

        /// <summary>
        /// Number of row views built; with reuse on, these few views serve any number of quests.
        /// </summary>
        private const int ItemNum = 5;
        
        /// <summary>
        /// Job level at or above which a quest's level condition counts as met.
        /// </summary>
        private const int JobLevelMax = 70;

        /// <summary>
        /// None and Num match no filter, so UpdateList with them shows an empty list.
        /// </summary>
        public enum ListType
        {
            None = 0,
            Build = 1,
            Awake = 2,
            
            Num,
        }

        private ListType _type;
        
        private JobWeaponMenuContext _context;
        
        public delegate void OnPointerUpCallBack(UIJobWeaponQuestData data);

        private LegacyUIListBase<UIJobWeaponQuestData, LegacyUIJobWeaponQuestItem> _scrollArea;

        //==============================================
        //アニメーションコントロール
        //==============================================
        private LegacyUIAnimationObjectNew _animObject;
        private LegacyUIMenuWindow _window;

        private LegacyUICreator _uiCreator;
        private UICanvas _uiCanvas;

        public OnPointerUpCallBack pointerUpCallBack;

        /// <summary>
        /// Set when an open or close animation starts, cleared once animationEndCallBack has been
        /// called for it.
        /// </summary>
        private bool _isRequestAnimation;
        
        public delegate void OnAnimationEndCallBack();

        public OnAnimationEndCallBack animationEndCallBack;

        private UIResourceManager _uiResourceManager = new UIResourceManager(10);
        
        public LegacyUIJobWeaponQuestList(UICanvas uiCanvas, LegacyUICreator uiCreator, JobWeaponMenuContext inContext)
        {
            _uiCanvas = uiCanvas;
            _context = inContext;
            _uiCreator = uiCreator;
            
            //==============================================
            //アニメーションコントロール
            //==============================================
            _animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "QuestList");
            _animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromLeft);
            _animObject.SetAnchor(RectTransformAnchor.Center);
            _animObject.SetActive(false);

            _animObject.SetLoopObject(this);

            // The window and scroll area are parented under the animated object, so they slide
            // together.
            var animParent = _animObject.GetTransform();
            
            _window = new LegacyUIMenuWindow(animParent, uiCreator);
            _window.SetTitle("TODO:window");
            
            //内部にメニューリストをつくる
            _scrollArea = new LegacyUIListBase<UIJobWeaponQuestData, LegacyUIJobWeaponQuestItem>(animParent, "ScrollArea");
            // The row class's height sets the spacing between rows at 136 units inside a 512 x 512
            // viewport.
            _scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, ScrollAreaWidth, LegacyUIJobWeaponQuestItem.Height, ScrollAreaWidth, ScrollAreaHeight, this, uiCreator);
            // The scroll area calls UpdateItem whenever it binds a row view to a data index.
            _scrollArea.updateItemCallBack = UpdateItem;
            _scrollArea.SetReuse(true);

            // Row views are built once here; later data changes only rebind them.
            CreateMenuItem(ItemNum);
            
            SetSize(Width, Height);
        }

        /// <summary>
        /// Each part is destroyed once and then nulled, so a second call does nothing.
        /// </summary>
        public void Destroy()
        {
            if (_scrollArea != null) {
                _scrollArea.Destroy ();
                _scrollArea = null;
            }

            //==============================================
            //アニメーションコントロール
            //==============================================
            if (_animObject != null) {
                _animObject.Destroy ();
                _animObject = null;
            }
        }

        /// <summary>
        /// Advances the scroll area, then retries icon loads for visible rows whose icons weren't
        /// ready when they were bound.
        /// </summary>
        public void Update()
        {
            _scrollArea.Update();

            for (int i = 0; i < _scrollArea.GetItemCount(); i++)
            {
                var item = _scrollArea.GetItem(i);
                if (item.IsActive())
                {
                    item.UpdateJobIcon();
                }
            }
        }

        /// <summary>
        /// Replaces the list contents with the quests of the given type; for example, Build with
        /// three qualifying quests sets the window count to "3".
        /// </summary>
        public void UpdateList(ListType type)
        {
            _type = type;
            
            List<UIJobWeaponQuestData> listData = GetQuestDataList(_type);
            
            _scrollArea.SetData(listData);
            InitList();
            
            _window.SetCount(_scrollArea.GetDataCount().ToString());
        }
        
        //UIScrollAreaへの登録
        private void InitList()
        {
            // Reinitializes the list for the new data and supplies the text to show when there are
            // no entries.
            _scrollArea.InitList();
            _scrollArea.ShowEmptyText("TODO:データがありません", _uiCreator);
        }
        
        /// <summary>
        /// Builds num row views: the first from scratch, the rest as clones of it. Row 0 must be
        /// added to the scroll area before any cloning, since each clone copies GetItem(0)'s
        /// GameObject; Duplicate then rewires the clone by child order.
        /// </summary>
        private void CreateMenuItem(int num)
        {
            _scrollArea.CreateMenuItems(num);

            RectTransform content = _scrollArea.GetContentRectTransform ();

            for (int i = 0; i < num; i++) {
                LegacyUIJobWeaponQuestItem item;

                if (i < 1) {
                    item = new LegacyUIJobWeaponQuestItem (content, _context.messageResource);
                    item.CreateObjects (_uiCreator);
                } else {
                    var obj = GameObject.Instantiate(_scrollArea.GetItem(0).gameObject);
                    item = new LegacyUIJobWeaponQuestItem (_context.messageResource);
                    item.Duplicate (content, obj);
                }
                
                _scrollArea.AddScrollItem (item);

            }
        }

        public void SetSize(float width, float height)
        {
            _animObject.SetSize(width, height);
            _window.SetSize(width, height);
        }

        public void SetEnableControl(bool b)
        {
            _scrollArea.SetEnableControl(b);
        }

        public void LocateObjects()
        {
            // Positions the window relative to the canvas's bottom-left corner.
            float leftX = _uiCanvas.getCoords().getLeftX();
            float bottomY = _uiCanvas.getCoords().getBottomY();

            float offset = 160f;
            float paddingX = 16f;
            
            float x = leftX + offset - paddingX;
            
            // The object is center-anchored, so half the size is added: x = leftX + 144 + 276 =
            // leftX + 420 and y = bottomY + 318 - 2 = bottomY + 316.
            _animObject.SetPosition(x + Width*0.5f, bottomY + Height*0.5f - 2f);
        }
        
        private List<UIJobWeaponQuestData> GetQuestDataList(ListType type)
        {
            var listData = new List<UIJobWeaponQuestData>();
            
            switch (type)
            {
                case ListType.Build:
                    listData = FilterQuestByBuildup();
                    break;
                
                case ListType.Awake:
                    listData = FilterQuestByAwake();
                    break;
            }

            return listData;
        }

        /// <summary>
        /// Collects Buildup quests whose job has a status in the save data; quests without one are
        /// skipped. Each entry records whether its job is the current one, is at the level cap and
        /// has its job weapon, and whether its quest id is in offer slot 0.
        /// </summary>
        private List<UIJobWeaponQuestData> FilterQuestByBuildup()
        {
            var result = new List<UIJobWeaponQuestData>();
            
            var questDataList = _context.masterDatas.masterJobWeaponQuestData;
            for (int i = 0; i < questDataList.records.Length; i++)
            {
                var questData = questDataList.records[i];
                if (questData.questType == JobWeaponQuestData.QuestType.Buildup)
                {
                    var jobStatus = _context.saveData.GetPlayer().status.jobData.GetJobStatus(questData.id);
                    if (jobStatus == null)
                    {
                        //あれ・・これはまずい・・
                        continue;
                    }
                    
                    var data = new UIJobWeaponQuestData();
                    data.questData = questData;
                    
                    data.isCurrrentJob = false;
                    data.isJobLevelMax = false;
                    data.isWeaponHave = false;
                    data.isOffer = false;
                    
                    if (jobStatus.jobId == _context.saveData.GetPlayer().status.growth.jobId)
                    {
                        data.isCurrrentJob = true;
                    }

                    if (jobStatus.jobLv >= JobLevelMax)
                    {
                        data.isJobLevelMax = true;
                    }
                    
                    if (_context.jobWeaponDataList.GetJobWeaponItemDatabyJobId(jobStatus.jobId).isHave)
                    {
                        data.isWeaponHave = true;
                    }

                    // Buildup quests use offer slot 0; Awake quests use slot 1.
                    if (_context.saveData.offerJobWeaponQuestsId[0] == questData.questId)
                    {
                        data.isOffer = true;
                    }
                    
                    result.Add(data);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Works like FilterQuestByBuildup for Awake quests, with two differences: the weapon
        /// condition is met when the job's weapon is at master level 4, and the offer slot is index
        /// 1.
        /// </summary>
        private List<UIJobWeaponQuestData> FilterQuestByAwake()
        {
            var result = new List<UIJobWeaponQuestData>();
            
            var questDataList = _context.masterDatas.masterJobWeaponQuestData;
            for (int i = 0; i < questDataList.records.Length; i++)
            {
                var questData = questDataList.records[i];
                if (questData.questType == JobWeaponQuestData.QuestType.Awake)
                {
                    var jobStatus = _context.saveData.GetPlayer().status.jobData.GetJobStatus(questData.id);
                    if (jobStatus == null)
                    {
                        //あれ・・これはまずい・・
                        continue;
                    }
                    
                    var data = new UIJobWeaponQuestData();
                    data.questData = questData;
                    
                    data.isCurrrentJob = false;
                    data.isJobLevelMax = false;
                    data.isWeaponHave = false;
                    
                    if (jobStatus.jobId == _context.saveData.GetPlayer().status.growth.jobId)
                    {
                        data.isCurrrentJob = true;
                    }

                    if (jobStatus.jobLv >= JobLevelMax)
                    {
                        data.isJobLevelMax = true;
                    }
                    
                    var jobWeapon = _context.jobWeaponDataList.GetJobWeaponItemDatabyJobId(jobStatus.jobId);
                    // Looks the job's weapon up in master data by its id to read its level.
                    var weaponData = _context.masterDatas.masterJobWeaponItemData.GetById(jobWeapon.masterData.id);
                    
                    if (weaponData.level == 4)
                    {
                        data.isWeaponHave = true;
                    }

                    if (_context.saveData.offerJobWeaponQuestsId[1] == questData.questId)
                    {
                        data.isOffer = true;
                    }
                    
                    result.Add(data);
                }
            }
            return result;
        }

        /// <summary>
        /// showIndex picks the reused row view, and allIndex picks the data entry it now shows.
        /// </summary>
        public void UpdateItem (int showIndex, int allIndex)
        {
            var item = _scrollArea.GetItem(showIndex);
            var data = _scrollArea.GetData(allIndex);
            item.SetData(data, _context, _uiResourceManager);
        }
        
        public void OnPointerDown (PointerEventData e, int viewIndex)
        {
            
        }

        /// <summary>
        /// The release is tested against every row's button rather than through viewIndex, and the
        /// first active row hit sends its data to the callback. The sound plays whenever a button
        /// was hit, even with no callback set.
        /// </summary>
        public void OnPointerUp (PointerEventData e, int viewIndex)
        {
            var itemIndex = -1;
            for (int index = 0; index < _scrollArea.GetItemCount(); index++)
            {
                var item = _scrollArea.GetItem(index);
                if (item.IsActive() && item.GetPushedFlag(e))
                {
                    if(pointerUpCallBack != null) {
                        pointerUpCallBack.Invoke(item.data);
                    }
                    itemIndex = index;
                    break;
                }
            }

            if(itemIndex != -1) {
                SoundManager.PlaySE(1004);
            }
        }
        
        public bool IsAnimation()
        {
            return _animObject.IsAnimation();
        }

        public bool IsOpen()
        {
            return _animObject.IsOpen();
        }

        public void StartOpenAnimation()
        {
            _isRequestAnimation = true;
            _animObject.StartOpenAnimation();
        }

        public void StartCloseAnimation()
        {
            _isRequestAnimation = true;
            _animObject.StartCloseAnimation();
        }

        /// <summary>
        /// Calls animationEndCallBack once after a requested open or close animation has finished,
        /// then clears the request so later calls don't repeat it; t is passed on to the scroll
        /// area either way.
        /// </summary>
        public void UpdateLoopAnimation(float t)
        {
            //アニメーション終了バック呼ぶ
            if (_isRequestAnimation && !_animObject.IsAnimation())
            {
                if (animationEndCallBack != null)
                {
                    animationEndCallBack();
                }
                _isRequestAnimation = false;
            }

            _scrollArea.UpdateLoopAnimation(t);
        }
    }
}
