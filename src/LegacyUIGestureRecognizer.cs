/*
 * Forwards drags from the view to the drag handler as events that carry only the pointer delta.
 * SetView keeps the view and hands this recognizer to it through SetGesture, and SetEnabled turns
 * forwarding on and off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// 当たり(LegacyUIView)の上での引っ張りをdragへ, 二本指の操作をmanipulatorUpdateへ知らせる.
	/// </summary>
	public class LegacyUIGestureRecognizer
	{
		public delegate void DragHandler(LegacyUIGestureRecognizer sender, LegacyUIDragEvent e);
		public delegate void ManipulatorHandler(LegacyUIGestureRecognizer sender, LegacyUIManipulatorEvent e);

		public DragHandler drag;
		public ManipulatorHandler manipulatorUpdate;

		private LegacyUIView view;
		private bool enabled = true;

		public void SetView(LegacyUIView _view)
		{
			view = _view;
			view.SetGesture(this);
		}

		public LegacyUIView GetView()
		{
			return view;
		}

		public void SetEnabled(bool enable)
		{
			enabled = enable;
		}

		//! 毎フレーム. 二本指の操作は当たりの上に二つのタッチがある時だけ起こる(この機械には無い).
		public void Update()
		{
		}

		//! 当たりから.
		public void OnDrag(PointerEventData e)
		{
			// A drag is dropped while the recognizer is disabled or no handler is attached;
			// otherwise each drag gets a new event.
			if (enabled && drag != null) {
				LegacyUIDragEvent dragEvent = new LegacyUIDragEvent();
				dragEvent.delta = e.delta;
				drag(this, dragEvent);
			}
		}
	}
}
