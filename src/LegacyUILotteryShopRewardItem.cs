/*
 * Represents one 512x72 row of a table view that lists lottery shop rewards. A row is built either
 * fresh with CreateObjects or by Duplicate, which rebinds its fields to a copied GameObject by
 * walking child indices in the same order CreateObjects created them. SetData picks the icon,
 * rarity and name text for each reward type. A type outside the listed ones turns the row into a
 * header, showing a line and header text in place of the base panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Briletro {
    public class LegacyUILotteryShopRewardItem : LegacyUITableViewItemBase {
        public const int Width = 512;
        public const int Height = 72;

        /// <summary>
        /// Holds the data from the last SetData call.
        /// </summary>
        public UILotteryShopRewardItemData data;

        LegacyUIRawImage _baseImage;
        LegacyUIRawImage _lineImage;
        LegacyUIRawImage _iconImage;
        CustomText _nameText;
        CustomText _headerText;
        /// <summary>
        /// Created eagerly so that both CreateObjects and Duplicate can fill it.
        /// </summary>
        LegacyUIRarity _rarity = new LegacyUIRarity();

        public LegacyUILotteryShopRewardItem() : base() {}

        public LegacyUILotteryShopRewardItem(RectTransform parent) : base(parent) {
            rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
        }

        /// <summary>
        /// The creation order (base, line, rarity children, icon, name, header) is the child order
        /// Duplicate relies on. Any change here must be mirrored there.
        /// </summary>
        public void CreateObjects(LegacyUICreator uiCreator) {
            var commonTexture = UIResource.getResource(UIPreset.GetCommonTexture());
            var normalTextColor = UIPreset.GetNormalTextColor();

            _baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
            _baseImage.SetParent(rectTransform);
            _baseImage.SetAnchor(RectTransformAnchor.Center);
            _baseImage.SetImage(commonTexture);
            _baseImage.SetUVPixel(512, 88, 56, 56);
            _baseImage.SetNinePatchBorder(24, 0, 24, 0);
            _baseImage.SetSize(488, 72);

            _lineImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
            _lineImage.SetParent(rectTransform);
            _lineImage.SetAnchor(RectTransformAnchor.Center);
            _lineImage.SetImage(commonTexture);
            _lineImage.SetUVPixel(536, 496, 24, 8);
            _lineImage.SetNinePatchBorder(8, 0, 8, 0);
            _lineImage.SetSize(488, 8);
            _lineImage.SetPosition(0, -12);
  
            _rarity.CreateObjects(rectTransform, uiCreator);
            _rarity.SetAnchor(RectTransformAnchor.Top);
            _rarity.SetPosition(-149, -16);

            _iconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
            _iconImage.SetParent(rectTransform);
            _iconImage.SetAnchor(RectTransformAnchor.Center);
            _iconImage.SetSize(48, 48);
            _iconImage.SetPosition(-196, 0);

            _nameText = uiCreator.CreateClipRectText();
            _nameText.rectTransform.SetAnchor(RectTransformAnchor.Center);
            _nameText.alignment = TextAnchor.MiddleLeft;
            _nameText.transform.SetParent(rectTransform, false);
            _nameText.color = normalTextColor;
            _nameText.SetFontSize(22);
            var nameTextSize = new Vector2(264 , 22);
            _nameText.rectTransform.sizeDelta = nameTextSize;
            // The centre is at x -160 + 132 = -28, so the left edge sits at -160. y is -11 + 11 =
            // 0, which centres the text vertically.
            _nameText.rectTransform.anchoredPosition = new Vector2(-160 + nameTextSize.x * 0.5f, -11 + nameTextSize.y * 0.5f);

            _headerText = uiCreator.CreateClipRectText();
            _headerText.rectTransform.SetAnchor(RectTransformAnchor.Center);
            _headerText.alignment = TextAnchor.MiddleLeft;
            _headerText.transform.SetParent(rectTransform, false);
            _headerText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
            _headerText.SetFontSize(22);
            var headerSize = new Vector2(0, 22);
            _headerText.rectTransform.sizeDelta = headerSize;
            // A width of 0 gives x = -244. The y uses the name height: -3 + 11 = 8.
            _headerText.rectTransform.anchoredPosition = new Vector2(-244 + headerSize.x * 0.5f, -3 + nameTextSize.y * 0.5f);

            SetSize(Width, Height);
        }

        /// <summary>
        /// res must be a copy of a row built by CreateObjects. _rarity.Duplicate advances idx by
        /// ref past its own children, so the icon and texts are read from the following indices.
        /// </summary>
        public void Duplicate(RectTransform parent, GameObject res) {
            _parent = parent;
            gameObject = res;
            rectTransform = res.GetComponent<RectTransform>();
            rectTransform.SetParent(parent, false);

            int idx = 0;

            var tr = res.transform;
            _baseImage = new LegacyUIRawImage(tr.GetChild(idx++).GetComponent<RawImage>());
            _lineImage = new LegacyUIRawImage(tr.GetChild(idx++).GetComponent<RawImage>());
            _rarity.Duplicate(tr, ref idx);
            _iconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, tr.GetChild(idx++).GetComponent<RawImage>());

            _nameText = tr.GetChild(idx++).GetComponent<CustomText>();
            _headerText = tr.GetChild(idx++).GetComponent<CustomText>();
        }

        /// <summary>
        /// Each branch assigns the same set of locals, and they are applied together after the
        /// switch. Every branch must set all of them, or the code will not compile.
        /// </summary>
        public void SetData(UILotteryShopRewardItemData data, FieldMessageResource message) {
            this.data = data;
            bool iconEnabled;
            int rareRank;
            ItemAwakenType awaken;
            string nameText;
            bool headerTextEnabled;

            switch (data.rewardItemType) {
                case UILotteryShopRewardItemData.RewardItemType.Item:
                    //マテリアルかどうかで別れる
                    if (data.itemData.materialCategory != MaterialCategory.DUMMY) {
                        var commonTexture = UIResource.getResource(UIPreset.GetCommonTexture());
                        _iconImage.SetImage(commonTexture);
                        iconEnabled = LegacyUIUtil.SetItemIconByMaterialCategory(data.itemData.materialCategory, _iconImage);
                    } else {
                        var localizeTexture = UIResource.getResource(UIPreset.GetLocalizeTexture());
                        _iconImage.SetImage(localizeTexture);
                        iconEnabled = LegacyUIUtil.SetItemIcon(data.itemIconType, _iconImage);
                    }
                    rareRank = data.itemData.rareRank;
                    awaken = data.itemData.awakenType;
                    nameText = data.itemData.name;
                    // When buildup is positive, message 1071 wraps the name with the buildup value
                    // before the stack is added.
                    if (data.buildup > 0) {
                        nameText = TextUtil.Replace(message.fieldMessage.GetMessage(1071), nameText, data.buildup.ToString());                    
                    }
                    // Message 204 appends the stack count. The item, gold, gem and KariGold rows
                    // all format their names this way.
                    nameText = TextUtil.Replace(message.lotteryShopMenuMessage.GetMessage(204), nameText, data.stack.ToString());  
                    headerTextEnabled = false;
                    break;
                case UILotteryShopRewardItemData.RewardItemType.Gold:
                    var gold = UIResource.getResource(UIPreset.GetCommonTexture());
                    _iconImage.SetImage(gold);
                    _iconImage.SetUVPixel(968, 592, 56, 56);
                    rareRank = 0;
                    awaken = ItemAwakenType.None;
                    iconEnabled = true;
                    nameText = message.fieldMessage.GetMessage(1537);
                    nameText = TextUtil.Replace(message.lotteryShopMenuMessage.GetMessage(204), nameText, data.stack.ToString());  
                    headerTextEnabled = false;
                    break;
                case UILotteryShopRewardItemData.RewardItemType.Gem:
                    var gem = UIResource.getResource(UIPreset.GetCommonTexture());
                    _iconImage.SetImage(gem);
                    _iconImage.SetUVPixel(800, 816, 56, 56);
                    rareRank = 0;
                    awaken = ItemAwakenType.None;
                    iconEnabled = true;
                    nameText = message.fieldMessage.GetMessage(1128);
                    nameText = TextUtil.Replace(message.lotteryShopMenuMessage.GetMessage(204), nameText, data.stack.ToString());  
                    headerTextEnabled = false;
                    break;
                case UILotteryShopRewardItemData.RewardItemType.KariGold:
                    var kariGold = UIResource.getResource(UIPreset.GetCommonTexture());
                    _iconImage.SetImage(kariGold);
                    _iconImage.SetUVPixel(856, 816, 56, 56);
                    rareRank = 0;
                    awaken = ItemAwakenType.None;
                    iconEnabled = true;
                    nameText = message.fieldMessage.GetMessage(1131);
                    nameText = TextUtil.Replace(message.lotteryShopMenuMessage.GetMessage(204), nameText, data.stack.ToString());  
                    headerTextEnabled = false;
                    break;
                // Header row. A rewardType from 1 to 101 selects message 301 + (rewardType - 1),
                // so 3 gives 303, and a digitType from 1 to 101 selects message 501 onward in the
                // same way. Values outside that range give an empty string, and both parts are
                // combined through message 205.
                default:
                    rareRank = 0;
                    awaken = ItemAwakenType.None;
                    iconEnabled = false;
                    nameText = string.Empty;
                    headerTextEnabled = true;
                    var get = ((byte)data.rewardType >= 1 && (byte)data.rewardType <= 101) ? message.lotteryShopMenuMessage.GetMessage(301 + (byte)((byte)data.rewardType - 1)) : string.Empty;
                    var bonus = ((byte)data.digitType >= 1 && (byte)data.digitType <= 101) ? message.lotteryShopMenuMessage.GetMessage(501 + (byte)((byte)data.digitType - 1)) : string.Empty;
                    _headerText.text = TextUtil.Replace(message.lotteryShopMenuMessage.GetMessage(205), get, bonus);
                    break;
            }

            _rarity.SetAwaken(awaken);
            _rarity.SetRareRank(rareRank);
            _iconImage.SetActive(iconEnabled);
            _nameText.text = nameText;
            // The base panel and the header pieces are mutually exclusive: item rows show the
            // panel, and header rows show the line and header text.
            _baseImage.SetActive(!headerTextEnabled);
            _lineImage.SetActive(headerTextEnabled);
            _headerText.SetActive(headerTextEnabled);
        }
    }
}
