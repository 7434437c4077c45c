/*
 * Builds one shop banner: a new object with a RectTransform holding a clip-rect raw image,
 * centered and sized 512 by 224. The banner file is loaded from a language-based path under ui/.
 * The loaded resource is kept both in a public field and in a private cache, and Release unloads
 * the cached one.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Briletro
{
	/// <summary>
	/// バナー表示ボタンクラス
	/// </summary>
	public class ShopItemBannerButton
	{
        public ShopItemBannerButton(UnityEngine.Object imageResources, UIBannerData bannerData, LegacyUICreator uiCreator)
        {
            GameObject gameObject = new GameObject("shopItemChild");
            shopItemChildTransfrom = gameObject.AddComponent<RectTransform>();

            this.BannerData = bannerData;
            bannerImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
            bannerImage.SetParent(shopItemChildTransfrom);
            bannerImage.SetAnchor(RectTransformAnchor.Center);
            bannerImage.GetRectTransform().anchoredPosition = new Vector2(0f, 0f);
            // The path is built by GetLanguagePath from the ui/ folder and the file name in
            // bannerData.
            LoadingItemResourceCache = ResourceManager.Load(GlobalData.saveData.GetLanguagePath(
                "ui/", 
                bannerData.bannerFileName
                ));
            this.LoadingItemResource = LoadingItemResourceCache;
            bannerImage.SetSize(
                512f,
                224f
                );
        }


		public void Release()
		{
            // Only the private cache is cleared; LoadingItemResource keeps its reference.
            ResourceManager.Unload(LoadingItemResourceCache);
            LoadingItemResourceCache = null;
        }

        public UIBannerData BannerData;
        public RectTransform shopItemChildTransfrom;
        public LegacyUIRawImage bannerImage;

        public IResource LoadingItemResource;
        private IResource LoadingItemResourceCache;
    }
}
