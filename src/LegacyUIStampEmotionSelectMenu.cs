/*
 * Assembles the stamp and emotion selection panel: a header bar with caption text above a
 * scroll-view strip on a nine-patch background, all parented under this object. Initialize builds
 * everything once through createStampEmotionSelectMenuUi, which ends by calling LocateObjects to
 * stretch both backgrounds by the canvas right edge. Mode changes are forwarded to the scroll
 * view, and item clicks travel from the scroll view through onChangeItemClick to
 * OnResultItemClick. When this object is destroyed, release tears the scroll view down.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Briletro
{
    public class LegacyUIStampEmotionSelectMenu : MonoBehaviour
    {

        // ================================================
        // STAMP EMOTION セレクト画面UI定数 ( ここから ) 
        // ================================================

        private GameObject stampHeaderGameObject;
        private RectTransform stampHeaderRectTransform;
        private CustomText postImageHeaderText;
        private LegacyUIRawImage headerBackgroundImage;

        /// <summary>
        /// Lives as a component on a child object, and release destroys it along with that object.
        /// </summary>
        private LegacyUIStampEmotionScrollView stampEmotionScrollView;
        public delegate void OnResultChangeItemClick(LegacyUIStampEmotionItem itemData);
        public OnResultChangeItemClick OnResultItemClick;


        private LegacyUIRawImage stampEmotionBackgroundImage;

        // マスタUI管理用
        private UICanvas _uiCanvas;

        // ================================================
        // STAMP EMOTION セレクト画面UI定数 ( ここまで ) 
        // ================================================
        // callback for click

        void onChangeItemClick(LegacyUIStampEmotionItem itemData)
        {
            // Relays the scroll view's item click outward; if no handler is set, the click is
            // dropped.
            if (OnResultItemClick != null)
            {
                OnResultItemClick(itemData);
            }
        }

        /// <summary>
        /// Must run before SetPostImageHeaderText, ChangeStampStatus or LocateObjects, since all of
        /// them use objects built here.
        /// </summary>
        public void Initialize(UICanvas uiCanvas, Message _message)
        {
            _uiCanvas = uiCanvas;

            createStampEmotionSelectMenuUi();
        }


        private void createStampEmotionSelectMenuUi()
        {

            Object resObj = UIResource.getResource(UIResource.NUM.LOGO_RES_START);


            #region ItemMenu

            GameObject scrollViewObject = new GameObject("scrollViewObject");
            RectTransform scrollViewObjectRectTransform = scrollViewObject.AddComponent<RectTransform>();
            stampEmotionScrollView = scrollViewObject.AddComponent<LegacyUIStampEmotionScrollView>();
            // Wires the strip's click to onChangeItemClick right after the component is added.
            stampEmotionScrollView.OnChangeItemClick = onChangeItemClick;
            scrollViewObjectRectTransform.SetParent(this.transform, false);
            // The strip and the header share x = -200, and the header sits 90 higher, at y = 290.
            scrollViewObjectRectTransform.anchoredPosition = new Vector2(-200f, 200f);

            stampEmotionBackgroundImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch);
            stampEmotionBackgroundImage.SetImage(resObj);
            stampEmotionBackgroundImage.SetUVPixel(952, 80, 32*2, 84*2);
            stampEmotionBackgroundImage.SetNinePatchBorder(56f, 40f*2, 0f, 40f * 2);
            stampEmotionBackgroundImage.SetAlphaColor(UIChatLogDefine.CHAT_LOG_WINDOW_BACKGROUND_IMAGE_TRANSPARENCY);
            // The background is parented to the strip object so it moves with it, and its height
            // of 160 matches the content height the scroll view starts with.
            stampEmotionBackgroundImage.SetParent(scrollViewObjectRectTransform);
            stampEmotionBackgroundImage.SetAnchor(RectTransformAnchor.Center);
            stampEmotionBackgroundImage.SetSize(UIChatLogDefine.CHAT_LOG_WINDOW_BACKGROUND_IMAGE_SIZE_X, 140 + 20);

            // The strip builds its widgets after the background is added, so they come later among
            // the strip object's children and draw over it.
            stampEmotionScrollView.Initialize(_uiCanvas);

            #endregion

            stampHeaderGameObject = new GameObject("stampWindowHeader");
            stampHeaderRectTransform = stampHeaderGameObject.AddComponent<RectTransform>();
            stampHeaderRectTransform.SetParent(this.transform, false);
            stampHeaderRectTransform.anchoredPosition = new Vector2(-200f, 200f + 70 +20);

            headerBackgroundImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch);
            headerBackgroundImage.SetImage(resObj);
            headerBackgroundImage.SetUVPixel(920, 32, 16 * 2, 24 * 2);
            headerBackgroundImage.SetNinePatchBorder(24f, 0f, 0f, 0f);
            headerBackgroundImage.SetParent(stampHeaderRectTransform);
            headerBackgroundImage.SetAnchor(RectTransformAnchor.Center);
            // LocateObjects replaces this position and the size below at the end of this method.
            headerBackgroundImage.SetPosition(92, 0);

            headerBackgroundImage.SetSize(228*2, 24*2);

            // テキスト作成
            postImageHeaderText = GlobalData.CreateClipRectText();
            // The caption is centred in the header and stays empty until SetPostImageHeaderText is
            // called.
            postImageHeaderText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;        
            postImageHeaderText.SetFontSize(22);
            postImageHeaderText.alignment = TextAnchor.MiddleCenter;
            postImageHeaderText.rectTransform.SetParent(stampHeaderRectTransform, false);



            // -----

            LocateObjects();

        }

        public void SetPostImageHeaderText(string headerText)
        {
            postImageHeaderText.text = headerText;
        }


        // スタンプステータスチェンジ
        public void ChangeStampStatus(UILogWindowController.ChangingChatStatus status)
        {
            stampEmotionScrollView.ChangeStampStatus(status);
        }


        // ------------------------------------------

        // MonoBehaviour

        
        // MonoBehaviourから派生して作っているのでデストラクタは走らない。
        void OnDestroy()
        {
            release();
        }

        private void release()
        {
            // The null check and reset keep a second call from destroying the strip twice.
            if (stampEmotionScrollView != null)
            {
                stampEmotionScrollView.Destroy();
                stampEmotionScrollView = null;
            }
        }

        public void LocateObjects()
        {

            // Widens both backgrounds by the canvas right x and moves each by half that amount, so
            // with centre anchors the left edge stays put and only the right edge grows. For
            // example, with a right x of 100 the header becomes 556 wide at x 142, and the strip
            // background becomes its base width plus 100 at x 50.
            float windowWidth = _uiCanvas.getCoords().getRightX();

            headerBackgroundImage.SetSize(228 * 2 + windowWidth, 24 * 2);
            headerBackgroundImage.SetPosition(92 + windowWidth * 0.5f, 0);

            stampEmotionBackgroundImage.SetSize(UIChatLogDefine.CHAT_LOG_WINDOW_BACKGROUND_IMAGE_SIZE_X + windowWidth, 140 + 20);
            stampEmotionBackgroundImage.SetPosition(windowWidth * 0.5f , 0);

        }
    }
}
