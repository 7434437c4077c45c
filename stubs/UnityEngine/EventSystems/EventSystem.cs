// Stand-in of the Unity engine, written from the callers in src/: the event system. Handlers are found on
// GameObjects through the handler interfaces and called by ExecuteEvents, as in Unity. EventSystem.RaycastAll
// finds the UI Graphics under a screen point (topmost first). The host delivers pointer input through
// EngineLoop.Click / ClickAt (see EngineLoop.UI.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler {}
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
	public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }

	public abstract partial class AbstractEventData
	{
		protected bool m_Used;
		public virtual void Reset() { m_Used = false; }
		public virtual void Use() { m_Used = true; }
		public virtual bool used => m_Used;
	}

	public partial class BaseEventData : AbstractEventData
	{
		readonly EventSystem m_EventSystem;
		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
		public GameObject selectedObject
		{
			get => m_EventSystem?.currentSelectedGameObject;
			set => m_EventSystem?.SetSelectedGameObject(value, this);
		}
	}

	public partial struct RaycastResult
	{
		GameObject m_GameObject;
		public GameObject gameObject { get => m_GameObject; set => m_GameObject = value; }
		public float distance;
		public int depth;
		public int sortingOrder;
		public Vector3 worldPosition;
		public Vector2 screenPosition;
		public bool isValid => m_GameObject != null;
		public void Clear() { this = default(RaycastResult); }
	}

	public partial class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }
		public enum FramePressState { Pressed, Released, PressedAndReleased, NotChanged }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) {}

		public GameObject pointerEnter { get; set; }
		public GameObject lastPress { get; internal set; }
		public GameObject rawPointerPress { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public RaycastResult pointerCurrentRaycast { get; set; }
		public RaycastResult pointerPressRaycast { get; set; }
		public List<GameObject> hovered = new List<GameObject>();
		public bool eligibleForClick { get; set; }
		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public float clickTime { get; set; }
		public int clickCount { get; set; }
		public Vector2 scrollDelta { get; set; }
		public bool useDragThreshold { get; set; } = true;
		public bool dragging { get; set; }
		public InputButton button { get; set; }
		public Camera enterEventCamera => pointerCurrentRaycast.gameObject != null ? CameraOf(pointerCurrentRaycast.gameObject) : null;
		public Camera pressEventCamera => pointerPressRaycast.gameObject != null ? CameraOf(pointerPressRaycast.gameObject) : null;
		public bool IsPointerMoving() => delta.sqrMagnitude > 0f;
		public bool IsScrolling() => scrollDelta.sqrMagnitude > 0f;

		/// <summary>The camera that sees a UI object: none for an overlay canvas, else the canvas's camera.</summary>
		internal static Camera CameraOf(GameObject go)
		{
			Canvas c = go.GetComponentInParent<Canvas>();
			c = c != null ? c.rootCanvas : null;
			return c == null || c.renderMode == RenderMode.ScreenSpaceOverlay ? null : c.worldCamera;
		}
	}

	public partial class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() {}
		protected virtual void OnEnable() {}
		protected virtual void Start() {}
		protected virtual void OnDisable() {}
		protected virtual void OnDestroy() {}
		public virtual bool IsActive() => isActiveAndEnabled;
		protected virtual void OnRectTransformDimensionsChange() {}
		public bool IsDestroyed() => this == null;
	}

	public partial class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_systems = new List<EventSystem>();
		GameObject m_CurrentSelected;

		/// <summary>The enabled event system (the last one enabled).</summary>
		public static EventSystem current
		{
			get { s_systems.RemoveAll(s => !s); return s_systems.Count > 0 ? s_systems[s_systems.Count - 1] : null; }
			set { if (value != null) { s_systems.Remove(value); s_systems.Add(value); } }
		}

		public int pixelDragThreshold { get; set; } = 10;
		public bool sendNavigationEvents { get; set; } = true;
		public GameObject firstSelectedGameObject { get; set; }
		public GameObject currentSelectedGameObject => m_CurrentSelected;
		public bool alreadySelecting { get; private set; }

		protected override void OnEnable() { s_systems.Add(this); }
		protected override void OnDisable() { s_systems.Remove(this); }

		public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			// When a selection change is already running, this stub returns silently, while Unity
			// logs an error for the nested call before returning.
			if (alreadySelecting || selected == m_CurrentSelected) return;
			alreadySelecting = true;
			ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
			m_CurrentSelected = selected;
			ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			alreadySelecting = false;
		}

		/// <summary>True while a pointer press is over a UI object (the host's last pointer).</summary>
		public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);
		/// <summary>
		/// The pointerId argument is ignored here: any id gives true while the host's tracked
		/// pointer is over a UI object. Unity instead asks the current input module about the
		/// pointer with that id.
		/// </summary>
		public bool IsPointerOverGameObject(int pointerId) => UnityEngine.EngineLoop.s_pointerOver != null;

		/// <summary>The Graphics under the event's screen position, topmost first.</summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			// Only UI Graphics are hit here, through the GraphicRaycaster's screen query. Unity
			// instead asks every active raycaster, physics ones included, and sorts the merged
			// results itself.
			raycastResults.AddRange(UnityEngine.UI.GraphicRaycaster.RaycastScreen(eventData.position));
		}
	}
}
