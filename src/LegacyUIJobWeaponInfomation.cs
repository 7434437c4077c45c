/*
 * Builds and runs a 560×560 information window for one job weapon, anchored to the canvas's
 * top-right corner. The window holds a name label, frame images, an action button and five child
 * views: status list, model view, rarity/limit-break/equip-slot info, ability list and material
 * list. The constructor first creates the window through CreateWindow and then gives the child
 * views the animated object's transform. SetJobWeaponData or UpdateInformation pushes one item's
 * data into every child. Update and UpdateLoopAnimation pass each tick on to the children, and a
 * request flag set by the open and close calls holds back the model view until the slide has
 * stopped.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
public class LegacyUIJobWeaponInfomation : IUIAnimationLoop
{
    const int Width = 560;
    const int Height = 560;
    const float RotateSensitivity = 0.75f;

    private JobWeaponMenuContext _context;

    private UICanvas _uiCanvas;
    private UIJobWeaponItemData _data;
    private LegacyUIAnimationObjectNew _animObject;
    private CustomText _nameText;
    private LegacyUIRawImage _lineImage;
    private LegacyUIRawImage _windowImage;
    private LegacyUIRawImage _windowCenterImage;
    private LegacyUIRawImage _windowTopImage;
    private LegacyUIRawImage _windowBottomImage;
    private LegacyUIJobWeaponStatusItemList _statusList;
    private LegacyUIJobWeaponModelView _modelView;
    private LegacyUIJobWeaponItemInfomation _itemInfo;
    private LegacyUIJobWeaponAbilityList _abilityList;
    private LegacyUIJobWeaponMaterialList _materialList;
    private LegacyUIRawImageButton _button;

    /// <summary>
    /// Set by StartOpenAnimation and StartCloseAnimation. UpdateLoopAnimation clears it the first
    /// time it sees the animation stopped, so the model-view check runs once per open or close.
    /// </summary>
    private bool _isRequestAnimation = false;

    public LegacyUIJobWeaponInfomation(UICanvas uiCanvas, LegacyUICreator uiCreator, JobWeaponMenuContext inContext)
    {
        _uiCanvas = uiCanvas;
        _context = inContext;

        // CreateWindow must run first. It creates _animObject, whose transform parents the views
        // built below, and it creates _nameText and _button, which later calls use directly.
        // SetSize at the end also depends on _animObject.
        CreateWindow(uiCreator);

        UnityEngine.RectTransform parent = _animObject.GetTransform();

        _statusList = new LegacyUIJobWeaponStatusItemList(parent, _context, uiCreator);

        // Unlike the other views, the model view receives the canvas rather than the window
        // transform, and LocateObjects positions it with its own call.
        _modelView = new LegacyUIJobWeaponModelView(_context, _uiCanvas, uiCreator);

        _itemInfo = new LegacyUIJobWeaponItemInfomation(parent, uiCreator);

        _abilityList = new LegacyUIJobWeaponAbilityList(parent, _context, uiCreator);

        _materialList = new LegacyUIJobWeaponMaterialList(parent, _context, uiCreator);

        SetSize(Width, Height);
    }

    /// <summary>
    /// Passes each frame on to the four children that take an Update. The item-info view is not
    /// updated here and changes only through the data and visibility setters.
    /// </summary>
    public void Update()
    {
        _materialList.Update();
        _abilityList.Update();
        _statusList.Update();
        _modelView.Update();
    }

    /// <summary>
    /// Releases the button, the child views and finally the animated window. Each field is nulled,
    /// so a second Destroy skips what is already gone.
    /// </summary>
    public void Destroy()
    {
        if (_button != null)
        {
            _button.Destroy();
            _button = null;
        }

        if (_materialList != null)
        {
            _materialList.Destroy();
            _materialList = null;
        }

        if (_abilityList != null)
        {
            _abilityList.Destroy();
            _abilityList = null;
        }

        if (_itemInfo != null)
        {
            _itemInfo.Destroy();
            _itemInfo = null;
        }

        if (_modelView != null)
        {
            _modelView.Destroy();
            _modelView = null;
        }

        if (_statusList != null)
        {
            _statusList.Destroy();
            _statusList = null;
        }

        if (_animObject != null)
        {
            _animObject.Destroy();
            _animObject = null;
        }
    }

    public void LocateObjects()
    {
        // Starts from the negated right and top edges of the canvas, then shifts the window by 280
        // (half of Width and Height) plus fixed margins. In portrait with a top edge of 640, y =
        // -640 - 280 - 80 = -1000. In landscape with top 360 and height 720, y = -360 + 360 - 720
        // - 24 = -744.
        float x = -_uiCanvas.getCoords().getRightX();
        float y = -_uiCanvas.getCoords().getTopY();

        //現状、基本装備欄からのみ開く動作のみのため、遷移後に影響の出る動的レイアウトはやめておきましょう
        if (Hardware.IsLandscape())
        {
            float height = _uiCanvas.getCoords().getHeight();
            _animObject.SetPosition(x - 280.0f, y + (280.0f + 80.0f) - height - 24.0f);
        }
        else
        {
            _animObject.SetPosition(x - 280.0f, y - 280.0f - 80.0f);
        }

        _modelView.LocateObjects();
    }

    public UIJobWeaponItemData GetItemData()
    {
        return _data;
    }

    public void SetSize(float width, float height)
    {
        _animObject.SetSize(width, height);
    }

    /// <summary>
    /// Returns early when the incoming item has the same master id as the current one, so choosing
    /// the same weapon again refreshes nothing. Changes to that item's unique data (overLimit,
    /// slots, abilities) only show through UpdateInformation, which repeats these steps without the
    /// check. The first call always proceeds because _data starts null, and inData must be non-null
    /// since its masterData is read.
    /// </summary>
    public void SetJobWeaponData(UIJobWeaponItemData inData)
    {
        //同じなら処理しても無駄なので
        if (_data != null && _data.masterData.id == inData.masterData.id)
        {
            return;
        }

        _data = inData;

        _nameText.text = _data.masterData.name;

        _statusList.UpdateList(_data, _context.masterDatas);
        // The status list scrolls back to the top every time it is refilled.
        _statusList.SetScrollPosition(0.0f);

        _modelView.SetItemData(_data.masterData, _context.masterDatas, _context.saveData);

        _itemInfo.SetItemData(_data, _context.masterDatas);

        // The rows come from the GetAbilityData overload that takes no master data, so their name
        // is left unset.
        List<UIJobWeaponAbilityData> ability = _data.GetAbilityData();
        _abilityList.UpdateList(ability);

        _materialList.UpdateList(_data);
    }

    /// <summary>
    /// Refills every child from the current _data without the same-id check. SetJobWeaponData must
    /// have run first, because _data is used directly.
    /// </summary>
    public void UpdateInformation()
    {
        _nameText.text = _data.masterData.name;

        _statusList.UpdateList(_data, _context.masterDatas);
        _statusList.SetScrollPosition(0.0f);

        _modelView.SetItemData(_data.masterData, _context.masterDatas, _context.saveData);
        _itemInfo.SetItemData(_data, _context.masterDatas);

        List<UIJobWeaponAbilityData> ability = _data.GetAbilityData();
        _abilityList.UpdateList(ability);

        _materialList.UpdateList(_data);
    }

    /// <summary>
    /// Refreshes only the material list, from the given data rather than _data, and leaves the rest
    /// of the window and _data unchanged.
    /// </summary>
    public void SetDataForMaterialList(UIJobWeaponItemData inData)
    {
        _materialList.UpdateList(inData);
    }

    /// <summary>
    /// Turns input on or off for the four interactive children and the button; the item-info view
    /// is not part of this.
    /// </summary>
    public void SetEnableControl(bool b) {
        _statusList.SetEnableControl(b);
        _modelView.SetEnableControl(b);
        _abilityList.SetEnableControl(b);
        _materialList.SetEnableControl(b);
        _button.SetEnableControl(b);
    }

    public void SetActiveStatusList(bool b)
    {
        _statusList.SetActive(b);
    }

    public void SetActiveModelView(bool b)
    {
        _modelView.SetActive(b);
    }

    /// <summary>
    /// The hidden flag is set before SetRarity because SetRarity reads it. Hiding, or showing with
    /// no item loaded, both clear the rarity display. The limit-break and equip-slot methods below
    /// use the same order.
    /// </summary>
    public void SetActiveItemInfoRarity(bool b)
    {
        _itemInfo.SetIsHiddenRarity(!b);
        if (b && _data != null) {
            _itemInfo.SetRarity(_data);
        } else {
            _itemInfo.SetRarity(null);
        }
    }
    public void SetActiveItemInfoLimitBreak(bool b)
    {
        _itemInfo.SetIsHiddenLimitBreak(!b);
        if (b && _data != null)
        {
            _itemInfo.SetLimitBreak(_data, _context.masterDatas);
        }
        else
        {
            _itemInfo.SetLimitBreak(null, _context.masterDatas);
        }
    }
    public void SetActiveItemInfoEquipSlot(bool b)
    {
        _itemInfo.SetIsHiddenEquipSlot(!b);
        if (b && _data != null)
        {
            _itemInfo.SetEquipSlot(_data);
        }
        else
        {
            _itemInfo.SetEquipSlot(null);
        }
    }

    public void SetActiveAbilityList(bool b)
    {
        _abilityList.SetActive(b);
    }

    public void SetActiveMaterialList(bool b)
    {
        _materialList.SetActive(b);
    }

    public void SetActiveButton(bool b)
    {
        _button.SetActive(b);
    }

    public void SetAbilityListHighlight(int categoryId)
    {
        _abilityList.SetHightlight(categoryId);
    }

    public void SetButtonText(string msg)
    {
        _button.SetText(msg);
    }

    public bool GetButtonPushedFlag()
    {
        return _button.GetPushedFlag();
    }

    public bool GetIsEnableBuild()
    {
        return _materialList.GetIsEnableBuild();
    }

    /// <summary>
    /// Builds the window root and its decorations. The root slides in from the right, is anchored
    /// top-right, starts inactive and is given this instance through SetLoopObject.
    /// </summary>
    private void CreateWindow(LegacyUICreator uiCreator)
    {
        _animObject = new LegacyUIAnimationObjectNew(_uiCanvas.canvasTransform, "JobWeaponInfo");
        _animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight);
        _animObject.SetAnchor(RectTransformAnchor.TopRight);
        _animObject.SetActive(false);
        _animObject.SetLoopObject(this);

        RectTransform parent = _animObject.GetTransform();
        // All the frame pieces and the button base cut their sprites from this one shared texture,
        // each by a pixel UV rectangle.
        UnityEngine.Object uiResource = UIResource.getResource(UIPreset.GetCommonTexture());

        _windowCenterImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Tile, uiCreator);
        _windowCenterImage.SetParent(parent);
        _windowCenterImage.SetImage(uiResource);
        _windowCenterImage.SetUVPixel(624, 152, 64, 64);
        _windowCenterImage.SetSize(512.0f, 512.0f);

        _windowTopImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
        _windowTopImage.SetParent(parent);
        _windowTopImage.SetImage(uiResource);
        _windowTopImage.SetUVPixel(656, 592, 8, 48);
        _windowTopImage.SetSize(512.0f, 48.0f);
        _windowTopImage.SetPosition(0.0f, 232.0f);

        _windowBottomImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
        _windowBottomImage.SetParent(parent);
        _windowBottomImage.SetAnchor(RectTransformAnchor.Bottom);
        _windowBottomImage.SetImage(uiResource);
        _windowBottomImage.SetUVPixel(656, 640, 8, 48);
        _windowBottomImage.SetNinePatchBorder(0.0f, 40.0f, 0.0f, 0.0f);
        _windowBottomImage.SetSize(512.0f, 270.0f);
        _windowBottomImage.SetPosition(0.0f, 164.0f);

        _windowImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
        _windowImage.SetParent(parent);
        _windowImage.SetImage(uiResource);
        _windowImage.SetUVPixel(512, 512, 88, 88);
        // With 40-pixel borders on every side, the corners stay unscaled while the 88×88 cut
        // stretches to 560×560, the same as Width and Height.
        _windowImage.SetNinePatchBorder(40.0f, 40.0f, 40.0f, 40.0f);
        _windowImage.SetSize(560.0f, 560.0f);

        _lineImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
        _lineImage.SetParent(parent);
        _lineImage.SetImage(uiResource);
        _lineImage.SetUVPixel(512, 496, 24, 8);
        _lineImage.SetNinePatchBorder(8.0f, 0.0f, 8.0f, 0.0f);
        _lineImage.SetSize(448.0f, 8.0f);
        _lineImage.SetPosition(0.0f, 228.0f);

        _nameText = uiCreator.CreateText();
        // Passing false keeps the text's local layout relative to the window instead of preserving
        // its world position.
        _nameText.transform.SetParent(parent, false);
        _nameText.rectTransform.SetAnchor(RectTransformAnchor.Center);
        _nameText.alignment = UnityEngine.TextAnchor.MiddleCenter;
        _nameText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
        _nameText.SetFontSize(22);
        _nameText.rectTransform.anchoredPosition = new UnityEngine.Vector2(0.0f, 245.0f);

        _button = new LegacyUIRawImageButton(uiCreator);
        _button.SetParent(parent);
        _button.SetAnchor(RectTransformAnchor.Center);
        _button.SetFontSize(40);
        _button.SetTextOutlineEnabled(true);
        _button.baseImage.SetImage(uiResource);
        _button.baseImage.SetUVPixel(584, 400, 56, 48);
        _button.baseImage.SetNinePatchBorder(24.0f, 0.0f, 24.0f, 0.0f);
        _button.SetSizeAndColliderSize(360.0f, 80.0f);
        _button.SetPosition(0.0f, -200.0f);
        // The button starts hidden. Callers show it with SetActiveButton and set its label with
        // SetButtonText.
        _button.SetActive(false);
    }

    public bool IsAnimation()
    {
        return _animObject.IsAnimation();
    }

    public bool IsOpen()
    {
        return _animObject.IsOpen();
    }

    /// <summary>
    /// Raising the flag lets UpdateLoopAnimation show the model view once the slide finishes.
    /// </summary>
    public void StartOpenAnimation()
    {
        _animObject.StartOpenAnimation();
        _isRequestAnimation = true;
    }

    /// <summary>
    /// On close, the model view is hidden at once rather than after the animation ends.
    /// </summary>
    public void StartCloseAnimation()
    {
        _isRequestAnimation = true;
        _animObject.StartCloseAnimation();
        _modelView.SetActive(false);
    }

    /// <summary>
    /// After a requested animation stops, the model view is turned on only if the window ended
    /// open; after a close it stays hidden. For example, after StartOpenAnimation every tick does
    /// nothing while IsAnimation is true, and the first tick after it stops shows the model and
    /// clears the flag.
    /// </summary>
    public void UpdateLoopAnimation(float t)
    {
        //アニメーションの種類の都合、一番最後にモデルをつけてやる
        if (_isRequestAnimation && !_animObject.IsAnimation())
        {
            if (_animObject.IsOpen())
            {
                _modelView.SetActive(true);
            }

            _isRequestAnimation = false;
        }

        // The three list children get the animation time on every tick, whatever the state of the
        // request flag.
        _materialList.UpdateLoopAnimation(t);
        _abilityList.UpdateLoopAnimation(t);
        _statusList.UpdateLoopAnimation(t);
    }
}
}
