using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The money window of a menu: the player's money from the inventory, slid in from the right at
	/// the top right of the screen. The screen calls UpdateAnimation each frame, LocateObject when
	/// the screen turns and SetStatus when the inventory changes.
	/// </summary>
	public class LegacyUIMoneyWindow
	{
		private const float Width = 280f;
		private const float Height = 56f;

		private UICanvas _uiCanvas;
		private MoneyWindowType _type;
		private LegacyUIAnimationObject _animObject;
		private LegacyUIRawImage _frame;
		private CustomText _goldText;
		private CustomText _kariGoldText;

		public LegacyUIMoneyWindow(UICanvas uiCanvas, MoneyWindowType type, LegacyUICreator uiCreator, Inventory inventory)
		{
			_uiCanvas = uiCanvas;
			_type = type;
			if (uiCreator == null)
			{
				uiCreator = new LegacyUICreator();
			}
			_animObject = new LegacyUIAnimationObject(uiCanvas.canvasTransform, "MoneyWindow");
			_animObject.SetAnchor(RectTransformAnchor.TopRight);
			_animObject.SetAnimationType(LegacyUIAnimationObject.AnimationType.SlideInFromRight);
			_animObject.SetSize(Width, Height * 2f);

			_frame = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			_frame.SetParent(_animObject.GetTransform());
			_frame.SetSize(Width, Height * 2f);

			_goldText = CreateText(uiCreator, "Gold", Height / 2f);
			_kariGoldText = CreateText(uiCreator, "KariGold", -Height / 2f);

			SetStatus(inventory);
			LocateObject();
			_animObject.CloseImmediate();
		}

		private CustomText CreateText(LegacyUICreator uiCreator, string name, float y)
		{
			CustomText text = uiCreator.CreateText();
			text.gameObject.name = name;
			text.transform.SetParent(_animObject.GetTransform(), false);
			text.alignment = TextAnchor.MiddleRight;
			text.SetPosition(0f, y);
			return text;
		}

		public void SetStatus(Inventory inventory)
		{
			if (_type == MoneyWindowType.Status)
			{
				_goldText.text = inventory.gold.money + " G";
				_kariGoldText.text = inventory.kariGold.money.ToString();
			}
		}

		public void LocateObject()
		{
			_animObject.SetPosition(-Width / 2f - 16f, -Height - 16f);
		}

		public void StartOpenAnimation()
		{
			_animObject.StartOpenAnimation();
		}

		public void StartCloseAnimation()
		{
			_animObject.StartCloseAnimation();
		}

		/// <summary>
		/// The slide runs on the animation object's own updater; this is kept for the screens that
		/// drive it each frame.
		/// </summary>
		public void UpdateAnimation()
		{
		}

		public void Destroy()
		{
			if (_animObject != null)
			{
				_animObject.Destroy();
				_animObject = null;
			}
		}
	}
}
