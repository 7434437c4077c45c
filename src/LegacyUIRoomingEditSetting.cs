/*
 * Builds and drives a room settings window: a bottom-anchored menu window with one button and a
 * scrolling list of setting rows, each row reporting a selection back to the owning editor. The
 * constructor wires its parts in a fixed order. ApplyToUI then copies a room's grade and name into
 * the rows. Update must run each frame to turn a press of the window button into an Ok event for
 * the current handler.
 */
namespace Briletro
{
    public class LegacyUIRoomingEditSetting : LegacyUIAnimationObject
    {
        /// <summary>
        /// Values double as row item ids and as positions in the grid's item list, so the order
        /// here must match the order rows are added.
        /// </summary>
        public enum SettingId
        {
            RoomGrade,
            RoomName,
            RoomBgm,
            Max,
        }

        /// <summary>
        /// Static, so one switch covers every instance; while true, ApplyToUI never touches the
        /// RoomBgm row.
        /// </summary>
        public static bool _disable_bgm_selection = true;

        private LegacyUIMenuWindow _window;
        private LegacyUIRoomingListPanel _grid;
        private FieldMessageResource _message;
        private LegacyUIRoomingEditMain _editor;
        /// <summary>
        /// Invoked by Update with this window as sender when button 0 reports a press; null turns
        /// that dispatch off.
        /// </summary>
        private HousingRoomPointerEvent.OnPointerUpCallBack _onPointerUpHandler;

        public struct measure
        {
            public const float icon_w_margin = 18.0f;
            public const float icon_height = 96.0f;
            public const float icon_space = 2.0f;
        }
        
        public LegacyUIRoomingEditSetting(
            LegacyUIRoomingEditMain editor, float width, float height, UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator
        )
        : base(uiCanvas.canvasTransform, "RoomSetting")
        {
            SetAnchor(RectTransformAnchor.Bottom);
            _editor = editor;
            _message = message;
            _window = new LegacyUIMenuWindow(_rectTransform, uiCreator);
            _window.SetTitle( _message.housingNpcuiMessage.GetMessage(2) );
            _window.SetSize(width, height);
            // Cleared before createWindowButtons runs, since that call installs the editor's
            // default handler; swapping the two lines would leave no handler.
            _onPointerUpHandler = null;

            SetSize(width, height);
            // Needs _editor already set, because it binds the handler to
            // _editor.OnPointerUpFromSetting.
            createWindowButtons();

            // A width of 400 gives a card width of 400 - 36 = 364 and 366 per card below; a height
            // of 500 leaves 500 - 132 = 368 for the list.
            float card_w_width = width - (measure.icon_w_margin * 2);
            _grid = new LegacyUIRoomingListPanel(_window.GetRectTransform(),
                card_w_width, measure.icon_height, (card_w_width + measure.icon_space), height - 100.0f - 32.0f,
                false, uiCreator);

            _grid.SetLayout(0, card_w_width, measure.icon_height, 0);
            prepareContents(card_w_width, uiCreator);
        }

        public HousingRoomPointerEvent.OnPointerUpCallBack OnPointerUpHandler
        {
            get { return _onPointerUpHandler; }
            set { _onPointerUpHandler = value; }
        }

        private void prepareContents(float icon_width, LegacyUICreator uiCreator)
        {
            int icon_index = 0;

            LegacyUIRoomingViewItemMisc.ContentItem prev;
            LegacyUIRoomingViewItemMisc.ContentItem cur;

            // Only the first row is built from the creator; the second is built from this one.
            cur = prev = new LegacyUIRoomingViewItemMisc.ContentItem(_window.GetRectTransform(), icon_width, measure.icon_height, uiCreator);
            cur.SetTitle(_message.housingNpcuiMessage.GetMessage(2100));
            cur.SetName( string.Empty );
            cur.SetExplain( _message.housingNpcuiMessage.GetMessage(2101) );
            cur.pointerUpSelectedCallBack = _editor.OnPointerUpContentItemFromSetting;
            cur.itemId = (int)SettingId.RoomGrade;
            // Grade goes in first and name second, matching SettingId.RoomGrade and
            // SettingId.RoomName, which ApplyToUI uses as list positions.
            _grid.AddGridItem(0, icon_index++, cur);

            cur = new LegacyUIRoomingViewItemMisc.ContentItem(prev, _window.GetRectTransform());
            cur.SetTitle(_message.housingNpcuiMessage.GetMessage(2116));
            cur.SetName( string.Empty );
            cur.SetExplain( _message.housingNpcuiMessage.GetMessage(2117) );
            cur.pointerUpSelectedCallBack = _editor.OnPointerUpContentItemFromSetting;
            cur.itemId = (int)SettingId.RoomName;
            _grid.AddGridItem(0, icon_index++, cur);
        }

        private void createWindowButtons()
        {
            _window.CreateButtons(1);
            _window.SetButtonSize( 0, measure.icon_height + 56.0f );
            _window.SetButtonPosition( 0, 128.0f );
            _window.SetButton(0, LegacyUIMenuWindow.ButtonType.Normal, _message.commonMessage.GetMessage(101));
            _window.SetEnableControl(true);
            _onPointerUpHandler = _editor.OnPointerUpFromSetting;
        }

        public override void Destroy()
        {
            _grid.Destroy();
            base.Destroy();
        }

        /// <summary>
        /// Polls instead of waiting for an event: each call updates the grid, then, if a handler is
        /// set and button 0 is pushed, sends it an Ok event.
        /// </summary>
        public void Update()
        {
            _grid.Update();

            if( _onPointerUpHandler != null ){
                if( _window.GetButton(0).GetPushedFlag() ){
                    _onPointerUpHandler(this, new HousingRoomPointerEvent.EventArgs( HousingRoomPointerEvent.WindowButtonId.Ok ) );
                }
            }
        }

        override public void SetSize(float width, float height)
        {
            base.SetSize(width, height);
            _window.SetSize(width, height);
        }

        public void Clear()
        {
        }

        override public void SetEnableControl(bool b)
        {
            base.SetEnableControl(b);
            _window.SetEnableControl(b);
            _grid.SetEnableControl(b);
        }

        /// <summary>
        /// Rows are fetched by SettingId position and cast with as, so a row of another type there
        /// gives null and SetName throws. The grade name comes from a binary search of the grade
        /// records keyed by detail.Grade; a miss shows an empty name.
        /// </summary>
        public void ApplyToUI(RoomingEditData detail, MasterDatas masterDatas)
        {
            var items = _grid.GetItems();
            var choices = masterDatas.masterHousingNpcuiGradeData.records;

            HousingNpcuiChoiceData data;
            string selection_name;

            data = MasterHelper.BinarySearch((int)detail.Grade, choices);
            selection_name = (data != null) ? data.itemName : string.Empty;

            var grade = items[(int)SettingId.RoomGrade] as LegacyUIRoomingViewItemMisc.ContentItem;
            grade.SetName( selection_name );

            var name = items[(int)SettingId.RoomName] as LegacyUIRoomingViewItemMisc.ContentItem;
            name.SetName( detail.Name );

            // Only reached when the static switch is cleared; an unmatched BGM id also shows an
            // empty name.
            if(_disable_bgm_selection == false)
            {
                data = RoomingUtility.BgmIdToChoiceData(detail.BgmId, masterDatas);
                selection_name = (data != null) ? data.itemName : string.Empty;

                var bgm = items[(int)SettingId.RoomBgm] as LegacyUIRoomingViewItemMisc.ContentItem;
                bgm.SetName( selection_name );
            }
        }
    }
}
