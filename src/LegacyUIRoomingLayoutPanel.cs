/*
 * Shows a scrollable layout grid with a vertical ruler on its left, a horizontal ruler above and
 * two scroll bars, and keeps them in step. Update must run each frame. It copies the grid's scroll
 * fraction into each ruler along that ruler's axis, then recomputes both bars from the grid's
 * scroll size and the current scale. Items go into a fixed 12 by 12 table indexed [row][column]
 * and into the grid view's item list. ChangeLayoutScale and SetGridViewScrollSize change the grid
 * and both rulers together so the rulers keep matching the grid.
 */
using UnityEngine;

namespace Briletro
{
    public class LegacyUIRoomingLayoutPanel : LegacyUIObjectBase, LegacyUITableViewListener
    {
        public enum ViewId
        {
            Grid,   ///< grid layoutの親
            RularH,
            RularV,
            Max,    ///< 数
        }

        struct configure
        {
            public const int grid_row_max = 12;
            public const int grid_column_max = 12;
        }
                
        struct measure
        {
            public const float gridWidth = 360.0f;
            public const float gridHeight = 360.0f;
        }

        /// <summary>
        /// Indexed by ViewId through the three properties below; the constructor fills every slot,
        /// so Destroy can loop over all of them.
        /// </summary>
        LegacyUIHVScrollView[] _scrView;
        LegacyUIRoomingViewItemMisc.ScrollBar _scrBarH;
        LegacyUIRoomingViewItemMisc.ScrollBar _scrBarV;
        int _numColumn;
        int _numRow;
        LegacyUIRoomingViewItem[][] _itemGrid;
        /// <summary>
        /// Last scale given to ChangeLayoutScale, starting at 1; only used to size the scroll bars.
        /// </summary>
        float _viewScale;
        Vector2 _gridItemSize;
        /// <summary>
        /// Ruler cells match grid cells along the ruler's axis and are half as thick across it: a
        /// 60 by 60 cell gives 60 by 30 horizontal and 30 by 60 vertical ruler cells.
        /// </summary>
        Vector2 _rulerHItemSize;
        Vector2 _rulerVItemSize;

        public LegacyUIHVScrollView GridView { get { return _scrView[(int)LegacyUIRoomingLayoutPanel.ViewId.Grid]; } private set { _scrView[(int)LegacyUIRoomingLayoutPanel.ViewId.Grid] = value; } }
        public LegacyUIHVScrollView RulerHView { get { return _scrView[(int)LegacyUIRoomingLayoutPanel.ViewId.RularH]; } private set { _scrView[(int)LegacyUIRoomingLayoutPanel.ViewId.RularH] = value; } }
        public LegacyUIHVScrollView RulerVView { get { return _scrView[(int)LegacyUIRoomingLayoutPanel.ViewId.RularV]; } private set { _scrView[(int)LegacyUIRoomingLayoutPanel.ViewId.RularV] = value; } }

        public int GridColmn { get { return _numColumn; } }
        public int GridRow { get { return _numRow; } }

        public LegacyUIRoomingLayoutPanel(
            RectTransform parent, float itemWidth, float itemHeight,
            float scrollAreaWidth, float scrollAreaHeight,
            LegacyUICreator uiCreator
        )
        : base(parent, "LayoutView")
        {
            SetAnchor(RectTransformAnchor.Center);
            _gridItemSize.x = itemWidth;
            _gridItemSize.y = itemHeight;

            _rulerHItemSize.x = itemWidth;
            _rulerHItemSize.y = .5f * itemHeight;
            _rulerVItemSize.x = .5f * itemWidth;
            _rulerVItemSize.y = itemHeight;

            _viewScale = 1f;
            _scrView = new LegacyUIHVScrollView[(int)LegacyUIRoomingLayoutPanel.ViewId.Max];

            GridView = RoomingUtility.instantiateHVScrollView(uiCreator, gameObject);
            GridView.SetScrollDirection(LegacyUIHVScrollView.ScrollDirection.Free);
            GridView.SetPosition(20f, -16f);
            GridView.SetSize(measure.gridWidth, measure.gridHeight);
            GridView.SetTableViewListener(this);
            // Content starts at 1024 by 1024 until SetGridViewScrollSize replaces it.
            GridView.SetScrollSize(1024f, 1024f);

            // The backdrop takes the view's size at this moment, so each view is sized before this
            // call.
            attachBackgrundImage(GridView, uiCreator);

            RulerVView = RoomingUtility.instantiateHVScrollView(uiCreator, gameObject);
            RulerVView.SetScrollDirection(LegacyUIHVScrollView.ScrollDirection.Vertical);
            RulerVView.SetPosition(-192f, -16f);
            RulerVView.SetSize(_rulerVItemSize.x, measure.gridHeight);
            RulerVView.SetTableViewListener(this);
            RulerVView.SetScrollSize(_rulerVItemSize.x, 1024f);
            // Rulers are not clamped by the scroll rect; Update overwrites their position from the
            // grid anyway.
            RulerVView.SetMovementType(UnityEngine.UI.ScrollRect.MovementType.Unrestricted);

            attachBackgrundImage(RulerVView, uiCreator);

            RulerHView = RoomingUtility.instantiateHVScrollView(uiCreator, gameObject);
            RulerHView.SetScrollDirection(LegacyUIHVScrollView.ScrollDirection.Horizontal);
            RulerHView.SetPosition(20f, 196f);
            RulerHView.SetSize(measure.gridWidth, _rulerHItemSize.y);
            RulerHView.SetTableViewListener(this);
            RulerHView.SetScrollSize(1024f, _rulerHItemSize.y);
            RulerHView.SetMovementType(UnityEngine.UI.ScrollRect.MovementType.Unrestricted);

            attachBackgrundImage(RulerHView, uiCreator);

            var thisRecTransform = this.gameObject.GetComponent<RectTransform>();
            _scrBarV = new LegacyUIRoomingViewItemMisc.ScrollBar(thisRecTransform, 16, measure.gridHeight, uiCreator);
            _scrBarV.SetPosition2(216f, -16f);
            _scrBarH = new LegacyUIRoomingViewItemMisc.ScrollBar(thisRecTransform, 16, measure.gridWidth, uiCreator);
            // Rotating -90 degrees about z turns the same vertical bar widget into the horizontal
            // bar under the grid.
            _scrBarH.rectTransform.rotation = UnityEngine.Quaternion.Euler(0, 0, -90.0f);
            _scrBarH.SetPosition2(20f, -212f);

            // The table is fixed at 12 by 12 whatever the constructor arguments, so AddGridItem
            // indices must stay within 0..11.
            prepareGrid(12, 12);
        }

        private void attachBackgrundImage(LegacyUIHVScrollView view, LegacyUICreator uiCreator)
        {
            var size = view.GetSize();
            var image = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
            image.SetAnchor(RectTransformAnchor.Center);
            image.SetColor(LegacyUIRoomingViewItemMisc.ScrollBar.BackColor);
            image.SetSize(size.x, size.y );
            image.SetParent(view.gameObject.transform);
            // Moved to first sibling so it draws behind the view's other children.
            image.GetRectTransform().SetAsFirstSibling();
        }

        public override void Destroy()
        {
            // Destroys all three views; the scroll bars are only dropped here.
            for( var i = 0; i < _scrView.Length; ++ i ){
                _scrView[i].Destroy();
            }
            _scrBarH = null;
            _scrBarV = null;

            base.Destroy();
        }

        /// <summary>
        /// Clamps the grid position to 0..1, then keeps the ruler's own value on the axis it does
        /// not scroll. Example: grid (0.3, 1.4) clamps to (0.3, 1.0), and a vertical ruler at (0.0,
        /// 0.5) is set to (0.0, 1.0), so it follows only the grid's vertical fraction.
        /// </summary>
        private void update_ruler(LegacyUIHVScrollView ruler)
        {
            var gridPos = RoomingUtility.Clamp01(GridView.GetScrollPosition());
            var rulerPos = ruler.GetScrollPosition();

            if (ruler.ScrollDirc == LegacyUIHVScrollView.ScrollDirection.Vertical)
            {
                // 垂直スクロールならX軸を同期
                gridPos.x = rulerPos.x;
            }

            if (ruler.ScrollDirc == LegacyUIHVScrollView.ScrollDirection.Horizontal)
            {
                // 水平スクロールならY軸を同期
                gridPos.y = rulerPos.y;
            }

            ruler.SetScrollPosition(gridPos);
        }

        /// <summary>
        /// Bar position is the clamped fraction times the content size, and bar length is the
        /// visible size divided by the scale. The scale is floored at 0.01, so a scale of zero
        /// never divides. Example: content width 1024, x fraction 0.25 and scale 2 give position
        /// 256 and length 360 / 2 = 180.
        /// </summary>
        private void update_scrollbarHV()
        {
            var gridPos = RoomingUtility.Clamp01(GridView.GetScrollPosition());
            var gridSize = GridView.GetScrollSize();

            float viewRaito = 1f / UnityEngine.Mathf.Max(_viewScale, 0.01f );
            float barSizeScale = viewRaito;

            float posX = gridPos.x * gridSize.x;
            _scrBarH.Update(0, gridSize.x, posX, measure.gridWidth * barSizeScale);
            float posY = gridPos.y * gridSize.y;
            _scrBarV.Update(0, gridSize.y, posY, measure.gridHeight * barSizeScale);
        }

        public void Update()
        {
            update_ruler(RulerVView);
            update_ruler(RulerHView);
            update_scrollbarHV();
        }

        private void prepareGrid(int numColumn, int numRow)
        {
            // 配列の配列
            var grid = new LegacyUIRoomingViewItem[ numRow ][];
            for (var i = 0; i < grid.Length; ++i)
            {
                // 列の配列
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

        public Vector2 CalcScrollAreaSize(int column, int row)
        {
            Vector2 resut;

            resut.x = _gridItemSize.x * column;
            resut.y = _gridItemSize.y * row;

            return resut;
        }

        /// <summary>
        /// Centres the item at x = w/2 + w*column and y = h/2 + h*row, so y grows with row here,
        /// unlike the negative offset in LegacyUIRoomingGridPanel; with 60 by 60 cells, column 1
        /// row 2 lands at (90, 150). A row or column outside 0..11 throws after the item is already
        /// added to the view.
        /// </summary>
        public void AddGridItem(int column, int row, LegacyUIRoomingViewItem item)
        {
            item.rectTransform.SetParent( GridView.GetContentRectTransform(), false );
            item.SetPosition2(
                (.5f * _gridItemSize.x) + (_gridItemSize.x * column),
                (.5f * _gridItemSize.y) + (_gridItemSize.y * row)
            );
            GridView.AddItem(item);
            _itemGrid[row][column] = item;
        }
        
        public LegacyUIRoomingViewItem GetGridItem(int column, int row)
        {
            var item = _itemGrid[row][column];
            return item;
        }

        /// <summary>
        /// Ruler items are not kept in the table; with a 60-high cell the ruler row is 30 high and
        /// each item's y is 15.
        /// </summary>
        public void AddHRulerItem(int column, LegacyUIRoomingViewItem item)
        {
            item.rectTransform.SetParent( RulerHView.GetContentRectTransform(), false);
            item.SetPosition2(
                (.5f * _rulerHItemSize.x) + (_rulerHItemSize.x * column),
                (.5f * _rulerHItemSize.y) + (_rulerHItemSize.y * 0)
            );
            RulerHView.AddItem(item);
        }

        public void AddVRulerItem(int row, LegacyUIRoomingViewItem item)
        {
            item.rectTransform.SetParent( RulerVView.GetContentRectTransform(), false);
            item.SetPosition2(
                (.5f * _rulerVItemSize.x) + (_rulerVItemSize.x * 0),
                (.5f * _rulerVItemSize.y) + (_rulerVItemSize.y * row)
            );
            RulerVView.AddItem(item);
        }

        override public void SetSize(float width, float height)
        {
            base.SetSize(width, height);
        }

        /// <summary>
        /// Only the grid view's input is toggled; Update drives the rulers from the grid.
        /// </summary>
        override public void SetEnableControl(bool b)
        {
            GridView.SetEnableControl(b);
        }

        /// <summary>
        /// The grid content takes the new size, and each ruler takes the same length along its own
        /// axis while keeping its thickness.
        /// </summary>
        public void SetGridViewScrollSize(Vector2 size)
        {
            GridView.SetScrollSize(size.x, size.y);

            var rlr = RulerHView.GetScrollSize();
            rlr.x = size.x;
            RulerHView.SetScrollSize(rlr.x, rlr.y);

            var rlv = RulerVView.GetScrollSize();
            rlv.y = size.y;
            RulerVView.SetScrollSize(rlv.x, rlv.y);
        }

        // LegacyUIHVScrollView
        public void UpdateItem(int showIndex, int allIndex)
        {
        }

        public void OnPointerDown(UnityEngine.EventSystems.PointerEventData e, int viewIndex)
        {
        }

        /// <summary>
        /// All three views report here, but only grid items are searched. The first active item
        /// pushed for this event gets the sound and its callback, with this panel as sender.
        /// </summary>
        public void OnPointerUp(UnityEngine.EventSystems.PointerEventData e, int viewIndex)
        {
            var items = GridView.GetItems();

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
        /// Linear scan of grid items only; the first match wins, and null means none.
        /// </summary>
        public LegacyUIRoomingViewItem FindFirstItem(int itemId)
        {
            var items = GridView.GetItems();

            for (var i = 0; i < items.Count; ++i)
            {
                var item = items[i];

                if (item.itemId != itemId)
                    continue;

                return item;
            }

            return null;
        }

        /// <summary>
        /// Saves the grid's scroll position before scaling and restores it afterwards, so rescaling
        /// the content keeps the same scroll spot. The horizontal ruler scales only in x and the
        /// vertical one only in y, so ruler thickness stays fixed. The stored scale resizes the
        /// scroll bars on the next Update.
        /// </summary>
        public void ChangeLayoutScale(float scale)
        {
            var pos = GridView.GetScrollPosition();
            var content = GridView.GetContentRectTransform();
            content.localScale = new Vector3(scale, scale, 1.0f);

            var contentH = RulerHView.GetContentRectTransform();
            contentH.localScale = new Vector3(scale, 1.0f, 1.0f);

            var contentV = RulerVView.GetContentRectTransform();
            contentV.localScale = new Vector3(1.0f, scale, 1.0f);

            _viewScale = scale;

            GridView.SetScrollPosition(pos);
        }
    }
}
