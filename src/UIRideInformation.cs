/*
 * Builds and animates the ride info panel: a tiled window with top, bottom, frame and divider
 * images and a title, plus five sub-panels created on a separate middle canvas. The sub-panels are
 * not children of the panel's root, so ApplyAnimationPosition copies every position change to them
 * with fixed offsets, whether it comes from SetPosition or from the open and close slide. The
 * animation object calls back into the open, close and loop methods. Input for the status, skill
 * and material lists is on only after the open slide finishes and while the caller also allows it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
    public class UIRideInformation : IUIAnimationOpen, IUIAnimationClose, IUIAnimationLoop
    {
        /// <summary>
        /// The panel is square, 560 by 560, applied once by SetSize in the constructor.
        /// </summary>
        private const int Width = 560;
        private const int Height = 560;

        private LegacyUIAnimationObjectNew animObject;
        private LegacyUIRawImage uiWindow;
        private LegacyUIRawImage uiWindowTile;
        private LegacyUIRawImage uiWindowTop;
        private LegacyUIRawImage uiWindowBottom;
        private CustomText textWindowTitle;
        private LegacyUIRawImage uiLine;

        /// <summary>
        /// True only between the end of the open slide and the start of the next open or close;
        /// TotalizedEnableStatedChanged ANDs it with the caller's flag.
        /// </summary>
        private bool enableReserve;

        public UIRideStatusList uiStatusList;
        public LegacyUIExperienceBar uiExpBar;
        public UIRideSkillList uiSkillList;
        public UIRideMaterialList uiMaterialList;
        public UIRideOpenInfo uiOpenInfo;

        public UIRideInformation(UICanvas uiCanvas, UICanvas uiCanvasMiddle, RideMenuContext inContext, LegacyUICreator uiCreator)
        {
            animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "RideInfo");
            animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight);
            animObject.SetAnchor(RectTransformAnchor.TopRight);
            // Registering this object for open, close and loop lets the animation object drive the
            // animation methods below.
            animObject.SetOpenObject(this);
            animObject.SetCloseObject(this);
            animObject.SetLoopObject(this);
            animObject.SetActive(false);

            var rootTransform = animObject.GetTransform();

            var image = UIResource.getResource(UIPreset.GetCommonTexture());

            uiWindowTile = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Tile, uiCreator);
            uiWindowTile.SetParent(rootTransform);
            uiWindowTile.SetImage(image);
            uiWindowTile.SetUVPixel(624, 152, 64, 64);

            uiWindowTop = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
            uiWindowTop.SetParent(rootTransform);
            uiWindowTop.SetAnchor(RectTransformAnchor.Top);
            uiWindowTop.SetImage(image);
            uiWindowTop.SetUVPixel(656, 592, 8, 48);
            uiWindowTop.SetPosition(0, -48);

            uiWindowBottom = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
            uiWindowBottom.SetParent(rootTransform);
            uiWindowBottom.SetAnchor(RectTransformAnchor.Bottom);
            uiWindowBottom.SetImage(image);
            uiWindowBottom.SetUVPixel(656, 640, 8, 48);
            uiWindowBottom.SetNinePatchBorder(0, 40, 0, 0);
            uiWindowBottom.SetPosition(0, 148);

            uiWindow = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
            uiWindow.SetParent(rootTransform);
            uiWindow.SetImage(image);
            uiWindow.SetUVPixel(512, 512, 88, 88);
            uiWindow.SetNinePatchBorder(40, 40, 40, 40);

            uiLine = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
            uiLine.SetParent(rootTransform);
            uiLine.SetAnchor(RectTransformAnchor.Top);
            uiLine.SetImage(image);
            uiLine.SetUVPixel(512, 496, 24, 8);
            uiLine.SetNinePatchBorder(8, 0, 8, 0);
            uiLine.SetPosition(0, -52);

            textWindowTitle = uiCreator.CreateText();
            textWindowTitle.transform.SetParent(rootTransform, false);
            textWindowTitle.rectTransform.SetAnchor(RectTransformAnchor.Top);
            textWindowTitle.alignment = TextAnchor.MiddleCenter;
            textWindowTitle.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
            textWindowTitle.SetFontSize(22);
            textWindowTitle.rectTransform.anchoredPosition = new Vector2(0, -35);

            // The sub-panels are parented to the middle canvas rather than to rootTransform, so
            // they are positioned by hand and destroyed one by one.
            uiStatusList = new UIRideStatusList(uiCanvasMiddle.canvasTransform, inContext, uiCreator);
            uiStatusList.SetAnchor(RectTransformAnchor.TopRight);
            uiStatusList.SetActive(false);

            uiExpBar = new LegacyUIExperienceBar(uiCanvasMiddle.canvasTransform, uiCreator);
            uiExpBar.SetAnchor(RectTransformAnchor.TopRight);
            uiExpBar.SetActive(false);

            uiSkillList = new UIRideSkillList(uiCanvasMiddle.canvasTransform, inContext, uiCreator);
            uiSkillList.SetAnchor(RectTransformAnchor.TopRight);
            uiSkillList.SetActive(false);

            uiMaterialList = new UIRideMaterialList(uiCanvasMiddle.canvasTransform, inContext, uiCreator);
            uiMaterialList.SetAnchor(RectTransformAnchor.TopRight);
            uiMaterialList.SetActive(false);

            uiOpenInfo = new UIRideOpenInfo(uiCanvasMiddle.canvasTransform, inContext.messageResource, uiCreator);
            uiOpenInfo.SetAnchor(RectTransformAnchor.TopRight);
            uiOpenInfo.SetActive(false);

            SetSize(Width, Height);
        }

        public void Destroy()
        {
            // Each child is destroyed and nulled behind a null check, so a repeated Destroy skips
            // what is gone; the window images and title get no separate call because they hang
            // under the animation object's transform.
            if (uiStatusList != null)
            {
                uiStatusList.Destroy();
                uiStatusList = null;
            }
            if (uiExpBar != null)
            {
                uiExpBar.SetDestroy();
                uiExpBar = null;
            }
            if (uiSkillList != null)
            {
                uiSkillList.Destroy();
                uiSkillList = null;
            }
            if (uiMaterialList != null)
            {
                uiMaterialList.Destroy();
                uiMaterialList = null;
            }
            if (uiOpenInfo != null)
            {
                uiOpenInfo.Destroy();
                uiOpenInfo = null;
            }
            if (animObject != null)
            {
                animObject.Destroy();
                animObject = null;
            }
        }

        private void SetSize(float width, float height)
        {
            animObject.SetSize(width, height);

            // The tile fills whole 64 pixel cells only: 560 / 64 truncates to 8, so the tiled area
            // is 512 by 512 inside the 560 frame.
            var tileX = (int)width / 64;
            var tileY = (int)height / 64;
            uiWindowTile.SetSize(64 * tileX, 64 * tileY);

            uiWindow.SetSize(width, height);

            // With width 560 the top and bottom strips are 512 wide and the divider 438.
            uiWindowTop.SetSize(width - 48, 48);
            uiWindowBottom.SetSize(width - 48, 250);

            uiLine.SetSize(width - 122, 8);
        }

        public Vector2 GetSize()
        {
            return animObject.GetSize();
        }

        public void SetPosition(float x, float y)
        {
            animObject.SetPosition(x, y);

            // The sub-panels follow only while the panel is active; when it is inactive, the next
            // animation update repositions them.
            if (animObject.IsActive())
            {
                var pos = animObject.GetPosition();
                ApplyAnimationPosition(pos.x, pos.y);
            }
        }

        public Vector2 GetPosition()
        {
            return animObject.GetPosition();
        }

        public void SetTitle(string title)
        {
            textWindowTitle.text = title;
        }

        public bool IsActive()
        {
            return animObject.IsActive();
        }

        public bool IsAnimation()
        {
            return animObject.IsAnimation();
        }

        /// <summary>
        /// Only the status, skill and material lists take part; the experience bar and open info
        /// get no enable state here.
        /// </summary>
        public void TotalizedEnableStatedChanged(bool b)
        {
            // Input is allowed only if the caller allows it and the open slide has finished, so a
            // true from outside during the slide still gives false.
            b = b && enableReserve;
            uiStatusList.TotalizedEnableStatedChanged(b);
            uiSkillList.TotalizedEnableStatedChanged(b);
            uiMaterialList.TotalizedEnableStatedChanged(b);
        }

        private void SetEnableControlReserve(bool b)
        {
            enableReserve = b;
            TotalizedEnableStatedChanged(b);
        }

        public void StartOpenAnimation()
        {
            animObject.StartOpenAnimation();
            // Input is blocked for the whole slide and reopened by EndOpenAnimation.
            SetEnableControlReserve(false);
        }

        public void UpdateOpenAnimation(float t)
        {
            var rp = animObject.GetRootPosition();
            // The start x is rp.x plus this offset, which always equals half the width: with rp.x
            // -300 and width 560 the offset is 580 and the slide runs from 280 to -300.
            var maxOffsetX = -rp.x + animObject.GetSize().x * 0.5f;

            // Quad ease-out moves fast at first and slows into the resting position.
            var pos = new Vector2
            {
                x = MathHelper.Lerp(rp.x + maxOffsetX, rp.x, EaseHelper.QuadEaseOut(t)),
                y = rp.y
            };

            animObject.SetAnimationPosition(pos);
            ApplyAnimationPosition(pos.x, pos.y);
        }

        public void EndOpenAnimation()
        {
            SetEnableControlReserve(true);
        }

        public void StartCloseAnimation()
        {
            // Input stays blocked after closing until the next open slide ends.
            animObject.StartCloseAnimation();
            SetEnableControlReserve(false);
        }

        public void UpdateCloseAnimation(float t)
        {
            var rp = animObject.GetRootPosition();
            var maxOffsetX = -rp.x + animObject.GetSize().x * 0.5f;

            // The close slide runs the same path in reverse, from the root position out to half
            // the width, with the same easing.
            var pos = new Vector2
            {
                x = MathHelper.Lerp(rp.x, rp.x + maxOffsetX, EaseHelper.QuadEaseOut(t)),
                y = rp.y
            };

            animObject.SetAnimationPosition(pos);
            ApplyAnimationPosition(pos.x, pos.y);
        }

        /// <summary>
        /// The loop tick goes to the three lists that animate; the experience bar and open info
        /// receive none.
        /// </summary>
        public void UpdateLoopAnimation(float t)
        {
            uiStatusList.UpdateLoopAnimation(t);
            uiSkillList.UpdateLoopAnimation(t);
            uiMaterialList.UpdateLoopAnimation(t);
        }


        private void ApplyAnimationPosition(float x, float y)
        {
            // Fixed offsets place each sub-panel relative to the panel's current position; the
            // skill list and open info share the same spot at y - 165.
            uiStatusList.SetPosition(x + 109, y + 147);

            uiExpBar.SetPosition(x, y);
            uiSkillList.SetPosition(x, y - 165);
            uiMaterialList.SetPosition(x, y - 114);

            uiOpenInfo.SetPosition(x, y - 165);
        }
    }
}
