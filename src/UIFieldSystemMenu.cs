/*
 * Builds and runs the field screen's side menu, which has three pages (system, partner and help),
 * each filled from message text and gated by save flags, language, network version and housing
 * state. Button presses arrive as integer tags through OnPointerUp and are cast to SystemMenuType
 * in SelectMenu. A choice either rebuilds another page in place or asks the field's scene director
 * to change mode and starts the close animation. updateSelectMenu runs on each normal update:
 * during a tutorial it highlights the one expected button, otherwise the title button goes back or
 * closes the panel, and the back key requests logout. _currentMenuId is the shared state naming
 * the shown page, and Open rebuilds whatever it names, so OpenMenu or a page choice must set it
 * first.
 */
using UnityEngine;

namespace Briletro
{
public class UIFieldSystemMenu : UIControllable
{
	/// <summary>
	/// Step has a single value, so updateNormal always dispatches to updateSelectMenu.
	/// </summary>
	private enum Step
	{
		SelectMenu
	}

	public enum MenuId
	{
		SystemMenu,
		PartnerMenu,
		HelpMenu
	}

	/// <summary>
	/// Values double as button tags: the integer passed to AddMenu is the enum ordinal, e.g. 24 is
	/// PartnerMenu and 23 is Logout. Reordering or inserting values silently changes what each page
	/// button does. Max is used only as the "no allowed target" marker in the tutorial filters, and
	/// no button is given its tag.
	/// </summary>
	private enum SystemMenuType
	{
		Status,
		Skill,
		PartnerPresent,
		YomeBuildUp,
		ItemSynthesis,
		Quest,
		Achieve,
		PresentBox,
		Friend,
		Item,
		Config,
		Bond,
		ChangePlayMode,
		ChangeControlCharacter,
		ScreenShot,
		WorldMap,
		WebShop,
		Information,
		Help,
		Terms,
		PrivacyPolicy,
		Contact,
		FAQ,
		Logout,
		PartnerMenu,
		HelpMenu,
		DictionaryMenu,
		VR,
		Album,
		Enquete,
		RaidReward,
		Max
	}

	/// <summary>
	/// Registered with GameMain as a post-updatable, so the side-menu animation is driven by
	/// GameMain's post-update pass rather than by updateNormal.
	/// </summary>
	public class AnimationPostUpdateable : IPostUpdateable
	{
		private UIFieldSystemMenu _menuMain;

		public AnimationPostUpdateable(UIFieldSystemMenu menuMain)
		{
			_menuMain = menuMain;
		}

		public void PostUpdate()
		{
			_menuMain.UpdateAnimation();
		}
	}

	private Step step;

	private AnimationPostUpdateable _animation;

	private LegacyUISideMenu _uiSideMenu;

	private FieldMessageResource _message;

	private FieldMain _field;

	private LegacyUICreator _uiCreator;

	/// <summary>
	/// Public and also assigned by setTutorial; any non-null value switches SelectMenu and
	/// updateSelectMenu into tutorial mode.
	/// </summary>
	public FieldTutorialContext _tutorialContext;

	private UIFieldSidePanel _sidePanel;

	/// <summary>
	/// Defaults to SystemMenu; changed by OpenMenu, by choosing the partner or help entry, and by
	/// the title button returning to the system page.
	/// </summary>
	private MenuId _currentMenuId;

	public UIFieldSystemMenu(UICanvas _uiCanvas, UIFieldSidePanel sidePanel, FieldMessageResource message, FieldMain field, LegacyUICreator uiCreator)
		: base(_uiCanvas)
	{
		_sidePanel = sidePanel;
		_message = message;
		_field = field;
		_uiCreator = uiCreator;
	}

	/// <summary>
	/// Registers the animation hook, creates the side menu with its pointer-up routed to
	/// OnPointerUp, then sizes and positions this control from it.
	/// </summary>
	protected override void createObjects()
	{
		_animation = new AnimationPostUpdateable(this);
		GameMain.Instance.AddPostUpdatable(_animation);
		_uiSideMenu = new LegacyUISideMenu(uiCanvas, _uiCreator);
		_uiSideMenu.pointerUpCallBack = OnPointerUp;
		// The menu size is truncated to int, e.g. a width of 320.7 becomes 320.
		setSize((int)_uiSideMenu.GetSize().x, (int)_uiSideMenu.GetSize().y);
		LocateObjects();
	}

	protected override void destroyObjects()
	{
		base.destroyObjects();
		// Unregisters the hook so GameMain stops calling UpdateAnimation on a menu that is being
		// destroyed.
		GameMain.Instance.RemovePostUpdatable(_animation);
		_uiSideMenu.Destroy();
	}

	protected override void afterInstantiateOrResume(bool instantiate)
	{
		base.afterInstantiateOrResume(instantiate);
		// On resume rather than first creation, reactivates the side menu that
		// resetParamtersAtSuspend hid.
		if (!instantiate)
		{
			_uiSideMenu.SetActive(true);
		}
	}

	protected override void resetParamtersAtSuspend()
	{
		base.resetParamtersAtSuspend();
		_uiSideMenu.SetActive(false);
	}

	public override void setPosition(int _x, int _y)
	{
		base.setPosition(_x, _y);
		LocateObjects();
	}

	private void LocateObjects()
	{
		float leftX = uiCanvas.getCoords().getLeftX();
		float topY = uiCanvas.getCoords().getTopY();
		// x is an offset from the canvas left edge and y is measured downward from the top, hence
		// the subtraction; e.g. leftX -480, topY 270, x 10, y 20 gives (-470, 250).
		_uiSideMenu.SetPosition(leftX + (float)x, topY - (float)y);
	}

	protected override void updateNormal()
	{
		base.updateNormal();
		_uiSideMenu.Update();
		switch (step)
		{
		case Step.SelectMenu:
			updateSelectMenu();
			break;
		}
	}

	public void UpdateAnimation()
	{
		_uiSideMenu.UpdateAnimation();
	}

	private void OnPointerUp(int tag)
	{
		// The tag is the integer that the page builder gave to AddMenu.
		SelectMenu((SystemMenuType)tag);
	}

	private void CreateSystemMenu()
	{
		// Each page builder keeps the same order: title, ClearMenu, AddMenu entries, then
		// ReCreateMenu. The system page's title uses the Cansel type, and pressing it closes the
		// side panel in updateSelectMenu.
		_uiSideMenu.SetTitleButton(_message.systemMenuMessage.GetMessage(1), LegacyUIMenuButtonType.Cansel);
		_uiSideMenu.ClearMenu();
		_uiSideMenu.AddMenu(0, _message.systemMenuMessage.GetMessage(2));
		if (GlobalData.saveData.IsGlobalFlag(1))
		{
			_uiSideMenu.AddMenu(1, _message.systemMenuMessage.GetMessage(3));
		}
		if (GlobalData.saveData.IsGlobalFlag(3))
		{
			// The partner entry stays listed but is marked Invalid when the current partner is not
			// a party member.
			if (GlobalData.saveData.IsPartyMember(GlobalData.saveData.GetPartner().id))
			{
				_uiSideMenu.AddMenu(24, _message.systemMenuMessage.GetMessage(4));
			}
			else
			{
				_uiSideMenu.AddMenu(24, _message.systemMenuMessage.GetMessage(4), LegacyUIMenuButtonType.Invalid);
			}
		}
		_uiSideMenu.AddMenu(9, _message.systemMenuMessage.GetMessage(5));
		// Empty branch: while housing is active the play-mode entry (12) is left out even when
		// global flag 2 is set.
		if (_field.fieldContext.housingManager.IsActive())
		{
		}
		else if (GlobalData.saveData.IsGlobalFlag(2))
		{
			_uiSideMenu.AddMenu(12, _message.systemMenuMessage.GetMessage(108));
		}
		_uiSideMenu.AddMenu(8, _message.systemMenuMessage.GetMessage(9));
		_uiSideMenu.AddMenu(11, _message.systemMenuMessage.GetMessage(101));
		if (GlobalData.saveData.IsGlobalFlag(8))
		{
			_uiSideMenu.AddMenu(10, _message.systemMenuMessage.GetMessage(102));
		}
		_uiSideMenu.AddMenu(14, _message.systemMenuMessage.GetMessage(103));
		_uiSideMenu.AddMenu(16, _message.systemMenuMessage.GetMessage(104));
		_uiSideMenu.AddMenu(25, _message.systemMenuMessage.GetMessage(105));
		_uiSideMenu.AddMenu(27, _message.systemMenuMessage.GetMessage(216));
		_uiSideMenu.AddMenu(23, _message.systemMenuMessage.GetMessage(106));
		_uiSideMenu.ReCreateMenu();
		// Queues tutorial message 3 through the popup manager whenever this page is rebuilt during
		// step 1 of the equip tutorial.
		if (_tutorialContext != null && _tutorialContext.type == FieldTutorialContext.TutorialType.AvaterEquip && _tutorialContext.sequence == 1)
		{
			_tutorialContext.uiPopupMessageManager.setReservedOutSideScreenMessage(_tutorialContext.message.GetMessage(3));
		}
	}

	private void CreatePartnerMenu()
	{
		_uiSideMenu.SetTitleButton(_message.systemMenuMessage.GetMessage(201), LegacyUIMenuButtonType.Normal);
		_uiSideMenu.ClearMenu();
		if (GlobalData.saveData.IsGlobalFlag(0))
		{
			_uiSideMenu.AddMenu(2, _message.systemMenuMessage.GetMessage(202));
		}
		// Entries 3 and 30 appear only when the network version check passes for 3 and 25
		// respectively.
		if (GlobalData.gameConfigData.IsNetworkVersionLater(3))
		{
			_uiSideMenu.AddMenu(3, _message.systemMenuMessage.GetMessage(203));
		}
		if (GlobalData.saveData.IsGlobalFlag(5))
		{
			_uiSideMenu.AddMenu(4, _message.systemMenuMessage.GetMessage(204));
		}
		if (GlobalData.saveData.IsGlobalFlag(4))
		{
			_uiSideMenu.AddMenu(5, _message.systemMenuMessage.GetMessage(205));
			_uiSideMenu.AddMenu(6, _message.systemMenuMessage.GetMessage(206));
		}
		_uiSideMenu.AddMenu(7, _message.systemMenuMessage.GetMessage(207));
		if (GlobalData.gameConfigData.IsNetworkVersionLater(25))
		{
			_uiSideMenu.AddMenu(30, _message.systemMenuMessage.GetMessage(219));
		}
		// While housing is active, the album entry (28) is left out.
		if (_field.fieldContext.housingManager.IsActive())
		{
		}
		else
		{
			_uiSideMenu.AddMenu(28, _message.systemMenuMessage.GetMessage(217));
		}
		_uiSideMenu.ReCreateMenu();
	}

	private void CreateHelpMenu()
	{
		_uiSideMenu.SetTitleButton(_message.systemMenuMessage.GetMessage(208), LegacyUIMenuButtonType.Normal);
		_uiSideMenu.ClearMenu();
		_uiSideMenu.AddMenu(17, _message.systemMenuMessage.GetMessage(209));
		// The help (18) and FAQ (22) entries are added only for Japanese.
		if (GlobalData.saveData.language == Language.Japanese)
		{
			_uiSideMenu.AddMenu(18, _message.systemMenuMessage.GetMessage(210));
		}
		if (GlobalData.saveData.IsGlobalFlag(7))
		{
			_uiSideMenu.AddMenu(15, _message.systemMenuMessage.GetMessage(211));
		}
		if (GlobalData.gameConfigData.IsNetworkVersionLater(17))
		{
			// This label comes from fishingDictionaryMessage rather than systemMenuMessage.
			_uiSideMenu.AddMenu(26, _message.fishingDictionaryMessage.GetMessage(1));
		}
		_uiSideMenu.AddMenu(29, _message.systemMenuMessage.GetMessage(218));
		_uiSideMenu.AddMenu(19, _message.systemMenuMessage.GetMessage(212));
		_uiSideMenu.AddMenu(20, _message.systemMenuMessage.GetMessage(213));
		_uiSideMenu.AddMenu(21, _message.systemMenuMessage.GetMessage(214));
		if (GlobalData.saveData.language == Language.Japanese)
		{
			_uiSideMenu.AddMenu(22, _message.systemMenuMessage.GetMessage(215));
		}
		_uiSideMenu.ReCreateMenu();
	}

	private void SelectMenu(SystemMenuType tag)
	{
		// Ignores every press while field UI control is disabled, before any sound or state
		// change.
		if (!_field.IsUIFieldControlEnabled())
		{
			return;
		}
		if (_tutorialContext != null)
		{
			// The tutorial allows exactly one tag, which depends on the tutorial, its sequence and
			// the current page. For example, in the synthesis tutorial at step 1, only PartnerMenu
			// (24) passes on the system page, and after that page switch only ItemSynthesis (4)
			// passes. Any other tutorial or sequence leaves Max, so every press is rejected.
			SystemMenuType systemMenuType = SystemMenuType.Max;
			if (_tutorialContext.type == FieldTutorialContext.TutorialType.ItemSynthesis)
			{
				if (_tutorialContext.sequence == 1)
				{
					if (_currentMenuId == MenuId.SystemMenu)
					{
						systemMenuType = SystemMenuType.PartnerMenu;
					}
					else if (_currentMenuId == MenuId.PartnerMenu)
					{
						systemMenuType = SystemMenuType.ItemSynthesis;
					}
				}
			}
			else if (_tutorialContext.type == FieldTutorialContext.TutorialType.Present)
			{
				if (_tutorialContext.sequence == 1)
				{
					if (_currentMenuId == MenuId.SystemMenu)
					{
						systemMenuType = SystemMenuType.PartnerMenu;
					}
					else if (_currentMenuId == MenuId.PartnerMenu)
					{
						systemMenuType = SystemMenuType.PartnerPresent;
					}
				}
			}
			else if (_tutorialContext.type == FieldTutorialContext.TutorialType.AvaterEquip && _tutorialContext.sequence == 1 && _currentMenuId == MenuId.SystemMenu)
			{
				systemMenuType = SystemMenuType.Status;
			}
			if (tag != systemMenuType)
			{
				return;
			}
		}
		// Saves the scroll position before leaving or switching pages; Open restores it outside
		// tutorials.
		SoundManager.PlaySE(1004);
		_uiSideMenu.UpdatePrevScrollPosition();
		// Most cases change mode and then close the menu, ScreenShot switches without closing, and
		// the PartnerMenu and HelpMenu cases rebuild the page in place.
		switch (tag)
		{
		case SystemMenuType.Status:
			_field.sceneDirector.TransitionStatusMenuMode(true);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.Skill:
			_field.sceneDirector.TransitionSkillMenuMode();
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.Item:
			_field.sceneDirector.TransitionItemMenuMode();
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.Bond:
			_field.sceneDirector.TransitionBondMenuMode(true, false);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.Logout:
			_field.sceneDirector.TransitionLogoutMenuMode(true);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.ChangePlayMode:
			_field.sceneDirector.TransitionChangePlayModeMenuMode(true);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.WorldMap:
			_field.sceneDirector.TransitionWorldMapMenuMode(true);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.ScreenShot:
			_field.TransitionScreenshotMode(ScreenshotType.Default);
			break;
		case SystemMenuType.Information:
			_field.sceneDirector.TransitionHelpMenuMode(HelpType.Information);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.Help:
			_field.sceneDirector.TransitionHelpMenuMode(HelpType.Help);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.Terms:
			_field.sceneDirector.TransitionHelpMenuMode(HelpType.Terms);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.PrivacyPolicy:
			_field.sceneDirector.TransitionHelpMenuMode(HelpType.PrivacyPolicy);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.Contact:
			_field.sceneDirector.TransitionHelpMenuMode(HelpType.Contact);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.Enquete:
			_field.sceneDirector.TransitionHelpMenuMode(HelpType.Enquete);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.FAQ:
			_field.sceneDirector.TransitionHelpMenuMode(HelpType.FAQ);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.WebShop:
			_field.sceneDirector.TransitionWebShopMode(true, WebShopBootType.Change, 0);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.Config:
			_field.sceneDirector.TransitionConfigMenuMode();
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.PartnerPresent:
			_field.sceneDirector.TransitionPartnerPresentMenuMode();
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.YomeBuildUp:
			_field.sceneDirector.TransitionPartnerBuildUpMode();
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.ItemSynthesis:
			_field.sceneDirector.TransitionItemSynthesisMenuMode();
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.Quest:
			_field.sceneDirector.TransitionQuestMenuMode(true);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.Achieve:
			_field.sceneDirector.TransitionAchieveMenuMode(true);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.PresentBox:
			_field.sceneDirector.TransitionPresentBoxMenuMode(true);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.Friend:
			_field.sceneDirector.TransitionFriendListMode(true);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.PartnerMenu:
			// The page id is set before rebuilding because the tutorial target and the
			// title-button handler read it.
			_currentMenuId = MenuId.PartnerMenu;
			CreatePartnerMenu();
			break;
		case SystemMenuType.HelpMenu:
			_currentMenuId = MenuId.HelpMenu;
			CreateHelpMenu();
			break;
		case SystemMenuType.DictionaryMenu:
			_field.sceneDirector.TransitionDictionarySelectMode(true);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.VR:
			_field.sceneDirector.TransitionVRSelectMode(true);
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.Album:
			_field.sceneDirector.TransitionAlbumMode();
			_uiSideMenu.StartCloseAnimation();
			break;
		case SystemMenuType.RaidReward:
			_field.sceneDirector.TransitionRaidRewardMenuMode(true, 0L);
			_uiSideMenu.StartCloseAnimation();
			break;
		}
	}

	private void updateSelectMenu()
	{
		if (getEnableControl())
		{
			// Tutorial highlighting and title-button handling run only while the panel is open,
			// the menu is active and no animation is running.
			if (_sidePanel.IsOpened() && _uiSideMenu.IsActive() && !_uiSideMenu.IsAnimation())
			{
				if (_tutorialContext != null)
				{
					// Same target rule as in SelectMenu; the two copies must stay in step or the
					// highlighted button will not be the one that is accepted.
					SystemMenuType systemMenuType = SystemMenuType.Max;
					if (_tutorialContext.type == FieldTutorialContext.TutorialType.ItemSynthesis)
					{
						if (_tutorialContext.sequence == 1)
						{
							if (_currentMenuId == MenuId.SystemMenu)
							{
								systemMenuType = SystemMenuType.PartnerMenu;
							}
							else if (_currentMenuId == MenuId.PartnerMenu)
							{
								systemMenuType = SystemMenuType.ItemSynthesis;
							}
						}
					}
					else if (_tutorialContext.type == FieldTutorialContext.TutorialType.Present)
					{
						if (_tutorialContext.sequence == 1)
						{
							if (_currentMenuId == MenuId.SystemMenu)
							{
								systemMenuType = SystemMenuType.PartnerMenu;
							}
							else if (_currentMenuId == MenuId.PartnerMenu)
							{
								systemMenuType = SystemMenuType.PartnerPresent;
							}
						}
					}
					else if (_tutorialContext.type == FieldTutorialContext.TutorialType.AvaterEquip && _tutorialContext.sequence == 1 && _currentMenuId == MenuId.SystemMenu)
					{
						systemMenuType = SystemMenuType.Status;
					}
					if (systemMenuType != SystemMenuType.Max)
					{
						// Detaches the guide first, then dims every non-matching button and
						// reattaches the guide to the match. If flags hid the target entry, no
						// button matches and the guide stays detached.
						_tutorialContext.AttachGuideByTransform(null);
						for (int i = 0; i < _uiSideMenu.GetButtonCount(); i++)
						{
							LegacyUIMenuButton button = _uiSideMenu.GetButton(i);
							bool flag = button.tag == (int)systemMenuType;
							button.SetEnableControlColor(flag);
							if (flag)
							{
								_tutorialContext.AttachGuideByTransform(button.GetTransform());
							}
						}
					}
					// In a tutorial this return skips title-button and back-key handling, even
					// when the target is Max.
					return;
				}
				if (_uiSideMenu.GetTitleButtonPushedFlag())
				{
					// On the system page the title button closes the side panel; on a sub-page it
					// plays sound 1001 and rebuilds the system page.
					switch (_currentMenuId)
					{
					case MenuId.SystemMenu:
						_sidePanel.StartClose();
						return;
					case MenuId.PartnerMenu:
					case MenuId.HelpMenu:
						SoundManager.PlaySE(1001);
						_currentMenuId = MenuId.SystemMenu;
						CreateSystemMenu();
						return;
					}
				}
			}
			// Reached outside the panel-open branch as well; in a tutorial, SelectMenu's filter
			// still rejects Logout because Logout is never the target.
			if (_sidePanel.getShowButton().getEnableControl() && _uiSideMenu.GetEnableControl() && KeyConfig.ActionBackDown())
			{
				SelectMenu(SystemMenuType.Logout);
			}
		}
	}

	public void OpenMenu(MenuId menuId)
	{
		_currentMenuId = menuId;
		// Setting the id first lets Open rebuild the requested page.
		Open();
	}

	public void Open()
	{
		switch (_currentMenuId)
		{
		case MenuId.SystemMenu:
			CreateSystemMenu();
			break;
		case MenuId.PartnerMenu:
			CreatePartnerMenu();
			break;
		case MenuId.HelpMenu:
			CreateHelpMenu();
			break;
		}
		// In a tutorial the saved scroll position is not restored, so the list opens at its
		// default scroll position.
		if (_tutorialContext == null)
		{
			_uiSideMenu.SetPrevScrollPosition();
		}
		_uiSideMenu.StartOpenAnimation();
		LocateObjects();
	}

	public void Close()
	{
		// Deactivates at once with no animation; StartCloseSideMenuAnimation is the animated way
		// to close.
		_uiSideMenu.SetActive(false);
	}

	public bool IsAnimation()
	{
		return _uiSideMenu.IsAnimation();
	}

	public void StartCloseSideMenuAnimation()
	{
		_uiSideMenu.StartCloseAnimation();
	}

	public void setTutorial(FieldTutorialContext tutorialContext)
	{
		_tutorialContext = tutorialContext;
		// Clearing the tutorial restores every button's colour; setting one leaves the colours for
		// updateSelectMenu to dim on its next pass.
		if (_tutorialContext == null)
		{
			for (int i = 0; i < _uiSideMenu.GetButtonCount(); i++)
			{
				LegacyUIMenuButton button = _uiSideMenu.GetButton(i);
				button.SetEnableControlColor(true);
			}
		}
	}

	protected override void totalizedEnableStatedChanged(bool enable)
	{
		base.totalizedEnableStatedChanged(enable);
		// Passes the combined enable state on so the side menu's own GetEnableControl, checked
		// before the back key, matches this control.
		_uiSideMenu.SetEnableControl(enable);
	}
}
}
