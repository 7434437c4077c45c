/*
 * Runs a horizontal toolbar of six camera snapshot buttons on a sliding background panel, keeps
 * the highlighted buttons in a bit set and cycles three filter modes. Callers register handlers
 * for each button and filter, then call Show, call Update every frame and finally call Close.
 * Update runs a delegate that is swapped from the open-animation step to button polling and then
 * to the close-animation step. Each ButtonType value owns one selection bit. Each button's
 * SelectMask lists which other highlights survive when that button is selected.
 */
namespace Briletro
{
    public class UICameraSnapMenu
    {
        public enum ButtonType
        {
            End,
            Move,
            Rotation,
            Reset,
            Filter,
            Visible,
        }

        public enum FilterType
        {
            None,
            Monochrome,
            Sepia,
        }

        public delegate void OnButtonEventDelegate();
        private delegate void OnUpdateEventDelegate();
        public delegate void OnFilterEventDelegate(bool _enable);

        public struct ButtonData
        {
            public UICameraSnapMenuButton Button;
            public int SelectMask;
            public OnButtonEventDelegate OnButtonEvent;
        }
        public struct FilterData
        {
            public OnFilterEventDelegate OnFilterEvent;
        }

        /// <summary>
        /// These must match the member counts of ButtonType and FilterType, because the arrays are
        /// sized by them and enum values index the arrays directly.
        /// </summary>
        private const int MaxButtonTypeNum = 6;
        private const int MaxFilterTypeNum = 3;

        private const float ButtonPositionMargin = 24.0f;

        /// <summary>
        /// End keeps nothing, so selecting it leaves only End highlighted (value 1).
        /// </summary>
        private const int EndSelectMask = 0;
        /// <summary>
        /// Each mask lists the buttons whose highlight is kept when that button is selected, and
        /// all other highlights are cleared. Move and Rotation each leave the other out, so
        /// choosing one drops the other, while Reset, Filter and Visible keep both.
        /// </summary>
        private const int MoveSelectMask = (1 << (int)ButtonType.End) | (1 << (int)ButtonType.Reset) | (1 << (int)ButtonType.Filter) | (1 << (int)ButtonType.Visible);
        private const int RotationSelectMask = (1 << (int)ButtonType.End) | (1 << (int)ButtonType.Reset) | (1 << (int)ButtonType.Filter) | (1 << (int)ButtonType.Visible);
        private const int ResetSelectMask = (1 << (int)ButtonType.End) | (1 << (int)ButtonType.Move) | (1 << (int)ButtonType.Rotation) | (1 << (int)ButtonType.Filter) | (1 << (int)ButtonType.Visible);
        private const int FilterSelectMask = (1 << (int)ButtonType.End) | (1 << (int)ButtonType.Move) | (1 << (int)ButtonType.Rotation) | (1 << (int)ButtonType.Reset) | (1 << (int)ButtonType.Visible);
        private const int VisibleSelectMask = (1 << (int)ButtonType.End) | (1 << (int)ButtonType.Move) | (1 << (int)ButtonType.Rotation) | (1 << (int)ButtonType.Reset) | (1 << (int)ButtonType.Filter);
        /// <summary>
        /// Move starts highlighted (value 2) and the None filter bit is set (value 1).
        /// </summary>
        private const int DefaultSelectedButton = 1 << (int)ButtonType.Move;
        private const int DefaultSelectedFilter = 1 << (int)FilterType.None;

        private UICanvas uiCanvas;

        /// <summary>
        /// Indexed by (int)ButtonType, so element order follows the enum.
        /// </summary>
        private ButtonData[] Buttons = new ButtonData[MaxButtonTypeNum];
        private FilterData[] Filters = new FilterData[MaxFilterTypeNum];

        /// <summary>
        /// Bit set of highlighted buttons, with one bit per ButtonType.
        /// </summary>
        private int SelectedButton = DefaultSelectedButton;
        /// <summary>
        /// Holds a single bit for the current FilterType, and OnFilterChange shifts it to step
        /// through the modes.
        /// </summary>
        private int SelectedFilter = DefaultSelectedFilter;

        private UICameraSnapMenuBackground Background;
        /// <summary>
        /// Per-frame step for the current phase; when it is null, Update does nothing.
        /// </summary>
        private OnUpdateEventDelegate OnUpdateEvent = null;

        /// <summary>
        /// Close clears this as soon as closing starts, not when the close animation ends.
        /// </summary>
        private bool IsActive = false;

        /// <summary>
        /// Builds the background and six buttons parented to it, assigns the selection masks and
        /// hooks the Filter button to OnFilterChange. The menu stays hidden until Show. The leading
        /// Destroy runs while fields are still unset, so here it only resets state.
        /// </summary>
        public UICameraSnapMenu(UICanvas _uiCanvas, LegacyUICreator _uiCreator)
        {
            //  前の割り当てを破棄する
            Destroy();

            //  選択状態をクリアする
            ClearSelectedButton();
            ClearSelectedFilter();

            uiCanvas = _uiCanvas;

            // The background hangs under the canvas transform and every button hangs under the
            // background.
            Background = new UICameraSnapMenuBackground(uiCanvas.canvasTransform, "CameraSnapMenu", _uiCreator);

            //  すべてのボタンを作成する
            for (int i = 0; i < MaxButtonTypeNum; i++)
            {
                // Button i is created from its enum index, so it always carries the icon for
                // ButtonType i and UIUpdate lays it out in that order.
                Buttons[i].Button = new UICameraSnapMenuButton(GetButtonIconType((ButtonType)i), _uiCreator);
                Buttons[i].Button.SetParent(Background.GetTransform());
            }

            //  選択ボタンマスクを準備しておく
            Buttons[0].SelectMask = EndSelectMask;
            Buttons[1].SelectMask = MoveSelectMask;
            Buttons[2].SelectMask = RotationSelectMask;
            Buttons[3].SelectMask = ResetSelectMask;
            Buttons[4].SelectMask = FilterSelectMask;
            Buttons[5].SelectMask = VisibleSelectMask;

            //  フィルタの切り替え
            SetOnButtonEvent(ButtonType.Filter, OnFilterChange);
        }
        /// <summary>
        /// Maps one enum to the other by name; any value outside ButtonType falls back to the End
        /// icon.
        /// </summary>
        private UICameraSnapMenuButton.IconType GetButtonIconType(ButtonType _buttonType)
        {
            switch (_buttonType)
            {
                case ButtonType.End: return UICameraSnapMenuButton.IconType.End;
                case ButtonType.Move: return UICameraSnapMenuButton.IconType.Move;
                case ButtonType.Rotation: return UICameraSnapMenuButton.IconType.Rotation;
                case ButtonType.Reset: return UICameraSnapMenuButton.IconType.Reset;
                case ButtonType.Filter: return UICameraSnapMenuButton.IconType.Filter;
                case ButtonType.Visible: return UICameraSnapMenuButton.IconType.Visible;
            }
            return UICameraSnapMenuButton.IconType.End;
        }
        /// <summary>
        /// Returns false and does nothing while already active. Each Show resets the highlight to
        /// Move and the filter to None without calling filter handlers, lays out the buttons and
        /// starts the slide-in. Close clears IsActive at once, so Show can run again during a close
        /// animation and takes over the update step.
        /// </summary>
        public bool Show()
        {
            if (IsActive) return false;

            IsActive = true;

            SetActiveButton(true);
            ClearSelectedButton();
            ClearSelectedFilter();

            LocateObjects();
            UIUpdate();

            Background.SetActive(true);
            Background.Show();

            //  メニュー表示状態に移行
            OnUpdateEvent = OnShowUpdate;

            return true;
        }
        /// <summary>
        /// Every registered filter handler gets false before the slide-out starts, whichever filter
        /// was on. Buttons stay active until OnCloseUpdate sees the animation finish.
        /// </summary>
        public bool Close()
        {
            if (!IsActive) return false;

            IsActive = false;

            for (int i = 0; i < Filters.Length; i++)
            {
                OnFilterEventDelegate filterEvent = Filters[i].OnFilterEvent;
                if (filterEvent != null) filterEvent(false);
            }

            Background.Close();

            //  メニュー非表示状態に移行
            OnUpdateEvent = OnCloseUpdate;

            return true;
        }
        /// <summary>
        /// Replaces any earlier handler for that button, including the internal Filter hook. A null
        /// handler makes the button do nothing when pushed.
        /// </summary>
        public void SetOnButtonEvent(ButtonType _buttonType, OnButtonEventDelegate _event)
        {
            Buttons[(int)_buttonType].OnButtonEvent = _event;
        }
        public void SetOnFilterEvent(FilterType _filterType, OnFilterEventDelegate _event)
        {
            Filters[(int)_filterType].OnFilterEvent = _event;
        }
        /// <summary>
        /// Must be called every frame, because buttons are polled and phases advance only here.
        /// </summary>
        public void Update()
        {
            if (OnUpdateEvent != null)
            {
                OnUpdateEvent();
            }
        }
        /// <summary>
        /// Releases the buttons and background and drops every handler. Fields are null-checked, so
        /// a repeat call is harmless. Show, Update and layout need the buttons and background, so
        /// this is the last call on a menu.
        /// </summary>
        public void Destroy()
        {
            IsActive = false;

            OnUpdateEvent = null;

            ClearSelectedButton();
            ClearSelectedFilter();

            for (int i = 0; i < Buttons.Length; i++)
            {
                Buttons[i].OnButtonEvent = null;

                if (Buttons[i].Button != null)
                {
                    Buttons[i].Button.Destroy();
                    Buttons[i].Button = null;
                }
            }
            for (int i = 0; i < Filters.Length; i++)
            {
                Filters[i].OnFilterEvent = null;
            }

            if (Background != null)
            {
                Background.Destroy();
                Background = null;
            }

            uiCanvas = null;
        }

        public void LocateObjects()
        {
            // The canvas top Y is negated before it is passed on; for example, left 30 and top Y
            // 10 give SetOffset(30, -10).
            float left = uiCanvas.getCoords().getLeftX();
            float top = -uiCanvas.getCoords().getTopY();

            Background.SetOffset(left, top);
        }

        //  フィルタを選択します
        private void SetSelectedFilter(FilterType _filterType)
        {
            // Replaces the whole set, so only one filter bit is set.
            SelectedFilter = 1 << (int)_filterType;
        }
        //  フィルタをクリアします
        private void ClearSelectedFilter()
        {
            SelectedFilter = DefaultSelectedFilter;
        }

        //  ボタンを選択します
        private void SetSelectedButton(bool _enable, ButtonType _buttonType, int _mask)
        {
            // Keeps only those masked buttons that are currently highlighted. With Move
            // highlighted (2), selecting Filter gives 16 | 2 = 18, so Move stays lit. Selecting
            // Rotation from 18 keeps Filter but drops Move: 57 & 18 = 16, so the result is 4 | 16
            // = 20.
            _mask &= SelectedButton;

            if (_enable)
            {
                SelectedButton = (1 << (int)_buttonType) | _mask;
            }
            else
            {
                // The kept bits are already in SelectedButton, so disabling only clears the
                // button's own bit.
                SelectedButton = (SelectedButton & ~(1 << (int)_buttonType)) | _mask;
            }

            UIUpdate();
        }
        //  ボタンを選択します
        private void SetSelectedButton(bool _enable, ButtonType _buttonType, ButtonType[] _maskTypes)
        {
            // ORing the bits makes duplicate types in the list harmless.
            int mask = 0;

            for (int i = 0; i < _maskTypes.Length; i++)
            {
                mask |= 1 << (int)_maskTypes[i];
            }
            
            SetSelectedButton(_enable, _buttonType, mask);
        }
        //  ボタンを選択します
        public void SetSelectedButton(bool _enable, ButtonType _buttonType)
        {
            // Uses the mask that the constructor assigned to this button.
            SetSelectedButton(_enable, _buttonType, Buttons[(int)_buttonType].SelectMask);
        }
        //  ボタン選択をクリアします
        private void ClearSelectedButton()
        {
            SelectedButton = DefaultSelectedButton;
        }
        //  ボタンが選択されているかをチェックします
        public bool IsSelectedButton(ButtonType _buttonType)
        {
            // Bits 0 to 5 are positive in an int, so > 0 acts as a non-zero test.
            return (SelectedButton & (1 << (int)_buttonType)) > 0;
        }

        //  ボタンの有効化を変更

        private void SetActiveButton(bool _enable)
        {
            // Every button must exist, so this is only valid between construction and Destroy.
            for (int i = 0; i < Buttons.Length; i++)
            {
                UICameraSnapMenuButton button = Buttons[i].Button;
                button.SetActive(_enable);
            }
        }
        //  メニューオープンアニメーション

        private void OnShowUpdate()
        {
            // Buttons are not polled until the slide-in ends.
            if (!Background.IsAnimation())
            {
                //  通常更新に移行
                OnUpdateEvent = OnMainUpdate;
            }
        }
        //  通常更新

        private void OnMainUpdate()
        {
            for (int i = 0; i < Buttons.Length; i++)
            {
                UICameraSnapMenuButton button = Buttons[i].Button;

                // Several buttons can fire in one frame, in ButtonType order.
                if (button.IsPushed())
                {
                    OnButtonEventDelegate buttonEvent = Buttons[i].OnButtonEvent;
                    if (buttonEvent != null)
                    {
                        buttonEvent();
                        // If a handler closed the menu, the remaining buttons do not fire this
                        // frame.
                        if (!IsActive) break;
                    }
                }
            }
        }
        //  メニュークローズアニメーション

        private void OnCloseUpdate()
        {
            // Hiding waits for the slide-out to finish, and afterwards Update does nothing until
            // the next Show.
            if (!Background.IsAnimation())
            {
                Background.SetActive(false);
                SetActiveButton(false);
                IsActive = false;

                OnUpdateEvent = null;
            }
        }

        //  フィルタの切り替え

        private void OnFilterChange()
        {
            // Highlights Filter through its mask, so Move or Rotation stays lit as before.
            SetSelectedButton(true, ButtonType.Filter);

            int selectedFilter = SelectedFilter;

            // Steps None → Monochrome → Sepia by shifting the bit, 1 → 2 → 4, and 8 wraps back to
            // 1.
            SelectedFilter <<= 1;

            if (SelectedFilter >= 8)
            {
                SelectedFilter = 1;
            }

            // The XOR marks the old and the new filter. From Sepia (4) to None (1) the bit is 5,
            // so None's handler gets true and then Sepia's gets false. Handlers run in index
            // order, so the off call does not always come first.
            int bit = selectedFilter ^ SelectedFilter;

            for (int i = 0; i < MaxFilterTypeNum; i++)
            {
                if ((bit & (1 << i)) > 0)
                {
                    OnFilterEventDelegate filterEvent = Filters[i].OnFilterEvent;
                    
                    if (filterEvent != null)
                    {
                        filterEvent((SelectedFilter & (1 << i)) > 0);
                    }
                }
            }
        }

        //  UI更新

        private void UIUpdate()
        {
            for (int i = 0; i < Buttons.Length; i++)
            {
                UICameraSnapMenuButton button = Buttons[i].Button;

                // Each button is placed at its own width times its index; at 72 wide the buttons
                // sit at 0, 72, 144 … 360.
                float sizex = button.GetSize().x;

                button.SetPosition(sizex * i, 0.0f);

                // Switches the base image to the highlighted or normal region.
                bool selected = IsSelectedButton((ButtonType)i);
                button.SetSelected(selected);
            }
        }
    }
}
