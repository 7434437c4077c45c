// Stand-in of the Unity engine, written from the callers in src/: the interactive UI controls. They take pointer
// events through the EventSystems handler interfaces, as in Unity (a Button invokes onClick on a left click
// while it is active and interactable).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public partial class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }

		[SerializeField] bool m_Interactable = true;

		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
		public Graphic targetGraphic { get; set; }
		public Transition transition { get; set; } = Transition.ColorTint;
		protected bool isPointerInside { get; private set; }
		protected bool isPointerDown { get; private set; }

		/// <summary>
		/// Only the flag is checked here; Unity's IsInteractable also returns false when a
		/// CanvasGroup above disallows interaction.
		/// </summary>
		public virtual bool IsInteractable() => m_Interactable;

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			if (IsInteractable() && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject, eventData);
			isPointerDown = true;
		}
		public virtual void OnPointerUp(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) isPointerDown = false; }
		/// <summary>
		/// No colour tint, sprite swap or animation runs here when the pointer state changes;
		/// Unity's Selectable applies its transition.
		/// </summary>
		public virtual void OnPointerEnter(PointerEventData eventData) { isPointerInside = true; }
		public virtual void OnPointerExit(PointerEventData eventData) { isPointerInside = false; }
		public virtual void OnSelect(BaseEventData eventData) {}
		public virtual void OnDeselect(BaseEventData eventData) {}
		public virtual void Select() { EventSystem.current?.SetSelectedGameObject(gameObject); }
	}

	public partial class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable] public partial class ButtonClickedEvent : UnityEvent {}

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

		void Press()
		{
			if (!IsActive() || !IsInteractable()) return;
			m_OnClick.Invoke();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			Press();
		}
		public virtual void OnSubmit(BaseEventData eventData) => Press();
	}
}
