/*
 * Builds one gacha banner row for a table view: a banner picture loaded by id, a fixed frame, two
 * GachaButton halves and two invisible click areas. The row's SetData starts the banner load and
 * gives the same GachaData to both buttons. Each button then picks its label, price, icon and push
 * state from the gacha type and from whether it is the left or the right half. Update must be
 * called each frame until the banner resource is ready. The hit-test methods turn a pointer event
 * into a button, a preview id or a web view press, using the sold-out and remaining-count flags
 * that SetData also reads.
 */
namespace Briletro
{
    using System;

    /// <summary>
    /// One half of a row's button pair: a nine-patch frame with a collider, a cost icon, a cost
    /// text and a count text, all parented under the frame so they move with it.
    /// </summary>
    public class GachaButton
    {
        /// <summary>
        /// isLeft fixes the side for the object's lifetime and decides which branch of SetData
        /// applies; hasContinuous is only stored.
        /// </summary>
        public GachaButton(UnityEngine.Object imageResources, bool isLeft, bool hasContinuous, Message shopMessage)
        {
            this.HasContinuous = hasContinuous;
            this.isLeftButton = isLeft;
            this.shopMessage = shopMessage;
            this.GachaButtonImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect);
            this.GachaButtonImage.SetAnchor(RectTransformAnchor.Center);
            this.GachaButtonImage.SetImage(imageResources);
            this.GachaButtonImage.SetUVPixel(512, 88, 56, 56);
            this.GachaButtonImage.SetNinePatchBorder(24f, 24f, 24f, 24f);
            // The collider below reads this size back through GetSize, so the clickable area
            // follows the drawn 204 by 48 frame without a second edit.
            this.GachaButtonImage.SetSize(204f, 48f);
            // This position is replaced at the end of the constructor, which keeps the -70
            // vertical offset but moves the frame sideways by half its width.
            this.GachaButtonImage.SetPosition(0f, -70f);
            this.costIconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect);
            this.costIconImage.SetImage(imageResources);
            this.costIconImage.SetParent(this.GachaButtonImage.GetRectTransform());
            this.costIconImage.SetSize(32f, 32f);
            // The cost text starts at the frame's centre; SetData moves it to x = 50 when it sits
            // beside the count text and back to zero when it is the only label.
            this.gachacostText = GlobalData.CreateClipRectText();
            this.gachacostText.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
            this.gachacostText.SetFontSize(22);
            this.gachacostText.alignment = UnityEngine.TextAnchor.MiddleCenter;
            this.gachacostText.rectTransform.SetParent(this.GachaButtonImage.GetRectTransform(), false);
            this.gachacostText.rectTransform.sizeDelta = new UnityEngine.Vector2(0f, 22f);
            this.gachaNumberText = GlobalData.CreateClipRectText();
            this.gachaNumberText.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
            this.gachaNumberText.SetFontSize(22);
            this.gachaNumberText.alignment = UnityEngine.TextAnchor.MiddleCenter;
            this.gachaNumberText.rectTransform.SetParent(this.GachaButtonImage.GetRectTransform(), false);
            // The count text sits 50 left of centre, mirroring the cost text's x = 50, so a count
            // and a price share one frame without overlapping.
            this.gachaNumberText.rectTransform.anchoredPosition = new UnityEngine.Vector2(-50f, 0f);
            this.gachaNumberText.rectTransform.sizeDelta = new UnityEngine.Vector2(0f, 22f);
            // A separate child object carries the RectTransform, the BoxCollider2D and the
            // LegacyUICollider that SetData switches on and off through setEnablePush.
            var gameObject = new UnityEngine.GameObject("button");
            gameObject.AddComponent<UnityEngine.RectTransform>();
            gameObject.AddComponent<UnityEngine.BoxCollider2D>();
            this.GachaButtonCollier = gameObject.AddComponent<LegacyUICollider>();
            this.GachaButtonCollier.transform.SetParent(this.GachaButtonImage.GetRectTransform(), false);
            this.GachaButtonCollier.SetSize(this.GachaButtonImage.GetSize().x, this.GachaButtonImage.GetSize().y);
            this.GachaButtonImage.SetAlphaColor(1f);
            // With the frame width of 204, the left button is centred at x = -102 and the right
            // one at x = 102, so the two frames meet edge to edge at the row's centre.
            this.GachaButtonImage.GetRectTransform().anchoredPosition = this.isLeftButton ?
                new UnityEngine.Vector2(-this.GachaButtonImage.GetSize().x / 2f, -70f) :
                new UnityEngine.Vector2(this.GachaButtonImage.GetSize().x / 2f, -70f);
        }

        /// <summary>
        /// Assigned only in SetData; the row's hit tests and preview lookups read its flags, so
        /// SetData has to run first.
        /// </summary>
        public GachaData GachaData;

        public LegacyUICollider GachaButtonCollier;

        public LegacyUIRawImage GachaButtonImage;

        public bool HasContinuous;

        private readonly LegacyUIRawImage costIconImage;

        private readonly CustomText gachacostText;

        private readonly CustomText gachaNumberText;

        /// <summary>
        /// Holds the continuation count only after SetData took the Stepup or Free right-hand
        /// branch; the other branches leave any earlier value unchanged.
        /// </summary>
        public int gachaNumber;

        private bool isLeftButton;

        private Message shopMessage;

        /// <summary>
        /// Sold out is checked before the type, so a sold-out ticket gacha yields -1 rather than
        /// -200; any other gacha returns its own gacha_id.
        /// </summary>
        public int getPreviewGachaId()
        {
            if (this.GachaData.soldoutFlag)
            {
                return -1;
            }

            if (this.GachaData.gachaType == GachaType.Ticket)
            {
                return -200;
            }

            return this.GachaData.gacha_id;
        }

        /// <summary>
        /// Reads the ticket id straight from the gacha parameters, whatever the gacha type.
        /// </summary>
        public int getTicketId()
        {
            return this.GachaData.gachaParam.ticketId;
        }

        /// <summary>
        /// Lays out this button for one gacha. In most branches the left half becomes a plain text
        /// label with a transparent frame and a hidden icon, while the right half shows a count, a
        /// price and an icon. The default branch, used for any type not listed, is the one where
        /// the left half shows a single-draw price.
        /// </summary>
        public void SetData(GachaData gachaData)
        {
            var gachaParam = gachaData.gachaParam;
            var gachaType = gachaData.gachaType;
            this.GachaData = gachaData;
            // The item is reused for other banners, so the frame and the cost icon are shown again
            // first; a button that only shows a label hides them below.
            this.GachaButtonImage.SetAlphaColor(1f);
            this.costIconImage.SetActive(true);

            // The count text's active state and the cost text's position are not reset above, so a
            // branch that leaves them alone keeps whatever the previous gacha set.
            switch (gachaType)
            {
                case GachaType.Stepup:
                    // Sold out hides the count, frame and icon on both halves; only the left half
                    // gets a centred message 99 label, and the right half is left blank.
                    if (this.GachaData.soldoutFlag)
                    {
                        this.gachaNumberText.rectTransform.gameObject.SetActive(false);
                        this.GachaButtonImage.SetAlphaColor(0f);
                        this.costIconImage.SetActive(false);
                        if (this.isLeftButton)
                        {
                            this.gachacostText.text = this.shopMessage.GetMessage(99);
                            this.gachacostText.rectTransform.anchoredPosition = UnityEngine.Vector2.zero;
                        }
                        else
                        {
                            this.gachacostText.text = string.Empty;
                        }
                    }
                    else
                    {
                        if (this.isLeftButton)
                        {
                            // Limited step-up gachas show the fixed message 97; the others fill
                            // template 43 with the current step, so step 3 puts "3" into the
                            // template through TextUtil.Replace.
                            if (this.GachaData.limitedGachaFlag)
                            {
                                this.gachacostText.text = this.shopMessage.GetMessage(97);
                            }
                            else
                            {
                                this.gachacostText.text =
                                    TextUtil.Replace(this.shopMessage.GetMessage(43), this.GachaData.step.ToString());
                            }

                            // The left half becomes a centred label with no frame, icon or count.
                            this.gachacostText.rectTransform.anchoredPosition = UnityEngine.Vector2.zero;
                            this.gachaNumberText.rectTransform.gameObject.SetActive(false);
                            this.GachaButtonImage.SetAlphaColor(0f);
                            this.costIconImage.SetActive(false);
                        }
                        else
                        {
                            // The right half shows a multi-draw: template 46 filled with
                            // Continuation, left of centre, and ContinuationPrice at x = 50 beside
                            // the icon. With Continuation 10 and ContinuationPrice 3000, the count
                            // text comes from template 46 with "10" and the cost text reads
                            // "3000".
                            this.gachaNumber = gachaParam.Continuation;
                            this.gachacostText.text = gachaParam.ContinuationPrice.ToString();
                            this.gachacostText.rectTransform.anchoredPosition = new UnityEngine.Vector2(50f, 0f);
                            this.gachaNumberText.text =
                                TextUtil.Replace(this.shopMessage.GetMessage(46), gachaParam.Continuation.ToString());
                            this.gachaNumberText.rectTransform.gameObject.SetActive(true);
                            this.costIconImage.SetUVPixel(928, 472, 32, 32);
                        }
                    }

                    break;
                case GachaType.Ticket:
                {
                    // Counts how many tickets of this id the player holds in the bag; only the
                    // left half shows the number.
                    var ownedTicketNumber =
                        GlobalData.userData.inventory.bag.CheckExistCountByMstId(gachaParam.ticketId);
                    // Both halves get this icon first; the left half hides it again below, and the
                    // right half in tutorial mode swaps it for the icon the other types show
                    // beside a price.
                    this.costIconImage.SetUVPixel(992, 472, 32, 32);
                    this.gachaNumberText.rectTransform.gameObject.SetActive(false);
                    if (this.isLeftButton)
                    {
                        this.gachacostText.text =
                            TextUtil.Replace(this.shopMessage.GetMessage(44), ownedTicketNumber.ToString());
                        this.gachacostText.rectTransform.anchoredPosition = UnityEngine.Vector2.zero;
                        this.GachaButtonImage.SetAlphaColor(0f);
                        this.costIconImage.SetActive(false);
                        // In tutorial mode message 86 replaces the owned count, so the bag
                        // lookup's result is not shown.
                        if (gachaData.tutorialFlag)
                        {
                            this.gachacostText.text = this.shopMessage.GetMessage(86);
                        }
                    }
                    else
                    {
                        // The right half shows a cost of one ticket, template 45 filled with "1",
                        // at x = 50.
                        this.gachacostText.text = TextUtil.Replace(this.shopMessage.GetMessage(45), "1");
                        this.gachacostText.rectTransform.anchoredPosition = new UnityEngine.Vector2(50f, 0f);
                        // Tutorial mode turns the right half into a count of "11" from template 46
                        // with a cost of "0" beside the price icon, in place of the one-ticket
                        // cost.
                        if (gachaData.tutorialFlag)
                        {
                            this.gachaNumberText.rectTransform.gameObject.SetActive(true);
                            this.gachaNumberText.text =
                                TextUtil.Replace(this.shopMessage.GetMessage(46), "11");
                            this.gachacostText.text = "0";
                            this.costIconImage.SetUVPixel(928, 472, 32, 32);
                            this.gachacostText.rectTransform.anchoredPosition = new UnityEngine.Vector2(50f, 0f);
                        }
                    }

                    break;
                }
                case GachaType.Free:
                {
                    // Left half: a centred message 98 label with no frame, icon or count.
                    if (this.isLeftButton)
                    {
                        this.gachacostText.text = this.shopMessage.GetMessage(98);
                        this.gachacostText.rectTransform.anchoredPosition = UnityEngine.Vector2.zero;
                        this.gachaNumberText.rectTransform.gameObject.SetActive(false);
                        this.GachaButtonImage.SetAlphaColor(0f);
                        this.costIconImage.SetActive(false);
                    }
                    else
                    {
                        // Right half: the same count, price and icon layout as the step-up right
                        // half.
                        this.gachaNumber = gachaParam.Continuation;
                        this.gachacostText.text = gachaParam.ContinuationPrice.ToString();
                        this.gachacostText.rectTransform.anchoredPosition = new UnityEngine.Vector2(50f, 0f);
                        this.gachaNumberText.text =
                            TextUtil.Replace(this.shopMessage.GetMessage(46), gachaParam.Continuation.ToString());
                        this.gachaNumberText.rectTransform.gameObject.SetActive(true);
                        this.costIconImage.SetUVPixel(928, 472, 32, 32);
                    }

                    break;
                }
                default:
                    // The default branch starts both halves from the two-text layout and then cuts
                    // it down when single draws are off or a limited count has run out.
                    this.gachaNumberText.rectTransform.gameObject.SetActive(true);
                    this.costIconImage.SetUVPixel(928, 472, 32, 32);
                    this.gachacostText.rectTransform.anchoredPosition = new UnityEngine.Vector2(50f, 0f);
                    // Left half: count "1" from template 46 and OncePrice as the cost.
                    if (this.isLeftButton)
                    {
                        this.gachaNumberText.text =
                            TextUtil.Replace(this.shopMessage.GetMessage(46), "1");
                        this.gachacostText.text = gachaParam.OncePrice.ToString();
                        // noSingle blanks the left half completely: empty text, hidden count,
                        // transparent frame and hidden icon. Only the other branch re-enables
                        // pushing.
                        if (gachaParam.noSingle)
                        {
                            this.gachacostText.text = string.Empty;
                            this.gachaNumberText.rectTransform.gameObject.SetActive(false);
                            this.GachaButtonImage.SetAlphaColor(0f);
                            this.costIconImage.SetActive(false);
                        }
                        else
                        {
                            this.gachaNumberText.rectTransform.gameObject.SetActive(true);
                            this.GachaButtonImage.SetAlphaColor(1f);
                            this.costIconImage.SetActive(true);
                            this.GachaButtonCollier.setEnablePush(true);
                        }

                        // This check runs after the noSingle choice, so it also applies to a half
                        // that noSingle has already blanked. Only an exact zero counts as used up:
                        // with limitOnce true and remainOnce 0, label 99 replaces the price and
                        // pushing is turned off, while remainOnce 2 keeps the price.
                        if (gachaData.limitOnce && gachaData.remainOnce == 0)
                        {
                            this.gachacostText.text = this.shopMessage.GetMessage(99);
                            this.GachaButtonCollier.setEnablePush(false);
                            this.costIconImage.SetActive(false);
                            this.gachacostText.rectTransform.anchoredPosition = UnityEngine.Vector2.zero;
                            this.gachaNumberText.rectTransform.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        // Right half: the Continuation count and ContinuationPrice, pushable
                        // unless limitContinuous is set and remainContinuous is exactly 0, in
                        // which case the same centred message 99 label is shown.
                        this.gachaNumberText.text =
                            TextUtil.Replace(this.shopMessage.GetMessage(46), gachaParam.Continuation.ToString());
                        this.gachacostText.text = gachaParam.ContinuationPrice.ToString();
                        this.GachaButtonCollier.setEnablePush(true);
                        if (gachaData.limitContinuous && gachaData.remainContinuous == 0)
                        {
                            this.gachacostText.text = this.shopMessage.GetMessage(99);
                            this.GachaButtonCollier.setEnablePush(false);
                            this.costIconImage.SetActive(false);
                            this.gachacostText.rectTransform.anchoredPosition = UnityEngine.Vector2.zero;
                            this.gachaNumberText.rectTransform.gameObject.SetActive(false);
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Hangs the frame, and with it the collider, the icon and both texts, under the given
        /// transform.
        /// </summary>
        public void SetParent(UnityEngine.RectTransform rectTransform)
        {
            this.GachaButtonImage.SetParent(rectTransform);
        }
    }

    /// <summary>
    /// A 504 by 232 table-view cell for one gacha: the banner strip, a frame, the left (single) and
    /// right (continuous) buttons and two transparent hotspots along the top.
    /// </summary>
    public class LegacyUIGachaWindowItem : LegacyUITableViewItemBase
    {
        private const int WIDTH = 504;

        private const int HEIGHT = 232;

        private LegacyUIRawImage bannerImage;

        private LegacyUIRawImage frameImage;

        private GachaButton oneceGachaButton;

        private GachaButton continuousGachaButton;

        private LegacyUIRawImage webViewClickImage;

        public LegacyUIRawImage previewClickImage;

        /// <summary>
        /// The handle Update still has to apply; it is cleared once the banner is shown.
        /// </summary>
        private IResource loadingBannerResource;

        /// <summary>
        /// The same handle, kept for unloading: SetData and Release unload it, so the banner stays
        /// loaded while this cell shows it.
        /// </summary>
        private IResource loadingBannerResourceCache;

        public LegacyUIGachaWindowItem(UnityEngine.RectTransform parent, Message shopMessage) :
            base(parent)
        {
            this.rectTransform.SetAnchor(RectTransformAnchor.Center);
            // The frame and both buttons draw from this one shared atlas, while the banner gets
            // its own resource for each gacha.
            var imageResource = UIResource.getResource(UIResource.NUM.LOGO_RES_START);
            this.bannerImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect);
            this.bannerImage.SetParent(this.rectTransform);
            // The banner is 160 high at y = 33 inside the 232-high frame, and it stays hidden
            // until Update has a loaded texture for it.
            this.bannerImage.SetPosition(0f, 33f);
            this.bannerImage.SetSize(504f, 160f);
            this.bannerImage.SetActive(false);
            this.frameImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect);
            this.frameImage.SetParent(this.rectTransform);
            this.frameImage.SetImage(imageResource);
            this.frameImage.SetUVPixel(0, 512, WIDTH, HEIGHT);
            this.frameImage.SetSize(504f, 232f);
            // The left button is created with isLeft true and the right one with false; both share
            // the shop message table.
            this.oneceGachaButton = new GachaButton(imageResource, true, false, shopMessage);
            this.oneceGachaButton.SetParent(this.rectTransform);
            this.continuousGachaButton = new GachaButton(imageResource, false, true, shopMessage);
            this.continuousGachaButton.SetParent(this.rectTransform);
            // Two 100 by 50 hotspots sit at y = 94 near the top corners, x = 175 for the web view
            // and x = -175 for the preview. Alpha 0 hides them, but their rectangles still serve
            // the hit tests below.
            this.webViewClickImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect);
            this.webViewClickImage.SetParent(this.rectTransform);
            this.webViewClickImage.SetSize(100f, 50f);
            this.webViewClickImage.SetPosition(175f, 94f);
            this.webViewClickImage.SetAlphaColor(0f);
            this.previewClickImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect);
            this.previewClickImage.SetParent(this.rectTransform);
            this.previewClickImage.SetSize(100f, 50f);
            this.previewClickImage.SetPosition(-175f, 94f);
            this.previewClickImage.SetAlphaColor(0f);
            this.SetSize(504f, 232f);
        }

        public UnityEngine.RectTransform GetConutinuousButtonRectTransform()
        {
            return this.continuousGachaButton.GachaButtonImage.GetRectTransform();
        }

        /// <summary>
        /// Unloads the previous banner's resource before requesting the new one, so a reused cell
        /// does not keep holding the old one. The path comes from gacha_icon_id1 through the
        /// language path helper; id 12 requests "009_bana_12" under "ui/". The banner image is not
        /// hidden here, so the old picture stays on screen until Update swaps in the new one.
        /// </summary>
        public void SetData(GachaData gachaData)
        {
            ResourceManager.Unload(this.loadingBannerResourceCache);
            this.loadingBannerResourceCache = ResourceManager.Load(GlobalData.saveData.GetLanguagePath("ui/",
                $"009_bana_{gachaData.gacha_icon_id1.ToString()}"));
            this.loadingBannerResource = this.loadingBannerResourceCache;
            this.oneceGachaButton.SetData(gachaData);
            this.continuousGachaButton.SetData(gachaData);
        }

        /// <summary>
        /// Polls the pending banner load. On the first frame IsReady returns true, it sets the
        /// texture, takes a 504 by 160 region from the origin, shows the banner and clears the
        /// pending handle, so this runs once per SetData.
        /// </summary>
        public void Update()
        {
            if (this.loadingBannerResource != null && this.loadingBannerResource.IsReady())
            {
                this.bannerImage.SetImage(this.loadingBannerResource.GetResource());
                this.bannerImage.SetUVPixel(0, 0, WIDTH, 160);
                this.bannerImage.SetActive(true);
                this.loadingBannerResource = null;
            }
        }

        /// <summary>
        /// Returns the button under the press, or null. The left button is refused when single
        /// draws are off or a limited single count is at zero; the right one when the gacha is sold
        /// out or a limited continuous count is at zero. Both buttons hold the same GachaData, so
        /// these flags all describe the gacha in this cell.
        /// </summary>
        public GachaButton GetPushedButtonFlag(UnityEngine.EventSystems.PointerEventData e)
        {
            if (this.oneceGachaButton.GachaButtonImage.GetRectTransform()
                .RectangleContainsScreenPoint(e.position, e.pressEventCamera))
            {
                if (this.oneceGachaButton.GachaData.gachaParam.noSingle)
                {
                    return null;
                }

                if (this.oneceGachaButton.GachaData.limitOnce && this.oneceGachaButton.GachaData.remainOnce == 0)
                {
                    return null;
                }

                return this.oneceGachaButton;
            }

            if (this.continuousGachaButton.GachaButtonImage.GetRectTransform()
                .RectangleContainsScreenPoint(e.position, e.pressEventCamera))
            {
                if (this.continuousGachaButton.GachaData.soldoutFlag)
                {
                    return null;
                }

                if (this.continuousGachaButton.GachaData.limitContinuous &&
                    this.continuousGachaButton.GachaData.remainContinuous == 0)
                {
                    return null;
                }

                return this.continuousGachaButton;
            }

            return null;
        }

        /// <summary>
        /// Returns the preview id when the left hotspot is hit, otherwise -1; a hit on a sold-out
        /// gacha also gives -1, so that value covers both cases.
        /// </summary>
        public int GetPushedPreviewButton(UnityEngine.EventSystems.PointerEventData e)
        {
            if (this.GetPushedPreviewButtonFlag(e))
            {
                return this.GetPreviewGachaId();
            }

            return -1;
        }

        /// <summary>
        /// Uses the left button's id when single draws are allowed and that id is not -1, otherwise
        /// asks the right button. Both read the same GachaData, so the result is the gacha id, -200
        /// for tickets, or -1 when sold out.
        /// </summary>
        private int GetPreviewGachaId()
        {
            if (!this.oneceGachaButton.GachaData.gachaParam.noSingle)
            {
                var getPreviewGachaId = this.oneceGachaButton.getPreviewGachaId();
                if (getPreviewGachaId != -1)
                {
                    return getPreviewGachaId;
                }
            }

            return this.continuousGachaButton.getPreviewGachaId();
        }

        /// <summary>
        /// The ticket id is read from the right button's data, which is the same GachaData the left
        /// button holds.
        /// </summary>
        public int GetTicketId()
        {
            return this.continuousGachaButton.getTicketId();
        }

        public bool GetPushedPreviewButtonFlag(UnityEngine.EventSystems.PointerEventData e)
        {
            if (this.previewClickImage.GetRectTransform().RectangleContainsScreenPoint(e.position, e.pressEventCamera))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A hit on the right hotspot returns the left button as the holder of the gacha data, or
        /// null when the gacha is sold out. The sold-out flag is read from the left button when
        /// single draws are allowed and from the right one otherwise.
        /// </summary>
        public GachaButton GetPushedWebViewButtonFlag(UnityEngine.EventSystems.PointerEventData e)
        {
            if (this.webViewClickImage.GetRectTransform().RectangleContainsScreenPoint(e.position, e.pressEventCamera))
            {
                if (!this.oneceGachaButton.GachaData.gachaParam.noSingle)
                {
                    if (this.oneceGachaButton.GachaData.soldoutFlag)
                    {
                        return null;
                    }
                }
                else if (this.continuousGachaButton.GachaData.soldoutFlag)
                {
                    return null;
                }

                return this.oneceGachaButton;
            }

            return null;
        }

        /// <summary>
        /// Unloads the cell's banner resource and drops the reference to it.
        /// </summary>
        public void Release()
        {
            ResourceManager.Unload(this.loadingBannerResourceCache);
            this.loadingBannerResourceCache = null;
        }
    }
}
