/*
 * Builds and wires up the shop's product window: a nine-patch background, a centre panel and five
 * page components, each on its own child GameObject and stored in PageList at the index of its
 * PAGE value. CreateBasePages has to run before ChangeFirstPage, which opens index 0, the gacha
 * page. SetShopInformation passes in the menu, field, message, authentication, fade and character
 * objects the pages use. CheckSupendProductId marks gem shop products tied to a login-bonus
 * purchase and then asks the shop menu to fetch obtainable rewards.
 */
namespace Briletro
{
    using UnityEngine;

    public class LegacyUIProductWindows : LegacyUIProductWindowsBase
    {
        public LegacyUIProductWindows()
        {
        }

        public LegacyUIExchangeWindow LegacyUIExchangeWindow;

        public LegacyUIGachaResultWindow LegacyUIGachaResultWindow;

        public LegacyUIGachaWindow LegacyUIGachaWindow;

        public LegacyUIGemShopWindow LegacyUIGemShopWindow;

        public LegacyUIShopWindow LegacyUIShopWindow;

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Opens index 0, which is PAGE.Gacha, passing false as the second argument.
        /// </summary>
        public void ChangeFirstPage()
        {
            this.ChangePage(0, false);
        }

        /// <summary>
        /// Creates the background images and the five pages; each call makes a new set of
        /// GameObjects and overwrites the PageList entries.
        /// </summary>
        public void CreateBasePages()
        {
            this.initialize();
        }

        /// <summary>
        /// Only stores references and checks none of them for null, so the pages that read these
        /// fields later need them all passed in.
        /// </summary>
        public void SetShopInformation(WebShopMenu shopMenu, FieldContext fieldContext, FieldMain fieldMain,
            Message message, Authenticate authenticate, UIBackInfo uiBackInfo, LegacyUIFade uiFade, CharacterManager characterManager)
        {
            this.ShopMenu = shopMenu;
            this.FieldContext = fieldContext;
            this.FieldMain = fieldMain;
            this.Message = message;
            this.Authenticate = authenticate;
            this.uiBackInfo = uiBackInfo;
            this.UiFade = uiFade;
            this.CharacterManager = characterManager;
        }

        /// <summary>
        /// For each preserved login-bonus id equal to the purchase's target product, every gem shop
        /// entry with that product id is flagged NeedsSuspend and renamed to message 49. A repeated
        /// id in the preserved list just repeats the same writes. The reward list request at the
        /// end runs whether or not anything matched.
        /// </summary>
        public void CheckSupendProductId(PurchaseMain _purchaseMain)
        {
            for (var i = 0; i < this.PreservedProductIdForLoginBonus.Length; i++)
            {
                if (_purchaseMain.targetProductId != this.PreservedProductIdForLoginBonus[i])
                {
                    continue;
                }

                for (var j = 0; j < this.GemShopProductDataList.Length; j++)
                {
                    if (this.GemShopProductDataList[j].productIdString != _purchaseMain.targetProductId)
                    {
                        continue;
                    }

                    this.GemShopProductDataList[j].NeedsSuspend = true;
                    this.GemShopProductDataList[j].name =
                        ShopMenu.shopMessage.GetMessage(49);
                }
            }

            this.ShopMenu.StartGetObtainableRewardList();
        }

        protected override void onFadeOutStateEntered()
        {
            base.onFadeOutStateEntered();
        }

        protected override void onHideStateEntered()
        {
            base.onHideStateEntered();
        }

        protected override void onPrepareStateEntered()
        {
            base.onPrepareStateEntered();
        }

        /// <summary>
        /// Unity calls this when the component is destroyed; it passes the work on to
        /// DestroyObject.
        /// </summary>
        protected virtual void OnDestroy()
        {
            this.DestroyObject();
        }

        private void initialize()
        {
            // Both window images cut their regions from this shared UI atlas.
            var imageResource = UIResource.getResource(UIResource.NUM.LOGO_RES_START);

            this.ProductWindowBackgroundImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch);
            this.ProductWindowBackgroundImage.SetParent(this.transform);
            this.ProductWindowBackgroundImage.SetAnchor(RectTransformAnchor.UpperCenter);
            this.ProductWindowBackgroundImage.SetImage(imageResource);
            this.ProductWindowBackgroundImage.SetUVPixel(512, 144, 104, 136);
            // The nine-patch borders keep the edge regions unscaled while the middle stretches to
            // the window size set below.
            this.ProductWindowBackgroundImage.SetNinePatchBorder(48f, 64f, 48f, 64f);
            this.ProductWindowBackgroundImage.SetSize(WebShopDefine.PRODUCT_WINDOW_BACKGROUND_IMAGE_SIZE_X,
                WebShopDefine.PRODUCT_WINDOW_BACKGROUND_IMAGE_SIZE_Y);
            this.ProductWindowCenterImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Tile);
            this.ProductWindowCenterImage.SetParent(this.transform);
            this.ProductWindowCenterImage.SetAnchor(RectTransformAnchor.UpperCenter);
            this.ProductWindowCenterImage.SetImage(imageResource);
            this.ProductWindowCenterImage.SetUVPixel(624, 152, 64, 64);
            this.ProductWindowCenterImage.SetSize(WebShopDefine.SCROLL_AREA_SIZE_X, WebShopDefine.SCROLL_AREA_SIZE_X);
            // The centre panel is offset by (-3, 4) from its upper-centre anchor.
            this.ProductWindowCenterImage.GetRectTransform().anchoredPosition =
                new Vector2(-3f, 4f);
            // Each page goes through the same steps: a named GameObject, then a RectTransform
            // parented with worldPositionStays false so it takes the window's local space. Then
            // come an upper-centre anchor, the page component, SetParent back to this window, and
            // an entry in PageList, which needs a slot for every PAGE index.
            var gameObject = new GameObject("gachaPage");
            var rectTransform = gameObject.AddComponent<RectTransform>();
            rectTransform.SetParent(this.transform, false);
            rectTransform.SetAnchor(RectTransformAnchor.UpperCenter);
            this.LegacyUIGachaWindow = gameObject.AddComponent<LegacyUIGachaWindow>();
            this.LegacyUIGachaWindow.SetParent(this);
            this.PageList[(int) PAGE.Gacha] = this.LegacyUIGachaWindow;
            var gameObject2 = new GameObject("shopPage");
            var rectTransform2 = gameObject2.AddComponent<RectTransform>();
            rectTransform2.SetParent(this.transform, false);
            rectTransform2.SetAnchor(RectTransformAnchor.UpperCenter);
            this.LegacyUIShopWindow = gameObject2.AddComponent<LegacyUIShopWindow>();
            this.LegacyUIShopWindow.SetParent(this);
            this.PageList[(int) PAGE.Shop] = this.LegacyUIShopWindow;
            var gameObject3 = new GameObject("exchangePage");
            var rectTransform3 = gameObject3.AddComponent<RectTransform>();
            rectTransform3.SetParent(this.transform, false);
            rectTransform3.SetAnchor(RectTransformAnchor.UpperCenter);
            this.LegacyUIExchangeWindow = gameObject3.AddComponent<LegacyUIExchangeWindow>();
            this.LegacyUIExchangeWindow.SetParent(this);
            this.PageList[(int) PAGE.Exchange] = this.LegacyUIExchangeWindow;
            var gameObject4 = new GameObject("gemShopPage");
            var rectTransform4 = gameObject4.AddComponent<RectTransform>();
            rectTransform4.SetParent(this.transform, false);
            rectTransform4.SetAnchor(RectTransformAnchor.UpperCenter);
            this.LegacyUIGemShopWindow = gameObject4.AddComponent<LegacyUIGemShopWindow>();
            this.LegacyUIGemShopWindow.SetParent(this);
            this.PageList[(int) PAGE.GemShop] = this.LegacyUIGemShopWindow;
            // The result page skips the SetAnchor call the other four make, so it keeps the
            // RectTransform's default anchor.
            var gameObject5 = new GameObject("gachaResultPage");
            var rectTransform5 = gameObject5.AddComponent<RectTransform>();
            rectTransform5.SetParent(this.transform, false);
            this.LegacyUIGachaResultWindow = gameObject5.AddComponent<LegacyUIGachaResultWindow>();
            this.LegacyUIGachaResultWindow.SetParent(this);
            this.PageList[(int) PAGE.GachaResult] = this.LegacyUIGachaResultWindow;
        }

        /// <summary>
        /// The values serve as PageList indices, so their order decides which page sits in which
        /// slot; ChangeFirstPage relies on Gacha being 0.
        /// </summary>
        public enum PAGE
        {
            Gacha,

            Shop,

            Exchange,

            GemShop,

            GachaResult
        }
    }
}
