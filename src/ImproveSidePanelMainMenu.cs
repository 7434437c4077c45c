/*
 * Builds the field's main side menu and routes its button presses to scene-mode transitions. Open
 * fills a SidePanelData with status shown and buttons tagged by SideMenuIndex, pushes it, and
 * offers only Character, Skill and System while a group battle is active. When the gacha or avatar
 * tutorial is running, it disables the whole panel except the guided button. The shop banner opens
 * with the menu outside group battle, closes on any button press, on back, or when another panel
 * is pushed over this one, and reopens on pop-over outside group battle. Open must run before the
 * pointer handlers, because they use the stored side panel.
 */
namespace Briletro
{
    public class ImproveSidePanelMainMenu : ISidePanelMenu, IOverSidePanelListener
    {
        private FieldMain _field;
        private UIField _uiField;
        private FieldMessageResource _message;
        private ImproveUISidePanelController _sidePanel;

        /// <summary>
        /// Values double as button tags, so a button's tag stays fixed however many buttons precede
        /// it: during group battle System is the third button but still carries tag 5.
        /// </summary>
        enum SideMenuIndex
        {
            Character,
            Skill,
            Item,
            Shop,
            Friend,
            System,
        }

        public ImproveSidePanelMainMenu(FieldMain field, UIField uiField, FieldMessageResource message)
        {
            _field = field;
            _uiField = uiField;
            _message = message;
        }

        public void Open(ImproveUISidePanelController sidePanel)
        {
            _sidePanel = sidePanel;

            SidePanelData data = new SidePanelData(this);
            data.SetOverListener(this);
            data.SetIsShowStatus(true);
            data.PushButtonData((int)SideMenuIndex.Character, SideMenuIcon.Character, _message.fieldMessage.GetMessage(10101));
            data.PushButtonData((int)SideMenuIndex.Skill, SideMenuIcon.Skill, _message.fieldMessage.GetMessage(10102));

            // Item, Shop and Friend are left out during a group battle; System is pushed in both
            // branches so it stays the last button.
            if (!_field.fieldContext.groupBattleInfo.IsActive())
            {
                data.PushButtonData((int)SideMenuIndex.Item, SideMenuIcon.Item, _message.fieldMessage.GetMessage(10103));
                data.PushButtonData((int)SideMenuIndex.Shop, SideMenuIcon.Shop, _message.fieldMessage.GetMessage(10104));
                data.PushButtonData((int)SideMenuIndex.Friend, SideMenuIcon.Friend, _message.fieldMessage.GetMessage(10118));
                data.PushButtonData((int)SideMenuIndex.System, SideMenuIcon.System, _message.fieldMessage.GetMessage(10106));
            }
            else
            {
                data.PushButtonData((int)SideMenuIndex.System, SideMenuIcon.System, _message.fieldMessage.GetMessage(10106));
            }

            // The tutorial lookups below need the panel that PushPanel returns, so they run only
            // after the push.
            ImproveUISidePanel panel = sidePanel.PushPanel(data);

            // The gacha tutorial is checked first, so if both tutorials report running, only the
            // Shop button is guided.
            if (_field.sceneList.IsGachaTutorialRun())
            {
                ImproveUISideMenuButton gachaButton = panel.GetMenuButton((int)SideMenuIndex.Shop);
                _field.sceneList.gachaTutorial.AttachGuideByTransform(gachaButton.GetTransform());
                // Disabling the panel first and then re-enabling one button leaves the guided
                // button as the only one that responds.
                panel.SetEnableControl(false);
                gachaButton.SetEanbleControl(true);
            }
            else if (_field.sceneList.IsAvatarTutorialRun())
            {
                ImproveUISideMenuButton avatarButton = panel.GetMenuButton((int)SideMenuIndex.Character);
                _field.sceneList.avatarTutorial.AttachGuideByTransform(avatarButton.GetTransform());
                panel.SetEnableControl(false);
                avatarButton.SetEanbleControl(true);
            }

            if (!_field.fieldContext.groupBattleInfo.IsActive())
            {
                _uiField.uiShopBanner.StartOpenAnimation();
            }
        }

        /// <summary>
        /// The tag is cast back to SideMenuIndex, so tag 3 selects Shop and opens the web shop on
        /// its gacha page with 0 as the last argument.
        /// </summary>
        public void OnPointerUpMenuButton(ImproveUISidePanel panel, int tag)
        {
            // Presses are dropped while field UI control is off, and in that case the panel state
            // and banner are left untouched.
            if (!_field.IsUIFieldControlEnabled())
            {
                return;
            }

            // The current panel's controls are switched off before the transition, so further
            // presses are ignored while the new mode starts.
            _sidePanel.GetCurrentSidePanel().TotalizedEnableStatedChanged(false);
            switch ((SideMenuIndex)tag)
            {
                case SideMenuIndex.Character:
                    _field.sceneDirector.TransitionStatusMenuMode(true);
                    break;
                case SideMenuIndex.Skill:
                    _field.sceneDirector.TransitionSkillMenuMode();
                    break;
                case SideMenuIndex.Item:
                    _field.sceneDirector.TransitionItemMenuMode();
                    break;
                case SideMenuIndex.Shop:
                    _field.sceneDirector.TransitionWebShopMode(true, WebShopBootType.Gacha, 0);
                    break;
                case SideMenuIndex.Friend:
                    _field.sceneDirector.TransitionCommunityMenuMode();
                    break;
                case SideMenuIndex.System:
                    _field.sceneDirector.TransitionSystemMenuMode();
                    break;
            }

            _uiField.uiShopBanner.StartCloseAnimation();
        }

        /// <summary>
        /// Reverses a press: the panel is popped and controls are turned back on for the panel
        /// stack.
        /// </summary>
        public void OnPointerUpMenuBackButton(bool close)
        {
            _sidePanel.PopPanel();
            _sidePanel.TotalizedEnableStatedChanged(true);
            _uiField.uiShopBanner.StartCloseAnimation();
        }

        public void PushOverPanel()
        {
            _uiField.uiShopBanner.StartCloseAnimation();
        }

        public void PopOverPanel()
        {
            if (!_field.fieldContext.groupBattleInfo.IsActive())
            {
                _uiField.uiShopBanner.StartOpenAnimation();
            }
        }
    }
}
