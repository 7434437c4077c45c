/*
 * Builds one square button of the camera snapshot menu from a shared texture. A clickable base
 * image swaps between a normal and a selected region, and an icon image parented to it shows the
 * region chosen by IconType. The owner positions the button, polls IsPushed each frame and calls
 * SetSelected to show highlighting. The pixel rectangle constants pick regions within that one
 * texture.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
    public class UICameraSnapMenuButton
    {
        public enum IconType
        {
            End,
            Move,
            Rotation,
            Reset,
            Filter,
            Visible,
        }

        /// <summary>
        /// The normal and selected base regions differ only in X and share width and height.
        /// </summary>
        private const int ButtonUVX = 608;
        private const int ButtonUVY = 880;
        private const int ButtonUVW = 72;
        private const int ButtonUVH = 72;
        private const int SelectedButtonUVX = 680;
        private const int SelectedButtonUVY = 880;
        private const float ButtonSizeX = 72.0f;
        private const float ButtonSizeY = 72.0f;
        private const float ButtonColliderSizeX = 72.0f;
        private const float ButtonColliderSizeY = 72.0f;
        private const float IconSizeX = 72.0f;
        private const float IconSizeY = 72.0f;
        private const int IconEndUVX = 752;
        private const int IconEndUVY = 952;
        private const int IconEndUVW = 72;
        private const int IconEndUVH = 72;
        private const int IconMoveUVX = 680;
        private const int IconMoveUVY = 952;
        private const int IconMoveUVW = 72;
        private const int IconMoveUVH = 72;
        private const int IconRotationUVX = 824;
        private const int IconRotationUVY = 880;
        private const int IconRotationUVW = 72;
        private const int IconRotationUVH = 72;
        private const int IconResetUVX = 752;
        private const int IconResetUVY = 880;
        private const int IconResetUVW = 72;
        private const int IconResetUVH = 72;
        private const int IconFilterUVX = 824;
        private const int IconFilterUVY = 952;
        private const int IconFilterUVW = 72;
        private const int IconFilterUVH = 72;
        private const int IconVisibleUVX = 608;
        private const int IconVisibleUVY = 952;
        private const int IconVisibleUVW = 72;
        private const int IconVisibleUVH = 72;

        /// <summary>
        /// Holds the click area and base image, and the icon is parented under its transform.
        /// </summary>
        private LegacyUIRawImageButton Button;
        private LegacyUIRawImage Icon;

        public UICameraSnapMenuButton(IconType _iconType, LegacyUICreator _uiCreator)
        {
            // Runs before the fields are set, so it releases nothing.
            Destroy();

            Button = new LegacyUIRawImageButton(_uiCreator);

            UnityEngine.Object resource = UIResource.getResource(UIResource.NUM.LOGO_BISHAMON);

            Button.baseImage.SetImage(resource);
            Button.baseImage.SetUVPixel(ButtonUVX, ButtonUVY, ButtonUVW, ButtonUVH);
            Button.SetSize(ButtonSizeX, ButtonSizeY);
            Button.SetColliderSize(ButtonColliderSizeX, ButtonColliderSizeY);
            // Created hidden; the menu activates every button in Show.
            Button.SetActive(false);

            Icon = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, _uiCreator);
            Icon.SetImage(resource);
            // The icon region depends on the type passed in, while every button gets the same base
            // region.
            SetIconUVPixel(_iconType);
            Icon.SetSize(IconSizeX, IconSizeY);
            // Parenting under the button's transform places the icon relative to the button, so
            // moving the button moves the icon.
            Icon.SetParent(Button.GetTransform());
        }

        /// <summary>
        /// An IconType outside the six cases leaves the icon without a region.
        /// </summary>
        private void SetIconUVPixel(IconType _iconType)
        {
            switch (_iconType)
            {
                case IconType.End:      Icon.SetUVPixel(IconEndUVX, IconEndUVY, IconEndUVW, IconEndUVH); break;
                case IconType.Move:     Icon.SetUVPixel(IconMoveUVX, IconMoveUVY, IconMoveUVW, IconMoveUVH); break;
                case IconType.Rotation: Icon.SetUVPixel(IconRotationUVX, IconRotationUVY, IconRotationUVW, IconRotationUVH); break;
                case IconType.Reset:    Icon.SetUVPixel(IconResetUVX, IconResetUVY, IconResetUVW, IconResetUVH); break;
                case IconType.Filter:   Icon.SetUVPixel(IconFilterUVX, IconFilterUVY, IconFilterUVW, IconFilterUVH); break;
                case IconType.Visible:  Icon.SetUVPixel(IconVisibleUVX, IconVisibleUVY, IconVisibleUVW, IconVisibleUVH); break;
            }
        }

        public void SetParent(Transform _transform)
        {
            Button.SetParent(_transform);
        }
        public void SetActive(bool _enable)
        {
            Button.SetActive(_enable);
        }
        public bool IsActive()
        {
            return Button.IsActive();
        }
        /// <summary>
        /// The menu multiplies this width by the button's index to lay the buttons out in a row.
        /// </summary>
        public Vector2 GetSize()
        {
            return Button.GetSize();
        }
        /// <summary>
        /// The menu's main update reads this once per frame while it is open.
        /// </summary>
        public bool IsPushed()
        {
            return Button.GetPushedFlag();
        }
        public void SetPosition(Vector2 _position)
        {
            Button.SetPosition(_position.x, _position.y);
        }
        public void SetPosition(float _x, float _y)
        {
            Button.SetPosition(_x, _y);
        }
        /// <summary>
        /// Only the base region changes; the icon looks the same in both states.
        /// </summary>
        public void SetSelected(bool _enable)
        {
            if (_enable)
            {
                Button.baseImage.SetUVPixel(SelectedButtonUVX, SelectedButtonUVY, ButtonUVW, ButtonUVH);
            }
            else
            {
                Button.baseImage.SetUVPixel(ButtonUVX, ButtonUVY, ButtonUVW, ButtonUVH);
            }
        }
        /// <summary>
        /// The icon is released before the button it is parented under. Nulled fields make repeat
        /// calls harmless.
        /// </summary>
        public void Destroy()
        {
            if (Icon != null)
            {
                Icon.Destroy();
                Icon = null;
            }
            if (Button != null)
            {
                Button.Destroy();
                Button = null;
            }
        }
    }
}
