/*
 * Places view items on a fixed table of cells inside one scroll view and passes pointer releases
 * to the pressed item. Cells are indexed [row][column] in a jagged array sized once at
 * construction. The scroll view keeps its own list of every added item, and GetItems, OnPointerUp
 * and FindFirstItem all search that list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
    public class LegacyUIRoomingGridPanel : LegacyUIObjectBase, LegacyUITableViewListener
    {
        LegacyUIHVScrollView _gridView;
        /// <summary>
        /// Outer index is row, inner is column; slots stay null until AddItem fills them.
        /// </summary>
        LegacyUIRoomingViewItem[][] _itemGrid;
        int _numColumn;
        int _numRow;
        Vector2 _gridItemSize;

        public int GridColumn { get { return _numColumn; } }
        public int GridRow { get { return _numRow; } }

        public LegacyUIRoomingGridPanel(
            RectTransform parent, float areaWidth, float areaHeight, int columnNum, int rowNum, float itemWidth, float itemHeight, LegacyUICreator uiCreator
        )
        : base(parent, "GridPanel")
        {
            SetAnchor(RectTransformAnchor.Center);
            _gridItemSize.x = itemWidth;
            _gridItemSize.y = itemHeight;

            _gridView = RoomingUtility.instantiateHVScrollView(uiCreator, gameObject);
            _gridView.SetScrollDirection(LegacyUIHVScrollView.ScrollDirection.Free);
            _gridView.SetPosition(0, -0.0f + -20);
            _gridView.SetSize(areaWidth, areaHeight);
            _gridView.SetTableViewListener(this);
            // Scroll size equals the visible area, so the content gets no extra scroll range.
            _gridView.SetScrollSize(areaWidth, areaHeight);
            _gridView.SetScrollDirection(LegacyUIHVScrollView.ScrollDirection.Fix);

            prepareGrid(columnNum, rowNum);
        }

        /// <summary>
        /// Multiplies the cell size by the counts, whatever the table size: 100 by 50 cells over 3
        /// columns and 2 rows give 300 by 100.
        /// </summary>
        public Vector2 CalcContentAreaSize(int column, int row)
        {
            Vector2 resut;

            resut.x = _gridItemSize.x * column;
            resut.y = _gridItemSize.y * row;

            return resut;
        }
        
        /// <summary>
        /// Clears table slots without calling Destroy on the items, then destroys the scroll view.
        /// </summary>
        public override void Destroy()
        {
            for (var i = 0; i < _itemGrid.Length; ++i)
            {
                var row = _itemGrid[i];

                for (var j = 0; j < row.Length; ++j)
                {
                    row[j] = null;
                }
            }

            _gridView.Destroy();
            base.Destroy();
        }

        public void Update()
        {
        }

        private void prepareGrid(int numColumn, int numRow)
        {
            var grid = new LegacyUIRoomingViewItem[ numRow ][];
            for (var i = 0; i < grid.Length; ++i)
            {
                var row = new LegacyUIRoomingViewItem[ numColumn ];
                for( var j = 0; j < numColumn; ++j){
                    row[j] = null;
                }
                grid[i] = row;
            }

            _itemGrid = grid;
            _numRow = numRow;
            _numColumn = numColumn;
        }

        override public void SetSize(float width, float height)
        {
            base.SetSize(width, height);
        }

        override public void SetEnableControl(bool b)
        {
            _gridView.SetEnableControl(b);
        }
        
        /// <summary>
        /// Centres the item in its cell at x = w/2 + w*column and y = -(h/2 + h*row), so rows run
        /// downward; with 100 by 50 cells, column 2 row 1 lands at (250, -75). An index outside the
        /// table throws only at the last line, after the item is already parented and added to the
        /// view.
        /// </summary>
        public void AddItem(int column, int row, LegacyUIRoomingViewItem item)
        {
            item.rectTransform.SetParent( _gridView.GetContentRectTransform() );
            item.SetPosition2(
                (.5f * _gridItemSize.x) + (_gridItemSize.x * column),
                -( (.5f * _gridItemSize.y) + (_gridItemSize.y * row) )
            );
            _gridView.AddItem(item);
            _itemGrid[row][column] = item;
        }
        
        /// <summary>
        /// Gives null for an empty slot and throws for an index outside the table.
        /// </summary>
        public LegacyUIRoomingViewItem GetItem(int column, int row)
        {
            var item = _itemGrid[row][column];
            return item;
        }

        public List<LegacyUIRoomingViewItem> GetItems()
        {
            return _gridView.GetItems();
        }

        // LegacyUIHVScrollView
        public void UpdateItem(int showIndex, int allIndex)
        {
        }

        public void OnPointerDown(UnityEngine.EventSystems.PointerEventData e, int viewIndex)
        {
        }

        /// <summary>
        /// Scans added items in order and skips inactive ones. It stops at the first item pushed
        /// for this event, so one release fires at most one callback, with this panel as sender.
        /// </summary>
        public void OnPointerUp(UnityEngine.EventSystems.PointerEventData e, int viewIndex)
        {
            var items = _gridView.GetItems();

            for( var i = 0; i < items.Count; ++i ){
                var item = items[i];
                if( !item.gameObject.activeSelf ){
                    continue;
                }

                if( item.GetPushedFlag(e) ){
                    SoundManager.PlaySE(1004);
                    item.pointerUpSelectedCallBack(this, item);
                    break;
                }
            }
        }

        /// <summary>
        /// Linear scan; when ids repeat the first match wins, and null means none.
        /// </summary>
        public LegacyUIRoomingViewItem FindFirstItem(int itemId)
        {
            var items = _gridView.GetItems();
            for (var i = 0; i < items.Count; ++i)
            {
                var item = items[i];
                if (item.itemId != itemId)
                    continue;

                return item;
            }

            return null;
        }        
    }
}
