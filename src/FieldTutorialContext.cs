using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// A tutorial that runs on the field: which one (type), how far it is (sequence), its messages
	/// and the guide that points at the one button the player may press (AttachGuide...).
	/// The field's menus read it to let only the guided entry through.
	/// </summary>
	public class FieldTutorialContext
	{
		public enum TutorialType
		{
			AvaterEquip,
			Gacha,
			ItemSynthesis,
			Present,
		}

		public TutorialType type;
		public int sequence;
		public Message message;
		public UIPopupMessageManager uiPopupMessageManager = new UIPopupMessageManager();

		private GameObject _guide;
		private UIWrapImage _buttonGuide;

		public FieldTutorialContext(TutorialType type, Message message)
		{
			this.type = type;
			this.message = message;
		}

		/// <summary>
		/// Points the guide at target (it follows the target); null takes the guide away.
		/// </summary>
		public void AttachGuideByTransform(Transform target)
		{
			if (target == null)
			{
				DetachGuide();
				return;
			}
			if (_guide == null)
			{
				_guide = new GameObject("TutorialGuide");
				_guide.AddComponent<RectTransform>();
			}
			_guide.SetActive(true);
			_guide.transform.SetParent(target, false);
		}

		/// <summary>
		/// Points the guide at a button of the field's menus, at the button's place on the screen.
		/// </summary>
		public void AttachGuide(UIMenuButton button)
		{
			if (button == null)
			{
				DetachGuide();
				return;
			}
			if (_buttonGuide == null)
			{
				_buttonGuide = new UIWrapImage(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP));
				UIGlobal.uiManager.instantiateAndAdd(_buttonGuide);
			}
			_buttonGuide.resume();
			_buttonGuide.setPosition(button.getX(), button.getY());
		}

		public void DetachGuide()
		{
			if (_guide != null)
			{
				_guide.SetActive(false);
			}
			if (_buttonGuide != null)
			{
				_buttonGuide.setSuspendImmediately();
			}
		}

		public void Destroy()
		{
			if (_guide != null)
			{
				Object.Destroy(_guide);
				_guide = null;
			}
			if (_buttonGuide != null)
			{
				_buttonGuide.setDestroyImmediately();
				_buttonGuide = null;
			}
			uiPopupMessageManager.Destroy();
		}
	}
}
