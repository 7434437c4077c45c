/*
 * Builds a right-anchored information panel for one lottery shop entry that slides in from the
 * right. It shows a framed window with a name, a period line, a banner icon, an exchange button
 * and a cost line. All widgets hang under one animation object, so positioning, sizing and
 * open/close animations move them together. SetLotteryShopData fills the texts and starts loading
 * the banner, and Update must then be called each frame until the banner is ready and shown. The
 * button's enabled state combines the panel's own flag with an outer enable passed to
 * TotalizedEnableStatedChanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Briletro {
    public class LegacyUILotteryShopInformation {
        /// <summary>
        /// Used both for the animation object's size and for the nine-patch frame, so the frame
        /// covers the whole panel.
        /// </summary>
        const int Width = 560;
        const int Height = 560;

        /// <summary>
        /// The button is 80 high, so it spans y -60 to -140, and the cost text at -154 sits just
        /// below it.
        /// </summary>
        const float ExchangeButtonPositionY = -100.0f;
        const float ExchangeCostPositionY = -154.0f;

        /// <summary>
        /// Root of the panel, and every widget is parented to its transform.
        /// </summary>
        LegacyUIAnimationObjectNew _animObject;

        CustomText _nameText;
        LegacyUIRawImage _lineImage;
        LegacyUIRawImage _windowImage;
        LegacyUIRawImage _windowCenterImage;
        LegacyUIRawImage _windowTopImage;
        LegacyUIRawImage _windowBottomImage;
        LegacyUIRawImageButton _exchangeButton;
        CustomText _exchangeCostText;
        CustomText _exchangePeriod;
        LegacyUIRawImage _iconImage;
        /// <summary>
        /// Owns the banner loads and is told to delete all of them in Destroy.
        /// </summary>
        UIResourceManager _uiResourceManager = new UIResourceManager(1);
        /// <summary>
        /// Non-null while a banner load is pending, and Update polls it until it is ready.
        /// </summary>
        IResource _loadingResource;
        /// <summary>
        /// The panel's own enable request, kept apart from the outer enable so
        /// TotalizedEnableStatedChanged can combine the two.
        /// </summary>
        bool _enableControl = true;

        /// <summary>
        /// The window pieces are created first because later uGUI siblings draw on top, which keeps
        /// the button, texts and icon above the frame.
        /// </summary>
        public LegacyUILotteryShopInformation(UICanvas uiCanvas, LegacyUICreator uiCreator) {
            _animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, string.Empty);
            _animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight);
            _animObject.SetAnchor(RectTransformAnchor.Right);
            _animObject.SetActive(false);

            var parent = _animObject.GetTransform();

            CreateWindow(parent, uiCreator);
            _exchangeButton = CreateExchangeButton(parent, uiCreator);
            // The cost text uses the same x of 140, so it is centred under the button.
            _exchangeButton.SetPosition(140.0f, ExchangeButtonPositionY);

            _exchangeCostText = CreateExchangeCostText(parent, uiCreator);
            _exchangeCostText.SetPosition(140.0f, ExchangeCostPositionY);

            _exchangePeriod = uiCreator.CreateText();
            _exchangePeriod.transform.SetParent(parent, false);
            _exchangePeriod.alignment = TextAnchor.UpperCenter;
            _exchangePeriod.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
            _exchangePeriod.SetFontSize(22);
            _exchangePeriod.SetPosition(0.0f, 35.0f);

            _iconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
            _iconImage.SetParent(parent);
            _iconImage.SetAnchor(RectTransformAnchor.Center);
            _iconImage.SetSize(512, 160);
            _iconImage.SetPosition(0, 130);

            SetSize(Width, Height);
        }

        /// <summary>
        /// The null check makes a second call skip the animation object, but deleteAll still runs
        /// on every call.
        /// </summary>
        public void Destroy() {
            if (_animObject != null) {
                _animObject.Destroy();
                _animObject = null;
            }
            _uiResourceManager.deleteAll();
        }

        /// <summary>
        /// If this is not called every frame after SetLotteryShopData, a banner that finishes
        /// loading is never shown.
        /// </summary>
        public void Update() {
            if (_loadingResource != null) {
                SetIconImage();
            }
        }

        /// <summary>
        /// The icon is hidden and any pending load reference is dropped before the new banner is
        /// requested, so Update cannot apply a previous entry's banner. A bannerId of 0 leaves the
        /// icon hidden.
        /// </summary>
        public void SetLotteryShopData(UILotteryShopData lotteryShopData, SaveData saveData, Inventory inventory, FieldMessageResource message) {
            var data = lotteryShopData.lotteryShopData;

            _nameText.text = data.name;
            // Message 4 takes the end interval, the announce time and the residual number as its
            // placeholders.
            _exchangePeriod.text = TextUtil.Replace(message.lotteryShopMenuMessage.GetMessage(4), data.endTimeIntervalString, data.resultAnnounceTimeString, data.residualNumber.ToString());
            
            _exchangeButton.SetText(TextUtil.Replace(message.lotteryShopMenuMessage.GetMessage(5), lotteryShopData.stack.ToString()));
            // Shows the total cost for the whole stack.
            _exchangeCostText.text = GetExchangeCostText(data.costZell, lotteryShopData.stack, message);

            _iconImage.SetActive(false);
            _loadingResource = null;
            SetIcon(data.bannerId, saveData);
        }

        public bool GetExchangePushedFlag() {
            return _exchangeButton.GetPushedFlag();
        }

        public void SetExchangeButtonEnabled(bool b) {
            SetExchangeButtonEnabled(b, _exchangeButton, _exchangeCostText);
        }

        public void SetPosition(float x, float y) {
            _animObject.SetPosition(x, y);
        }

        public void SetSize(float width, float height) {
            _animObject.SetSize(width, height);
        }

        public Vector2 GetSize() {
            return _animObject.GetSize();
        }

        public void SetEnableControl(bool b) {
            _enableControl = b;
            _exchangeButton.SetEnableControl(b);
        }

        /// <summary>
        /// Works as a logical AND. With an outer true and _enableControl false the button is
        /// disabled, and with an outer false it is disabled whatever the flag says.
        /// </summary>
        public void TotalizedEnableStatedChanged(bool enable) {
            if (enable) {
                enable = _enableControl;
            }
            _exchangeButton.SetEnableControl(enable);
        }

        public void StartOpenAnimation() {
            _animObject.StartOpenAnimation();
            SetEnableControl(true);
        }

        /// <summary>
        /// Control is turned off as the close starts, so the button cannot register presses while
        /// the panel slides out.
        /// </summary>
        public void StartCloseAnimation() {
            _animObject.StartCloseAnimation();
            SetEnableControl(false);
        }

        public bool IsAnimation() {
            return _animObject.IsAnimation();
        }

        /// <summary>
        /// Every piece is cut from the common texture by pixel UVs. The 64x64 centre patch is tiled
        /// over 512x512, top and bottom strips close the ends, and the 560x560 nine-patch frame
        /// with 40-pixel borders is created after them so it draws over their edges.
        /// </summary>
        void CreateWindow(RectTransform parent, LegacyUICreator uiCreator)
        {
            var commonTexture = UIResource.getResource(UIPreset.GetCommonTexture());

            _windowCenterImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Tile, uiCreator);
            _windowCenterImage.SetParent(parent);
            _windowCenterImage.SetImage(commonTexture);
            _windowCenterImage.SetUVPixel(624, 152, 64, 64);
            _windowCenterImage.SetSize(512, 512);

            _windowTopImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
            _windowTopImage.SetParent(parent);
            _windowTopImage.SetImage(commonTexture);
            _windowTopImage.SetUVPixel(656, 592, 8, 48);
            _windowTopImage.SetSize(512, 48);
            _windowTopImage.SetPosition(0, 232);

            _windowBottomImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
            _windowBottomImage.SetParent(parent);
            _windowBottomImage.SetAnchor(RectTransformAnchor.Bottom);
            _windowBottomImage.SetImage(commonTexture);
            _windowBottomImage.SetUVPixel(656, 640, 8, 48);
            _windowBottomImage.SetNinePatchBorder(0, 40.0f, 0, 0);
            _windowBottomImage.SetSize(512, 48);
            // Size is set first because the position reads it: 24 + 48 / 2 = 48 above the bottom
            // anchor.
            _windowBottomImage.SetPosition(0, 24.0f + _windowBottomImage.GetSize().y / 2.0f);

            _windowImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
            _windowImage.SetParent(parent);
            _windowImage.SetImage(commonTexture);
            _windowImage.SetUVPixel(512, 512, 88, 88);
            _windowImage.SetNinePatchBorder(40, 40, 40, 40);
            _windowImage.SetSize(Width, Height);

            _nameText = uiCreator.CreateText();
            _nameText.transform.SetParent(parent, false);
            _nameText.rectTransform.SetAnchor(RectTransformAnchor.Center);
            _nameText.alignment = TextAnchor.MiddleCenter;
            _nameText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
            _nameText.SetFontSize(22);
            // 228 + 17 = 245, which puts the name 17 above the separator line placed at y 228.
            _nameText.rectTransform.anchoredPosition = new Vector2(0, 228+ 17);

            _lineImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
            _lineImage.SetParent(parent);
            _lineImage.SetImage(commonTexture);
            _lineImage.SetUVPixel(512, 496, 24, 8);
            _lineImage.SetNinePatchBorder(8, 0, 8, 0);
            _lineImage.SetSize(448, 8);
            _lineImage.SetPosition(0, 228);
        }

        /// <summary>
        /// A 56x56 nine-patch with 24-pixel borders is stretched to 160x80. The collider is given
        /// the same size, so the touch area matches what is drawn.
        /// </summary>
        LegacyUIRawImageButton CreateExchangeButton(RectTransform parent, LegacyUICreator uiCreator) {
            var texture = UIResource.getResource(UIPreset.GetCommonTexture());

            var b = new LegacyUIRawImageButton(uiCreator);
            b.SetParent(parent);
            b.SetAnchor(RectTransformAnchor.Center);
            b.baseImage.SetImage(texture);
            b.baseImage.SetUVPixel(512, 88, 56, 56);
            b.baseImage.SetNinePatchBorder(24, 24, 24, 24);
            b.SetSize(160, 80);
            b.SetColliderSize(160, 80);
            b.SetFontSize(28);
            b.SetTextColor(UIGlobal.NORMAL_TEXT_COLOR_BLACK);

            return b;
        }

        CustomText CreateExchangeCostText(RectTransform parent, LegacyUICreator uiCreator) {
            var text = uiCreator.CreateText();
            text.transform.SetParent(parent, false);
            text.alignment = TextAnchor.UpperCenter;
            text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
            text.SetFontSize(22);
            // A height of 22 matches the font size, and the black outline is applied on top of the
            // white text.
            text.rectTransform.sizeDelta = new Vector2(0, 22);
            text.SetOutlineEnabled(true);
            text.SetOutlineColor(UIGlobal.NORMAL_TEXT_COLOR_BLACK);
            return text;
        }

        /// <summary>
        /// Enabled text colours are always rebuilt from the base constants, so switching back and
        /// forth never compounds the DISABLED_COLOR dimming.
        /// </summary>
        void SetExchangeButtonEnabled(bool b, LegacyUIRawImageButton button, CustomText costText) {
            button.SetEnableControlReserve(b);
            button.SetEnableControlColor(b);

            var textColor = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
            var costColor = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
            if (b) {
                button.SetTextColor(textColor);
                costText.color = costColor;
            } else {
                button.SetTextColor(textColor * UIGlobal.DISABLED_COLOR);
                costText.color = costColor * UIGlobal.DISABLED_COLOR;
            }
        }

        /// <summary>
        /// A positive cost is multiplied by the stack and comma-formatted into message 17. For
        /// example, 1500 × 3 gives 4,500. A cost of zero or less gives an empty string, which
        /// leaves the cost line blank.
        /// </summary>
        string GetExchangeCostText(int costZell, int stack, FieldMessageResource message) {
            string costText;
            if (costZell > 0) {
                costText = TextUtil.Replace(message.lotteryShopMenuMessage.GetMessage(17), TextUtil.GetNumberTextWithComma(costZell * stack));
            } else {
                costText = string.Empty;
            }
            return costText;
        }

        /// <summary>
        /// The image is cleared before loading so the old banner is not reused. SetIconImage is
        /// called right away in case the resource is already ready.
        /// </summary>
        void SetIcon(int bannerId, SaveData saveData)
        {
            if (bannerId != 0)
            {
                var path = saveData.GetLanguagePath("014_bana_" + bannerId);
                _iconImage.SetImageForDefaultMaterial(null);
                _loadingResource = _uiResourceManager.startLoading(path);
                SetIconImage();
            }
        }

        /// <summary>
        /// Expects _loadingResource to be non-null. Once the resource is ready, it applies the full
        /// 512x160 region, which matches the icon size, and clears the reference so Update stops
        /// polling.
        /// </summary>
        void SetIconImage()
        {
            if (_loadingResource.IsReady())
            {
                _iconImage.SetImage(_loadingResource.GetResource());
                _iconImage.SetUVPixel(0, 0, 512, 160);
                _iconImage.SetActive(true);
                _loadingResource = null;
            }
        }
    }
}
