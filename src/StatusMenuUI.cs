/*
 * Holds the widgets of a party status menu and manages their lifetime, layout and enable state.
 * Init builds the character selector, money header, three bottom-left buttons and profile window,
 * and wires the model drag gesture to characterLoadAndGesture. It also records each party member's
 * position, rotation and network id. Destroy writes those records back onto the characters, hides
 * them and tears down every widget, nulling each field. LocateObjects places widgets from the
 * canvas edges and orientation; the enable methods push one flag to every widget, and the popup
 * helpers create a window once and reuse it after that. bg must be assigned before Init, and Init
 * must run before LocateObjects.
 */
using UnityEngine;

namespace Briletro
{
  public class StatusMenuUI
  {
    /// <summary>
    /// Init reads this canvas's order-in-layer and world camera, so it must be non-null before
    /// Init; LocateObjects also calls it without a null check.
    /// </summary>
    public LegacyUIFullScreenMenuBG bg;
    public LegacyUIRawImageButton visibleHeadButton;
    public LegacyUIRawImageButton courseButton;
    public LegacyUIRawImageButton equipTemplateButton;

    /// <summary>
    /// Created together with the menu and never nulled, so Destroy can read its store array and
    /// drag area without checking the object itself.
    /// </summary>
    public LegacyUICharacterLoadAndGesture characterLoadAndGesture = new LegacyUICharacterLoadAndGesture();

    public UIPopupWindow noYesPopup;
    public UIPopupWindow okPopup;

    public UICharacterSelectMenu uiCharacterSelect;

    public UIEquipStatusMenu uiEquipStatusMenu;

    public UIProfileWindow uiProfileWindow;
    public UIMoneyHeader uiMoneyHeader;
    public UIEquipPartsMenu uiEquipPartsMenu;
    public UIEquipSubEquipMenu uiSubEquipMenu;

    public UIEquipItemListWindow uiEquipItemListWindow;
    public UIJobListMenu uiJobListMenu;
    public UIEquipAdjustWindow uiEquipAdjustWindow;
    public LegacyUIItemList uiItemList;

    public UIEquipTemplateMenu uiEquipTemplateMenu;
    public UIFieldTrade uiTradeMenu;

    public UIPopupWindow uiMoodMessageWindow;
    public UIPopupWindow uiInputNumberPopup;

    public UIPopupWindow equipConfirm;
    public LegacyUISortFilterStatus uiStatusFilterPopup;
    public LegacyUISortFilterItem uiItemFilterPopup;
    public LegacyUISortFilterItem uiItemSortPopup;

    #region field

    /// <summary>
    /// Canvas whose coordinates drive LocateObjects and which parents the character select and
    /// profile window.
    /// </summary>
    private UICanvas _uiCanvas;
    private StatusMenuContext _menuContext;
    private LegacyUICreator _uiCreator;

    #endregion

    #region constructor

    /// <summary>
    /// Only stores its arguments; no widget exists until Init runs.
    /// </summary>
    public StatusMenuUI(UICanvas uiCanvas, StatusMenuContext menuContext, LegacyUICreator uiCreator)
    {
      _uiCanvas = uiCanvas;
      _menuContext = menuContext;
      _uiCreator = uiCreator;
    }

    #endregion

    #region public methods

    public void Init()
    {
      // The selector is told the party size from save data before its open animation starts.
      uiCharacterSelect = new UICharacterSelectMenu(_uiCanvas.canvasTransform, _menuContext, _uiCreator);
      uiCharacterSelect.SetPartyMemberCount(_menuContext.saveData);
      uiCharacterSelect.StartOpenAnimation();

      // The money header is parented to a separate canvas fetched from the manager, not to
      // _uiCanvas, and is given the user's inventory.
      uiMoneyHeader = new UIMoneyHeader(UICanvasManager.getInstance().getCanvas(26).canvasTransform, _uiCreator, _menuContext.userData.inventory);

      // One texture serves all three buttons; each button shows only the same 40x40 pixel region
      // of it, stretched as a nine-patch.
      Object titleTexture = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);

      // This button gets size and collider but no text here.
      visibleHeadButton = CreateButton(_uiCreator, titleTexture);
      visibleHeadButton.SetSize(150f, 54f);
      visibleHeadButton.SetColliderSize(160f, 60f);

      // Built step by step with the same styling as CreateButton, plus its size and message text;
      // it starts inactive like the others.
      courseButton = new LegacyUIRawImageButton(_uiCreator);
      courseButton.SetParent(UICanvasManager.getInstance().getCanvas(6).canvasTransform);
      courseButton.SetAnchor(RectTransformAnchor.BOTTOM_LEFT);
      courseButton.baseImage.SetImage(titleTexture);
      courseButton.baseImage.SetUVPixel(270, 252, 40, 40);
      courseButton.baseImage.SetNinePatchBorder(19f, 19f, 19f, 19f);
      courseButton.baseImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK);
      courseButton.baseImage.SetAlphaColor(0.75f);
      // The collider (160x60) is larger than the visible 150x54 button, which gives some touch
      // margin around it.
      courseButton.SetSize(150f, 54f);
      courseButton.SetColliderSize(160f, 60f);
      courseButton.SetFontSize(22);
      courseButton.SetTextColor(UIGlobal.IMAGE_COLOR_WHITE);
      courseButton.SetText(_menuContext.message.statusMenuMessage.GetMessage(204));
      courseButton.SetActive(false);

      equipTemplateButton = CreateButton(_uiCreator, titleTexture);
      equipTemplateButton.SetText(_menuContext.message.statusMenuMessage.GetMessage(14001));
      equipTemplateButton.SetSize(150f, 54f);
      equipTemplateButton.SetColliderSize(160f, 60f);

      uiProfileWindow = new UIProfileWindow(_uiCanvas.canvasTransform, _menuContext, _uiCreator);

      // キャラクタ生成
      characterLoadAndGesture.Init(bg.uiCanvas.getOrderInLayer(), bg.uiCanvas.getWorldCamera());

      // The drag area lives on the field canvas, and its drag and manipulator callbacks go to
      // characterLoadAndGesture; model gestures start disabled.
      RectTransform uiFieldCanvasTransform = UICanvasManager.getInstance().getCanvas((int)UICanvasManager.CanvasType.FIELD).canvasTransform;
      characterLoadAndGesture.modelDragArea = _uiCreator.CreateGestureView(uiFieldCanvasTransform, characterLoadAndGesture.modelAreaGesture);
      characterLoadAndGesture.modelAreaGesture.drag = characterLoadAndGesture.OnDragModel;
      characterLoadAndGesture.modelAreaGesture.manipulatorUpdate = characterLoadAndGesture.OnTouchManipulatorUpdate;
      characterLoadAndGesture.mouseGesture.manipulatorUpdate = characterLoadAndGesture.OnMouseManipulatorUpdate;
      characterLoadAndGesture.SetModelGestureEnabled(false);
      characterLoadAndGesture.SetLeft(true);

      // キャラクタモデル格納
      int memberCount = _menuContext.saveData.GetPartyMemberCount();
      // One slot per party member, indexed like GetPartyMemberId(i), so Destroy can restore member
      // i from slot i. A party of 3 fills slots 0 to 2.
      characterLoadAndGesture.characterStoreDatas = new LegacyUICharacterStoreData[memberCount];
      for (int i = 0; i < memberCount; ++i)
      {
        int characterId = _menuContext.saveData.GetPartyMemberId(i);
        // The result is used without a null check, so every party member id must resolve to a user
        // character.
        Character character = _menuContext.characterManager.GetUserById(characterId);
        LegacyUICharacterStoreData store = new LegacyUICharacterStoreData();
        store.position = character.Position;
        store.rotation = character.Rotation;
        store.characterId = character.NetworkId;
        store.init = false;
        characterLoadAndGesture.characterStoreDatas[i] = store;
      }

      // チュートリアルライン
      if(_menuContext.tutorialContext != null)
      {
        // With a tutorial running, the header and selector are locked outright, while the three
        // buttons go through SetEnableControlReserve instead; the tutorial transition is then
        // started once every widget exists.
        uiMoneyHeader.SetEnableControl(false);
        uiCharacterSelect.SetEnableControl(false);
        visibleHeadButton.SetEnableControlReserve(false);
        courseButton.SetEnableControlReserve(false);
        equipTemplateButton.SetEnableControlReserve(false);

        _menuContext.tutorialContext.TransitionSelectAvatarMenu();
      }
    }

    /// <summary>
    /// Undoes Init in two phases: first each party character gets its saved position and rotation
    /// back, scale 1 and its model render settings reset, and is then hidden; after that every
    /// widget is destroyed and its field nulled, so a second call skips widgets already gone.
    /// </summary>
    public void Destroy()
    {
      if (characterLoadAndGesture.characterStoreDatas != null)
      {
        // The loop bound is the current party count, so it must not exceed the array length
        // recorded in Init.
        for (int i = 0, count = _menuContext.saveData.GetPartyMemberCount(); i < count; ++i)
        {
          LegacyUICharacterStoreData store = characterLoadAndGesture.characterStoreDatas[i];
          int characterId = _menuContext.saveData.GetPartyMemberId(i);
          Character character = _menuContext.characterManager.GetUserById(characterId);
          character.Position = store.position;
          character.Rotation = store.rotation;
          character.SetScale(1f);
          // Model settings are only reset when the model is ready; weapon and motion visibility
          // are then taken from the player's config data.
          if (character.IsModelReady())
          {
            ModelObject modelObject = character.modelObject;
            modelObject.SetLightProbeEnabled(true);
            modelObject.SetLayer(14);
            modelObject.SetOrderInLayer(0);
            modelObject.SetAlphaEnabled(false);
            modelObject.SetLookAtIKEnabled(true);
            modelObject.SetUpdateWhenOffscreen(false);
            modelObject.SetUICameraFacing(false);
            character.SetWeaponVisible(_menuContext.saveData.configData.IsWeaponAvatarVisible());
            character.SetVisibleMotionWeaponByConfig(_menuContext.saveData.configData.GetVisibleMotionWeaponType());
            character.SetVisibleMotionAccessoryByConfig(_menuContext.saveData.configData.GetVisibleMotionAccessoryType());
            character.SetVisibleMotionHeadByConfig(_menuContext.saveData.configData.GetVisibleMotionHeadType());
          }
          // Every party character is deactivated here, whether or not its model was ready.
          character.SetActive(false);
        }
      }

      if (uiProfileWindow != null)
      {
        uiProfileWindow.Destroy();
        uiProfileWindow = null;
      }

      if (uiJobListMenu != null)
      {
        uiJobListMenu.Destroy();
        uiJobListMenu = null;
      }

      if (uiStatusFilterPopup != null)
      {
        uiStatusFilterPopup.Destroy();
        uiStatusFilterPopup = null;
      }

      if (uiMoodMessageWindow != null)
      {
        // Popup windows are torn down with setDestroyImmediately; menus use their own Destroy, and
        // plain buttons and the drag area have their GameObject removed with
        // Object.DestroyImmediate.
        uiMoodMessageWindow.setDestroyImmediately();
        uiMoodMessageWindow = null;
      }

      if (uiTradeMenu != null)
      {
        uiTradeMenu.setDestroyImmediately();
        uiTradeMenu = null;
      }

      if (bg != null)
      {
        bg.Destroy();
        bg = null;
      }

      if (uiCharacterSelect != null)
      {
        uiCharacterSelect.Destroy();
        uiCharacterSelect = null;
      }

      if (uiEquipStatusMenu != null)
      {
        uiEquipStatusMenu.Destroy();
        uiEquipStatusMenu = null;
      }

      if (uiProfileWindow != null)
      {
        uiProfileWindow.Destroy();
        uiProfileWindow = null;
      }

      if (uiMoneyHeader != null)
      {
        uiMoneyHeader.Destroy();
        uiMoneyHeader = null;
      }

      if (uiEquipPartsMenu != null)
      {
        uiEquipPartsMenu.Destroy();
        uiEquipPartsMenu = null;
      }

      if (uiSubEquipMenu != null)
      {
        uiSubEquipMenu.Destroy();
        uiSubEquipMenu = null;
      }

      if (uiEquipItemListWindow != null)
      {
        uiEquipItemListWindow.Destroy();
        uiEquipItemListWindow = null;
      }

      if (uiEquipAdjustWindow != null)
      {
        uiEquipAdjustWindow.Destroy();
        uiEquipAdjustWindow = null;
      }

      if (uiItemList != null)
      {
        uiItemList.Destroy();
        uiItemList = null;
      }

      if (uiJobListMenu != null)
      {
        uiJobListMenu.Destroy();
        uiJobListMenu = null;
      }

      if (uiEquipTemplateMenu != null)
      {
        uiEquipTemplateMenu.Destroy();
        uiEquipTemplateMenu = null;
      }

      if (characterLoadAndGesture.modelDragArea != null)
      {
        // The drag area is a GameObject made by CreateGestureView, so its GameObject is destroyed
        // directly rather than through a Destroy method.
        Object.DestroyImmediate(characterLoadAndGesture.modelDragArea.gameObject);
        characterLoadAndGesture.modelDragArea = null;
      }

      if (visibleHeadButton != null)
      {
        Object.DestroyImmediate(visibleHeadButton.gameObject);
        visibleHeadButton = null;
      }

      if (courseButton != null)
      {
        Object.DestroyImmediate(courseButton.gameObject);
        courseButton = null;
      }

      if(equipTemplateButton != null)
      {
        Object.DestroyImmediate(equipTemplateButton.gameObject);
        equipTemplateButton = null;
      }

      if (uiInputNumberPopup != null)
      {
        uiInputNumberPopup.setDestroyImmediately();
        uiInputNumberPopup = null;
      }

      if (noYesPopup != null)
      {
        noYesPopup.setDestroyImmediately();
        noYesPopup = null;
      }

      if (okPopup != null)
      {
        okPopup.setDestroyImmediately();
        okPopup = null;
      }

      if (uiItemFilterPopup != null)
      {
        uiItemFilterPopup.Destroy();
        uiItemFilterPopup = null;
      }

      if (uiItemSortPopup != null)
      {
        uiItemSortPopup.Destroy();
        uiItemSortPopup = null;
      }

      if (uiStatusFilterPopup != null)
      {
        uiStatusFilterPopup.Destroy();
        uiStatusFilterPopup = null;
      }

      if (equipConfirm != null)
      {
        equipConfirm.setDestroyImmediately();
        equipConfirm = null;
      }
    }

    /// <summary>
    /// Places every widget that exists, reading the canvas edges fresh on each call so it can run
    /// again after a screen size change. Windows that have not been created are skipped, but bg,
    /// uiCharacterSelect, the three buttons and the money header must exist.
    /// </summary>
    public void LocateObjects()
    {
      float left = _uiCanvas.getCoords().getLeftX();
      float right = _uiCanvas.getCoords().getRightX();
      float top = _uiCanvas.getCoords().getTopY();
      float bottom = _uiCanvas.getCoords().getBottomY();

      float canvasWidth = _uiCanvas.getCoords().getWidth();
      float canvasHeight = _uiCanvas.getCoords().getHeight();

      const float leftMenuWidth = 165f;

      // 装備・ジョブなどをまとめるメニューの横幅
      float collectionMenuWidth = canvasWidth - leftMenuWidth - left - right;

      // bg lays itself out first, before any of the widgets in this method.
      bg.LocateObjects();

      if (uiItemList != null)
      {
        if (Hardware.IsLandscape())
        {
          // Landscape offsets the list from the right edge by half its width plus 8. Portrait
          // centres it in the collection area instead: with 1115 of width, x = -right - 557.5.
          float x = -right - uiItemList.GetSize().x * 0.5f - 8f;
          float y = bottom + uiItemList.GetSize().y * 0.5f + 18f;
          uiItemList.SetPosition(x, y);
        }
        else
        {
          float x = -right - collectionMenuWidth * 0.5f;
          float y = bottom + uiItemList.GetSize().y * 0.5f + 18f;
          uiItemList.SetPosition(x, y);
        }
      }

      if (uiJobListMenu != null)
      {
        if (Hardware.IsLandscape())
        {
          // Same rule as the item list: right-aligned in landscape, centred in the collection area
          // in portrait.
          float x = -right - uiJobListMenu.GetSize().x * 0.5f - 8f;
          float y = bottom + uiJobListMenu.GetSize().y * 0.5f + 18f;
          uiJobListMenu.SetPosition(x, y);
        }
        else
        {
          float x = -right - collectionMenuWidth * 0.5f;
          float y = bottom + uiJobListMenu.GetSize().y * 0.5f + 18f;
          uiJobListMenu.SetPosition(x, y);
        }
      }

      // キャラセレ
      if (Hardware.IsLandscape())
      {
        // Landscape subtracts canvasHeight - 720, which is zero on a 720-tall canvas and moves the
        // selector 80 further down on an 800-tall one. The same term keeps the other landscape
        // layouts below tied to a 720 design height.
        uiCharacterSelect.SetPosition(left + 355f, -top - 100f - (canvasHeight - 720));
      }
      else
      {
        uiCharacterSelect.SetPosition(left + 355f, -top - 100f);
      }

      // 頭見せる
      if (Hardware.IsLandscape())
      {
        // Landscape positions this button from the bottom edge and canvas height, whereas portrait
        // measures from the top.
        visibleHeadButton.SetPosition(left + 255f, bottom - canvasHeight + 60);
      }
      else
      {
        visibleHeadButton.SetPosition(left + 255f, -top - (630.0f + 30.0f));
      }

      // たび
      if (Hardware.IsLandscape())
      {
        // Landscape centres the button in the collection area; portrait puts it at the area's
        // right end. With left 0, width 1115 and a 150-wide button: 165 + 557.5 - 75 - 17 = 630.5
        // versus 165 + 1115 - 75 - 17 = 1188.
        courseButton.SetPosition(left + leftMenuWidth + collectionMenuWidth * 0.5f - courseButton.GetSize().x * 0.5f - 17f, -top - (520.0f + 50.0f) - (canvasHeight - 720));
      }
      else
      {
        courseButton.SetPosition(left + leftMenuWidth + collectionMenuWidth - courseButton.GetSize().x * 0.5f - 17f, -top - (520.0f + 50.0f));
      }

      // 装備テンプレ
      if(Hardware.IsLandscape())
      {
        // Same horizontal rule as the course button, only at a different height.
        equipTemplateButton.SetPosition(left + leftMenuWidth + collectionMenuWidth * 0.5f - equipTemplateButton.GetSize().x * 0.5f - 17f, -top - (57.0f + 50.0f) - (canvasHeight - 720));
      }
      else
      {
        equipTemplateButton.SetPosition(left + leftMenuWidth + collectionMenuWidth - equipTemplateButton.GetSize().x * 0.5f - 17f, -top - (57.0f + 50.0f));
      }


      if (uiEquipPartsMenu != null)
      {
        if (Hardware.IsLandscape())
        {
          // Landscape offsets by (collectionMenuWidth - 560) / 2 to centre a 560-wide block. Width
          // 1115 gives 277.5, so x = 442.5, whereas portrait passes the area's centre, 722.5.
          float width = 560.0f;
          uiEquipPartsMenu.SetPosition(left + leftMenuWidth + (collectionMenuWidth - width) * 0.5f, -top - 390.0f - (canvasHeight - 720));
        }
        else
        {
          uiEquipPartsMenu.SetPosition(left + leftMenuWidth + collectionMenuWidth * 0.5f, -top - 390.0f);
        }
      }

      if (uiSubEquipMenu != null)
      {
        if (Hardware.IsLandscape())
        {
          // Landscape uses a fixed x of left + 450 here, not a value derived from the collection
          // area.
          uiSubEquipMenu.SetPosition(left + 450f, -top - 350.0f - (canvasHeight - 720));
        }
        else
        {
          uiSubEquipMenu.SetPosition(left + leftMenuWidth + collectionMenuWidth * 0.5f, -top - 350.0f);
        }
      }

      if (uiEquipStatusMenu != null)
      {
        if (Hardware.IsLandscape())
        {
          // As with the head button, landscape measures from the bottom edge, while portrait uses
          // a fixed 720 offset from the top.
          uiEquipStatusMenu.SetPosition(left + 440.0f, bottom - canvasHeight + 15f);
        }
        else
        {
          uiEquipStatusMenu.SetPosition(left + leftMenuWidth + collectionMenuWidth * 0.5f, -top - 720.0f + 15f);
        }

      }

      if (uiProfileWindow != null)
      {
        if (Hardware.IsLandscape())
        {
          // Landscape height is 630 minus both vertical insets, e.g. top 20 and bottom 10 give
          // 600; portrait uses a fixed 540. The window's size is set first because the position
          // that follows reads it back.
          uiProfileWindow.SetSize(512f, 630f - (top + bottom));
          uiProfileWindow.SetPosition(-right - uiProfileWindow.GetSize().x * 0.5f - 18f, bottom + uiProfileWindow.GetSize().y * 0.5f + 18f);
        }
        else
        {
          uiProfileWindow.SetSize(512f, 540f);
          uiProfileWindow.SetPosition(-right - collectionMenuWidth * 0.5f, bottom + uiProfileWindow.GetSize().y * 0.5f + 18f);
        }
      }

      if (uiEquipItemListWindow != null)
      {
        if (Hardware.IsLandscape())
        {
          uiEquipItemListWindow.SetSize(540.0f, 630f - (top + bottom));
          uiEquipItemListWindow.SetPosition(-right - uiEquipItemListWindow.GetSize().x * 0.5f - 18f, bottom + uiEquipItemListWindow.GetSize().y * 0.5f + 18f);
        }
        else
        {
          uiEquipItemListWindow.SetSize(540.0f, 540f);
          uiEquipItemListWindow.SetPosition(-right - collectionMenuWidth * 0.5f, bottom + uiEquipItemListWindow.GetSize().y * 0.5f + 18f);
        }
      }

      if (uiEquipAdjustWindow != null)
      {
        if (Hardware.IsLandscape())
        {
          // Unlike the other right-side windows, the adjust window keeps 630 in landscape without
          // subtracting the insets.
          uiEquipAdjustWindow.SetSize(540.0f, 630f);
          uiEquipAdjustWindow.SetPosition(-right - uiEquipAdjustWindow.GetSize().x * 0.5f - 18f, bottom + uiEquipAdjustWindow.GetSize().y * 0.5f + 18f);
        }
        else
        {
          uiEquipAdjustWindow.SetSize(540.0f, 540f);
          uiEquipAdjustWindow.SetPosition(-right - collectionMenuWidth * 0.5f, bottom + uiEquipAdjustWindow.GetSize().y * 0.5f + 18f);
        }
      }

      if (uiEquipTemplateMenu != null)
      {
        if (Hardware.IsLandscape())
        {
          uiEquipTemplateMenu.SetSize(540.0f, 630f - (top + bottom));
          uiEquipTemplateMenu.SetPosition(-right - uiEquipTemplateMenu.GetSize().x * 0.5f - 18f, bottom + uiEquipTemplateMenu.GetSize().y * 0.5f + 18f);
        }
        else
        {
          uiEquipTemplateMenu.SetSize(540.0f, 540f);
          uiEquipTemplateMenu.SetPosition(-right - collectionMenuWidth * 0.5f, bottom + uiEquipTemplateMenu.GetSize().y * 0.5f + 18f);
        }
      }

      // These are refreshed last, after every widget has its new position.
      uiMoneyHeader.CalledChangedScreenSize();
      characterLoadAndGesture.Resize();
    }

    /// <summary>
    /// Sends one enabled flag to every widget that exists. Menus get TotalizedEnableStatedChanged,
    /// while popups, buttons, the item list and the template menu get SetEnableControl. The money
    /// header is called without a null check, so Init must have run.
    /// </summary>
    public void TotalizedEnableStatedChanged(bool b)
    {
      uiMoneyHeader.TotalizedEnableStatedChanged(b);

      if (uiCharacterSelect != null)
      {
        uiCharacterSelect.TotalizedEnableStatedChanged(b);
      }

      if (uiEquipPartsMenu != null)
      {
        uiEquipPartsMenu.TotalizedEnableStatedChanged(b);
      }

      if (uiSubEquipMenu != null)
      {
        uiSubEquipMenu.TotalizedEnableStatedChanged(b);
      }

      if (uiEquipItemListWindow != null)
      {
        uiEquipItemListWindow.TotalizedEnableStatedChanged(b);
      }

      if (uiProfileWindow != null)
      {
        uiProfileWindow.TotalizedEnableStatedChanged(b);
      }

      if (uiJobListMenu != null)
      {
        uiJobListMenu.TotalizedEnableStatedChanged(b);
      }
      if (uiItemSortPopup != null)
      {
        uiItemSortPopup.SetEnableControl(b);
      }
      if (uiItemFilterPopup != null)
      {
        uiItemFilterPopup.SetEnableControl(b);
      }
      if (uiStatusFilterPopup != null)
      {
        uiStatusFilterPopup.SetEnableControl(b);
      }
      if (visibleHeadButton != null)
      {
        visibleHeadButton.SetEnableControl(b);
      }
      if (courseButton != null)
      {
        courseButton.SetEnableControl(b);
      }
      if (uiItemList != null)
      {
        uiItemList.SetEnableControl(b);
      }

      if(equipTemplateButton != null)
      {
        equipTemplateButton.SetEnableControl(b);
      }

      if(uiEquipTemplateMenu != null)
      {
        uiEquipTemplateMenu.SetEnableControl(b);
      }
    }

    public void SetEnableControlCommonUI(bool b)
    {
      // Unlike the method above, this one has no null checks: the field side panel,
      // uiEquipPartsMenu and uiEquipItemListWindow must all exist, and Init creates none of the
      // last two.
      _menuContext.fieldContext.uiField.uiImproveSidePanel.SetEnableControl(b);

      uiCharacterSelect.SetEnableControl(b);
      uiEquipPartsMenu.SetEnableControl(b);
      uiEquipItemListWindow.SetEnableControl(b);
      uiMoneyHeader.SetEnableControl(b);
    }

    #endregion

    #region private methods

    /// <summary>
    /// ボタン生成
    /// </summary>
    private LegacyUIRawImageButton CreateButton(LegacyUICreator uiCreator, Object texture)
    {
      // Shared styling: parented to the same canvas as the course button, anchored bottom-left,
      // 19-unit nine-patch borders, black at 75% alpha, white 22-size text, inactive. The caller
      // sets the size and text.
      LegacyUIRawImageButton button = new LegacyUIRawImageButton(uiCreator);
      button.SetParent(UICanvasManager.getInstance().getCanvas(6).canvasTransform);
      button.SetAnchor(RectTransformAnchor.BOTTOM_LEFT);
      button.baseImage.SetImage(texture);
      button.baseImage.SetUVPixel(270, 252, 40, 40);
      button.baseImage.SetNinePatchBorder(19f, 19f, 19f, 19f);
      button.baseImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK);
      button.baseImage.SetAlphaColor(0.75f);
      button.SetFontSize(22);
      button.SetTextColor(UIGlobal.IMAGE_COLOR_WHITE);
      button.SetActive(false);
      return button;
    }

    /// <summary>
    /// Creates the OK popup on first use and registers it with the UI manager; later calls resume
    /// it. The title and text are set on every call because the window is reused.
    /// </summary>
    public void CreateOkPopup(string title, string msg)
    {
      if (okPopup == null)
      {
        okPopup = UIPopupWindow.createNewPopupWindowWithOK(title, msg, _menuContext.message.commonMessage.GetMessage(101));
        okPopup.setEnableAlertBack(true);
        UIGlobal.uiManager.instantiateAndAdd(okPopup);
      }
      else
      {
        okPopup.resume();
      }
      okPopup.setTitle(title);
      okPopup.setText(msg);
      okPopup.setDefaultPosition();
    }

    public void CreateNoYesPopup(string title, string msg)
    {
      if (noYesPopup == null)
      {
        // The no and yes labels are passed in that order, from message ids 103 and 102.
        noYesPopup = UIPopupWindow.createNewPopupWindowWithNoYes(title, msg, _menuContext.message.commonMessage.GetMessage(103), _menuContext.message.commonMessage.GetMessage(102));
        // Only this popup raises its buffer line limit, to 64.
        noYesPopup.setBufferLineMax(64);
        noYesPopup.setEnableAlertBack(true);
        UIGlobal.uiManager.instantiateAndAdd(noYesPopup);
      }
      else
      {
        noYesPopup.resume();
      }
      noYesPopup.setTitle(title);
      noYesPopup.setText(msg);
      noYesPopup.setDefaultPosition();
    }

    /// <summary>
    /// Reuses one text-input window. The edit length, title, text and default text are reapplied on
    /// each call, and resume runs last, even right after creation.
    /// </summary>
    public void CreateInputText(string title, string msg, string defaultText, int textLengthMax)
    {
      if (uiMoodMessageWindow == null)
      {
        // This window goes on the FIELD_POPUP_LOW canvas without an alert back, whereas the number
        // popup below goes on FIELD_POPUP_HIGH with one.
        uiMoodMessageWindow = UIPopupWindow.createNewPopupWindowWithForInputText(UICanvasManager.getInstance().getCanvas((int)UICanvasManager.CanvasType.FIELD_POPUP_LOW), title, msg, _menuContext.message.commonMessage.GetMessage(105), _menuContext.message.commonMessage.GetMessage(104));
        UIGlobal.uiManager.instantiateAndAdd(uiMoodMessageWindow);
      }
      uiMoodMessageWindow.getUIInputText().setEditLength(textLengthMax);
      uiMoodMessageWindow.setTitle(title);
      uiMoodMessageWindow.setText(msg);
      uiMoodMessageWindow.getUIInputText().setText(defaultText);
      uiMoodMessageWindow.resume();
    }

    public void CreateInputNumber(string title, string msg, int minNumber, int maxNumber)
    {
      if (uiInputNumberPopup == null)
      {
        uiInputNumberPopup = UIPopupWindow.createNewPopupWindowForInputNumber(UICanvasManager.getInstance().getCanvas((int)UICanvasManager.CanvasType.FIELD_POPUP_HIGH), title, msg, _menuContext.message.commonMessage.GetMessage(105), _menuContext.message.commonMessage.GetMessage(104));
        uiInputNumberPopup.setEnableAlertBack(true);
        UIGlobal.uiManager.instantiateAndAdd(uiInputNumberPopup);
      }
      // Each call resets the window: it applies the limits, clears both input texts, hides the
      // number buttons and sets the starting value to 1.
      uiInputNumberPopup.setInputedNumberLimit(minNumber, maxNumber);
      uiInputNumberPopup.getUIInputNumber().setTexts(string.Empty, string.Empty);
      uiInputNumberPopup.getUIInputNumber().hideInputNumberButtons();
      uiInputNumberPopup.setInputedNumber(1);
    }

    #endregion
  }
}
