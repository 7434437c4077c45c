/*
 * Builds and drives the panel behind the camera snapshot menu: an animation object anchored top
 * left that slides in from the left, holding a 60 % alpha nine-patch image rotated 180 degrees.
 * Show and Close only start the animations, and callers poll IsAnimation to learn when they
 * finish. Menu buttons are parented to GetTransform.
 */
using UnityEngine;

namespace Briletro
{
    public class UICameraSnapMenuBackground
    {
        private LegacyUIRawImage Image;
        private LegacyUIAnimationObject Anim;

        public UICameraSnapMenuBackground(RectTransform _parent, string _parentName, LegacyUICreator _uiCreator)
        {
            // Fields are still null here, so this releases nothing.
            Destroy();

            Anim = new LegacyUIAnimationObject(_parent, _parentName);
            Anim.SetAnchor(RectTransformAnchor.TopLeft);
            Anim.SetPosition(52, -108);
            Anim.SetAnimationType(LegacyUIAnimationObject.AnimationType.SlideInFromLeft);
            Anim.SetSize(512, 88);

            Object resource = UIResource.getResource(UIResource.NUM.LOGO_RES_START);

            Image = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, _uiCreator);
            Image.SetParent(Anim.GetTransform());
            Image.SetAnchor(RectTransformAnchor.Right);
            Image.SetImage(resource);
            Image.SetUVPixel(952, 80, 64, 168);
            Image.SetPosition(-64, 0);
            Image.SetNinePatchBorder(56, 0, 0, 0);
            Image.SetAlphaColor(0.6f);
            Image.SetRotation(180.0f);
            Image.SetSize(512, 88);

            // Starts hidden; the owning menu activates the panel before calling Show.
            SetActive(false);
        }

        public Transform GetTransform()
        {
            return Anim.GetTransform();
        }
        public void SetActive(bool _enable)
        {
            Image.SetActive(_enable);
            Anim.SetActive(_enable);
        }
        public void Show()
        {
            Anim.StartOpenAnimation();
        }
        public void Close()
        {
            Anim.StartCloseAnimation();
        }
        public bool IsAnimation()
        {
            return Anim.IsAnimation();
        }
        public void Destroy()
        {
            if (Image != null)
            {
                Image.Destroy();
                Image = null;
            }
            if (Anim != null)
            {
                Anim.Destroy();
                Anim = null;
            }
        }

        public void SetOffset(float left, float top)
        {
            // With left = 0 this reproduces the constructor's layout: position (52, -108), size
            // 512 by 88 and image at (-64, 0). A larger left shifts the panel right and widens it
            // by the same amount, while the image moves left by it.
            Anim.SetPosition(left + 52.0f, -108.0f + top);
            Anim.SetSize(left + 512.0f, 88.0f);
            Image.SetPosition(-64.0f - left, 0.0f);
            Image.SetSize(left + 512.0f, 88.0f);
        }
    }
}
