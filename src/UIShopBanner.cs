using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The shop's banner beside the field's side menu: slides in from the right while the main
	/// side menu shows (StartOpenAnimation) and out when a menu is chosen (StartCloseAnimation).
	/// </summary>
	public class UIShopBanner
	{
		private const float Width = 320f;
		private const float Height = 120f;

		private LegacyUIAnimationObject _animObject;
		private LegacyUIRawImage _image;

		public UIShopBanner(UICanvas uiCanvas, LegacyUICreator uiCreator)
		{
			_animObject = new LegacyUIAnimationObject(uiCanvas.canvasTransform, "ShopBanner");
			_animObject.SetAnchor(RectTransformAnchor.BottomRight);
			_animObject.SetAnimationType(LegacyUIAnimationObject.AnimationType.SlideInFromRight);
			_animObject.SetSize(Width, Height);
			_animObject.SetPosition(-Width / 2f - ImproveUISideMenuButton.Width - 16f, Height / 2f + 16f);
			_image = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
			_image.SetParent(_animObject.GetTransform());
			_image.SetSize(Width, Height);
			_animObject.CloseImmediate();
		}

		public void StartOpenAnimation()
		{
			_animObject.StartOpenAnimation();
		}

		public void StartCloseAnimation()
		{
			if (_animObject.IsActive())
			{
				_animObject.StartCloseAnimation();
			}
		}

		public bool IsActive()
		{
			return _animObject.IsActive();
		}

		public void Destroy()
		{
			_animObject.Destroy();
		}
	}
}
