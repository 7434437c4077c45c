/*
 * Shows a sliding window that lists ability groups A, B and C in a vertical scroll list, with a
 * back button and an instruction text. The constructor builds the window, button and scroll area,
 * creates the row objects, then loads the three groups. The scroll list calls UpdateItem to bind a
 * group to a row and forwards pointer events here. A release on a row's button plays a sound and
 * passes that row's group to pointerUpCallBack, and the owner drives Update, placement and the
 * open/close animations.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace Briletro
{
    public class LegacyUIJobWeaponAbilityGroupItemList : LegacyUITableViewListener
    {
        /// <summary>
        /// The 512-wide scroll area plus 40.
        /// </summary>
        public const int Width = 512 + 40;
        public const int Height = 636;

        public const int ScrollAreaWidth = 512;
        public const int ScrollAreaHeight = 412;

        /// <summary>
        /// Receives the group of the row whose button was released.
        /// </summary>
        public delegate void OnPointerUpCallBack(JobWeaponAbilityGroup group);

        /// <summary>
        /// Number of row objects created up front, independent of the three groups.
        /// </summary>
        private const int ItemNum = 5;
        /// <summary>
        /// Index of the back button in the window's button array; ButtonIndexMax is that array's
        /// size.
        /// </summary>
        private const int ButtonIndexBack = 0;
        private const int ButtonIndexMax = 1;

        private JobWeaponMenuContext _context;

        private LegacyUIAnimationObjectNew _animObject;
        private LegacyUIMenuWindow _window;
        private LegacyUIRawImage _windowTopUnder;
        private CustomText _description = null;

        private LegacyUIListBase<JobWeaponAbilityGroup, LegacyUIJobWeaponAbilityGroupItem> _scrollArea;

        private LegacyUICreator _uiCreator = null;
        private UICanvas _uiCanvas = null;
        public OnPointerUpCallBack pointerUpCallBack = null;

        public LegacyUIJobWeaponAbilityGroupItemList(
            UICanvas uiCanvas, LegacyUICreator uiCreator, JobWeaponMenuContext inContext)
        {
            _uiCanvas = uiCanvas;
            _context = inContext;

            _uiCreator = uiCreator;

            // Everything in the panel is parented under this object so it slides in from the left
            // as one. It starts hidden until StartOpenAnimation.
            _animObject = new LegacyUIAnimationObjectNew(_uiCanvas.canvasTransform, "JobAbilityGroup");
            _animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromLeft);
            _animObject.SetAnchor(RectTransformAnchor.Left);
            _animObject.SetActive(false);
            
            CreateWindow();
            CreateButton();

            // The scroll area steps by the row height and shows a 512x412 viewport. This object is
            // its listener for pointer events.
            _scrollArea = new LegacyUIListBase<JobWeaponAbilityGroup, LegacyUIJobWeaponAbilityGroupItem>(
                _animObject.GetTransform(), "ScrollArea");
            _scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, ScrollAreaWidth, LegacyUIJobWeaponAbilityGroupItem.Height, ScrollAreaWidth, ScrollAreaHeight, this, uiCreator);
            _scrollArea.updateItemCallBack = UpdateItem;
            _scrollArea.SetReuse(true);
            _scrollArea.SetPosition(0, -50f);
            
            // Rows must exist before UpdateList so InitList has objects to fill.
            CreateMenuItem(ItemNum);
            UpdateList();
            
            // Sized last so the window covers the full 552x636 panel.
            SetSize(Width, Height);
        }

        /// <summary>
        /// The null check makes a second call do nothing.
        /// </summary>
        public void Destroy()
        {
            if (_animObject != null)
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

        public void SetEnableControl(bool b)
        {
            _window.SetEnableControl(b);
        }

        //戻るボタンが押されたか判定
        public bool GetIsBackButtonPushedFlag()
        {
            return _window.GetButton(ButtonIndexBack).GetPushedFlag();
        }

        private void CreateWindow()
        {
            var t = _animObject.GetTransform();

            _window = new LegacyUIMenuWindow(t, _uiCreator);
            _window.SetTitle("TODO:AbilityGroup");
            
            //上デコレーション
            { 
                var resource = UIResource.getResource(UIPreset.GetCommonTexture());
                _windowTopUnder = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, _uiCreator); 
                _windowTopUnder.SetParent(_window.GetRectTransform());  
                _windowTopUnder.SetAnchor(RectTransformAnchor.Top);    
                _windowTopUnder.SetImage(resource);     
                _windowTopUnder.SetUVPixel(512, 216, 104, 64);    
                _windowTopUnder.SetNinePatchBorder(48, 32, 48, 30); 
                _windowTopUnder.SetPosition(0, -110);   
                _windowTopUnder.SetSize(552, 100);  
            }
            _description = _uiCreator.CreateText();
            _description.rectTransform.SetParent(_window.GetRectTransform(), false);
            _description.rectTransform.SetAnchor(RectTransformAnchor.Center);
            _description.alignment = TextAnchor.MiddleLeft;
            _description.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
            _description.SetFontSize(20);
            // Relative to the window centre, so -240 sits near the left edge of the 552-wide
            // window.
            _description.SetPosition(-240f, 210);
            _description.text = "TODO:付与するアビリティのグループを選択してください\n※グループ内から抽選で１つアビリティが付与されます";
        }

        private void CreateButton()
        {
            // One button in total, at index 0.
            _window.CreateButtons(ButtonIndexMax);
            _window.SetButton(ButtonIndexBack, LegacyUIMenuWindow.ButtonType.Cancel
                                          , "TODO:戻る");
            _window.SetButtonSize(ButtonIndexBack, 152);
            _window.SetButtonPosition(ButtonIndexBack, 160);
            _window.GetButton(ButtonIndexBack).SetAnchor(RectTransformAnchor.Bottom);
            // Bottom-anchored, 160 left of centre and 32 up.
            _window.GetButton(ButtonIndexBack).SetPosition(-160, 32);
        }

        /// <summary>
        /// Only row 0 is built from scratch. Later rows are Object.Instantiate copies of row 0's
        /// GameObject rebound with Duplicate, so row 0 has to be in the scroll area before the loop
        /// reaches index 1.
        /// </summary>
        private void CreateMenuItem(int num)
        {
            _scrollArea.CreateMenuItems(num);

            var content = _scrollArea.GetContentRectTransform();

            for (int loop = 0; loop < num; ++loop)
            {
                LegacyUIJobWeaponAbilityGroupItem item;

                if (loop < 1)
                {
                    item = new LegacyUIJobWeaponAbilityGroupItem(content, _context.messageResource);
                    item.CreateObjects(_uiCreator);
                }
                else
                {
                    var res = Object.Instantiate(_scrollArea.GetItem(0).gameObject);
                    item = new LegacyUIJobWeaponAbilityGroupItem(_context.messageResource);
                    item.Duplicate(content, res);
                }
                
                _scrollArea.AddScrollItem(item);
            }
        }
        
        /// <summary>
        /// The group set is fixed as A, B, C in that order.
        /// </summary>
        public void UpdateList()
        {
            List<JobWeaponAbilityGroup> abilityDataList = new List<JobWeaponAbilityGroup>();

            abilityDataList.Add(JobWeaponAbilityGroup.A);
            abilityDataList.Add(JobWeaponAbilityGroup.B);
            abilityDataList.Add(JobWeaponAbilityGroup.C);

            _scrollArea.SetData(abilityDataList);

            InitList();
        }

        private void InitList()
        {
            _scrollArea.InitList();
            _scrollArea.ShowEmptyText("TODO:データがありません", _uiCreator);
        }

        /// <summary>
        /// Pins the panel to the canvas's left and bottom edges: x = left + 144 + 276 and y =
        /// bottom + 316. For example, left -640 and bottom -360 give -220, -44.
        /// </summary>
        public void LocateObjects()
        {
            float left = _uiCanvas.getCoords().getLeftX();
            float bottom = _uiCanvas.getCoords().getBottomY();
            float w = left + 160f - 16f;
            _animObject.SetPosition(w + 276f, bottom + 318f - 2f);
        }

        /// <summary>
        /// showIndex picks the row object and allIndex the data entry, so a reused row shows
        /// whichever group is scrolled into it.
        /// </summary>
        public void UpdateItem(int showIndex, int allIndex)
        {
            var item = _scrollArea.GetItem(showIndex);
            var data = _scrollArea.GetData(allIndex);
            
            item.SetData(data, _context.abilityDataList);
        }

        public void OnPointerDown(UnityEngine.EventSystems.PointerEventData e, int viewIndex)
        {
        }

        /// <summary>
        /// Scans every row instead of using viewIndex, counting only active rows whose button
        /// contains the pointer. The sound plays even with no callback set, and the scan stops at a
        /// hit only when the callback is invoked.
        /// </summary>
        public void OnPointerUp(UnityEngine.EventSystems.PointerEventData e, int viewIndex)
        {
            for (int loop = 0, count = _scrollArea.GetItemCount(); loop < count; ++loop)
            {
                var item = _scrollArea.GetItem(loop);

                if (item.IsActive() && item.GetPushedFlag(e))
                {
                    SoundManager.PlaySE(1004);

                    if (pointerUpCallBack != null)
                    {
                        pointerUpCallBack(item.group);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Lets the owner wait for the slide animations.
        /// </summary>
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
            _animObject.StartOpenAnimation();
        }

        public void StartCloseAnimation()
        {
            _animObject.StartCloseAnimation();
        }
    }
}
