/*
 * Builds a vertical scrolling list of weapon status rows and fills in their values. The
 * constructor makes the scroll area and 8 reusable row views, then adds 15 labelled data rows
 * whose values start at 0. UpdateList writes a weapon's values into those 15 rows in the same
 * order and re-initializes the list. UpdateItem, registered as the scroll area's item callback,
 * copies the data row at allIndex into the view at showIndex, so 8 views can show all 15 rows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro
{
    public class LegacyUIJobWeaponStatusItemList : LegacyUITableViewListener
    {
        public const int Width = 240;
        public const int Height = 210;
        private const int ScrollAreaWidth = 240;
        private const int ScrollAreaHeight = 210;
        /// <summary>
        /// Number of row views created, fewer than the 15 data rows, which relies on reuse being
        /// enabled.
        /// </summary>
        private const int ItemNum = 8;

        private JobWeaponMenuContext _context;
        private LegacyUICreator _uiCreator;

        private LegacyUIListBase<UIJobWeaponStatusData, LegacyUIJobWeaponStatusItem> _scrollArea;
        private UIJobWeaponItemData _data;

        public LegacyUIJobWeaponStatusItemList(RectTransform parent, JobWeaponMenuContext inContext, LegacyUICreator uiCreator)
        {
            _context = inContext;
            _uiCreator = uiCreator;

            _scrollArea = new LegacyUIListBase<UIJobWeaponStatusData, LegacyUIJobWeaponStatusItem>(parent, "StatusList");
            _scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, ScrollAreaWidth, 30, ScrollAreaWidth, ScrollAreaHeight, this, uiCreator);
            _scrollArea.SetAnchor(RectTransformAnchor.BottomLeft);
            _scrollArea.SetPosition(-171, -170);
            _scrollArea.updateItemCallBack = UpdateItem;
            // With reuse on, the scroll area recycles the 8 views and refills them through
            // UpdateItem.
            _scrollArea.SetReuse(true);

            CreateMenuItems(ItemNum);
            CreateData();
        }

        public void Destroy()
        {
            // The null check and reset make a second Destroy harmless; other methods dereference
            // _scrollArea, so they throw after Destroy.
            if (_scrollArea != null)
            {
                _scrollArea.Destroy();
                _scrollArea = null;
            }
        }

        public void Update()
        {
            _scrollArea.Update();
        }

        public void UpdateLoopAnimation(float t)
        {
            _scrollArea.UpdateLoopAnimation(t);
        }

        public void SetActive(bool b)
        {
            _scrollArea.SetActive(b);
        }

        public void SetPosition(float x, float y)
        {
            _scrollArea.SetPosition(x, y);
        }

        public Vector2 GetSize()
        {
            return _scrollArea.GetSize();
        }

        private void CreateMenuItems(int num)
        {
            _scrollArea.CreateMenuItems(num);

            RectTransform content = _scrollArea.GetContentRectTransform();
            for (int i = 0; i < num; ++i)
            {
                LegacyUIJobWeaponStatusItem cpt;
                // Only view 0 is built from scratch; views 1 to 7 are clones of view 0's
                // GameObject, so view 0 must be added before the loop reaches i = 1.
                if (i < 1)
                {
                    cpt = new LegacyUIJobWeaponStatusItem(content);
                    cpt.CreateObjects(_uiCreator);
                }
                else
                {
                    GameObject obj = GameObject.Instantiate(_scrollArea.GetItem(0).gameObject);
                    cpt = new LegacyUIJobWeaponStatusItem();
                    cpt.Duplicate(content, obj);
                }

                _scrollArea.AddScrollItem(cpt);
            }
        }

        private void InitList()
        {
            _scrollArea.InitList();

            // Runs after InitList, passing an empty string as the empty-list text.
            _scrollArea.ShowEmptyText(string.Empty, _uiCreator);
        }

        private void CreateData()
        {

            // The order of these rows sets the indices 0 to 14 that UpdateList writes to, so any
            // reordering must match there.
            int index = 0;
            var messageResource = _context.messageResource;
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.blacksmithMessage.GetMessage(13), 0));
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.blacksmithMessage.GetMessage(14), 0));
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.blacksmithMessage.GetMessage(15), 0));
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.blacksmithMessage.GetMessage(16), 0));
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.blacksmithMessage.GetMessage(32), 0));
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.blacksmithMessage.GetMessage(17), 0));
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.blacksmithMessage.GetMessage(33), 0));
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.statusMenuMessage.GetMessage(3109), 0));
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.statusMenuMessage.GetMessage(3110), 0));
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.statusMenuMessage.GetMessage(3112), 0));
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.statusMenuMessage.GetMessage(3111), 0));
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.statusMenuMessage.GetMessage(3113), 0));
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.statusMenuMessage.GetMessage(3114), 0));
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.statusMenuMessage.GetMessage(3116), 0));
            _scrollArea.AddData(new UIJobWeaponStatusData(index++, messageResource.statusMenuMessage.GetMessage(3115), 0));
        }

        public void UpdateList(UIJobWeaponItemData inData, MasterDatas masterData)
        {
            _data = inData;

            // Level-up equipment parameters supply rows 2 to 6, and the rarity entry for the
            // weapon's rareRank supplies row 1.
            CharacterStatusEquipParameter baseParam = CharacterStatusUtil.GetEquipLevelupState(_data.uniqueData, masterData);
            RarityBaseData rareBaseData = masterData.masterRarityBaseData.GetById(_data.masterData.rareRank);

            int index = 0;
            // Row 0 gets buildup, row 1 the maximum item level for overLimit, rows 2 to 6 the main
            // stats, rows 7 to 10 the attack elements and rows 11 to 14 the defense elements, each
            // in fire, water, earth, wind order.
            _scrollArea.GetData(index++).baseValue = _data.uniqueData.buildup;
            _scrollArea.GetData(index++).baseValue = rareBaseData.GetItemLevelMax(_data.uniqueData.overLimit);
            _scrollArea.GetData(index++).baseValue = baseParam.maxHitPoint;
            _scrollArea.GetData(index++).baseValue = baseParam.attack;
            _scrollArea.GetData(index++).baseValue = baseParam.magicAttack;
            _scrollArea.GetData(index++).baseValue = baseParam.defense;
            _scrollArea.GetData(index++).baseValue = baseParam.magicDefense;
            _scrollArea.GetData(index++).baseValue = baseParam.attackElemental.fire;
            _scrollArea.GetData(index++).baseValue = baseParam.attackElemental.water;
            _scrollArea.GetData(index++).baseValue = baseParam.attackElemental.earth;
            _scrollArea.GetData(index++).baseValue = baseParam.attackElemental.wind;
            _scrollArea.GetData(index++).baseValue = baseParam.defenseElemental.fire;
            _scrollArea.GetData(index++).baseValue = baseParam.defenseElemental.water;
            _scrollArea.GetData(index++).baseValue = baseParam.defenseElemental.earth;
            _scrollArea.GetData(index++).baseValue = baseParam.defenseElemental.wind;
            // Re-initializing after the writes makes the visible views show the new values.
            InitList();
        }

        public void SetPrevScrollPosition()
        {
            _scrollArea.SetPrevScrollPosition();
        }

        public void SetScrollPosition(float y)
        {
            _scrollArea.SetScrollPosition(0, y);
        }

        public void SetEnableControl(bool b)
        {
            _scrollArea.SetEnableControl(b);
        }

        // アイテムに表示されるデータを更新するコールバック
        public void UpdateItem(int showIndex, int allIndex)
        {
            // showIndex selects one of the 8 views and allIndex one of the 15 data rows; for
            // example, view 2 may be asked to show row 10.
            LegacyUIJobWeaponStatusItem item = _scrollArea.GetItem(showIndex);
            UIJobWeaponStatusData data = _scrollArea.GetData(allIndex);
            item.SetData(data);
        }

        /// <summary>
        /// Pointer presses on status rows do nothing in this list.
        /// </summary>
        public void OnPointerDown(PointerEventData e, int viewIndex)
        {

        }

        /// <summary>
        /// Pointer releases on status rows also do nothing.
        /// </summary>
        public void OnPointerUp(PointerEventData e, int viewIndex)
        {

        }
    }
}
