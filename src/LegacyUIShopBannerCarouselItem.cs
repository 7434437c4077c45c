/*
 * Shows one shop banner as a 256×82 raw image inside a carousel view, and holds the banner's data.
 * SetData builds a localized texture path from the banner id, starts loading it through the shared
 * resource manager, and clears the old image. The texture is applied as soon as it is ready,
 * either at once or on a later Update, which keeps polling until then. GetPushedButtonFlag
 * hit-tests a screen point against the image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro
{
    public class LegacyUIShopBannerCarouselItem : LegacyUITableViewItemBase
    {
        /// <summary>
        /// The carousel also uses these sizes for its viewport and its page stride.
        /// </summary>
        public const int Width = 256;
        public const int Height = 82;

        public UIShopBannerCarouselItemData data;
        private UIResourceManager _uiResourceManager;
        private LegacyUIRawImage _iconImage;
        private IResource _loadingResource;

        /// <summary>
        /// Used for cloned views; Duplicate must follow to attach the clone's GameObject.
        /// </summary>
        public LegacyUIShopBannerCarouselItem(UIResourceManager uiResourceManager)
        {
            _uiResourceManager = uiResourceManager;
        }

        public LegacyUIShopBannerCarouselItem(RectTransform parent, UIResourceManager uiResourceManager) : base(parent)
        {
            _uiResourceManager = uiResourceManager;
            rectTransform.SetAnchor(RectTransformAnchor.LeftCenter);
        }

        public void CreateObjects(LegacyUICreator uiCreator)
        {
            _iconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
            _iconImage.SetParent(rectTransform);
            _iconImage.SetAnchor(RectTransformAnchor.Center);
            _iconImage.SetSize((float)Width, (float)Height);
            SetSize((float)Width, (float)Height);
        }

        public void Duplicate(RectTransform parent, GameObject res)
        {
            _parent = parent;
            gameObject = res;
            rectTransform = res.GetComponent<RectTransform>();
            rectTransform.SetParent(parent, false);

            int i = 0;
            Transform obj = res.transform;
            // Relies on the raw image being the clone's first child, as laid out by the view it
            // was cloned from.
            _iconImage = new LegacyUIRawImage(obj.GetChild(i++).GetComponent<RawImage>());
        }

        public void Update()
        {
            if (_loadingResource != null)
            {
                SetIconImage();
            }
        }

        public void SetColor(Color baseColor)
        {
            _iconImage.SetColor(baseColor);
        }

        public void SetData(UIShopBannerCarouselItemData data, SaveData saveData)
        {
            this.data = data;

            // bannerId 12 selects the "004_shop" path with "_12" appended; 0, as used by the
            // placeholder, uses the bare path.
            string id;
            if (data.bannerId != 0)
            {
                id = "004_shop_" + data.bannerId;
            }
            else
            {
                id = "004_shop";
            }
            _loadingResource = _uiResourceManager.startLoading(saveData.GetLanguagePath(id));
            // Clearing the image stops a reused view from showing the previous banner while the
            // new one loads.
            _iconImage.SetImage((Texture)null);

            SetIconImage();
        }

        /// <summary>
        /// Callers only reach this with a pending load. Setting it to null after applying stops
        /// Update from polling again.
        /// </summary>
        private void SetIconImage()
        {
            if (_loadingResource.IsReady())
            {
                _iconImage.SetImage(_loadingResource.GetResource());
                _iconImage.SetUVPixel(0, 0, Width, Height);
                _loadingResource = null;
            }
        }

        public bool GetPushedButtonFlag(PointerEventData e)
        {
            if (_iconImage.GetRectTransform().RectangleContainsScreenPoint(e.position, e.pressEventCamera))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// bannerId picks the image, while bannerCategory and viewId are carried through to the tap
    /// callback.
    /// </summary>
    public class UIShopBannerCarouselItemData
    {
        public ShopBannerCategory bannerCategory;
        public int viewId;
        public int bannerId;

        public UIShopBannerCarouselItemData
        (
            ShopBannerCategory bannerCategory,
            int viewId,
            int bannerId
        )
        {
            this.bannerCategory = bannerCategory;
            this.viewId = viewId;
            this.bannerId = bannerId;
        }
    }
}
