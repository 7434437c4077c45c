/*
 * A tappable grid cell for the room list that carries an id, a bundle of images and texts placed
 * under its transform, and a selection callback. The callback defaults to a no-op, so the panel
 * can invoke it without assigning one first. CreateObjects or Duplicate has to run before _images
 * or _texts are read, because both read through _resources.
 */
using UnityEngine;

namespace Briletro
{
	public class LegacyUIRoomingViewItem : LegacyUITableViewItemBase
	{
		public int itemId;

		protected bool _enabledControl;

		protected RoomingUIResource _resources;
		protected LegacyUIRawImage[] _images { get { return _resources.Images; } }
		protected CustomText[] _texts { get { return _resources.Texts; } }


		public delegate void OnPointerUpSelectedCallBack(object sender,LegacyUIRoomingViewItem item);
		public OnPointerUpSelectedCallBack pointerUpSelectedCallBack;

		public LegacyUIRoomingViewItem()
		{
			// Defaults to the no-op so the panel's Invoke does not hit null unless a caller
			// assigns null.
			pointerUpSelectedCallBack = throwPointerUp;
			_enabledControl = true;
		}
		public LegacyUIRoomingViewItem(RectTransform parent) : base(parent)
		{
			rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			pointerUpSelectedCallBack = throwPointerUp;
			_enabledControl = true;
		}

		// 部屋簿でイベントコールバック登録しないケース用.
		public static void throwPointerUp(object sender,LegacyUIRoomingViewItem item){}

		public void CreateObjects(RoomingUIResource resource) {
			_resources = resource;
			for (int i = 0; i < _images.Length;i++ ) {
				_images[i].SetParent(rectTransform);
			}
			for (int i = 0; i < _texts.Length;i++ ) {
				_texts[i].transform.SetParent(rectTransform, false);
			}
		}

		/// <summary>
		/// Rebinds this item to an existing GameObject instead of creating one, and looks up the
		/// resources from that target.
		/// </summary>
		public void Duplicate(RectTransform parent,GameObject target) {
			_parent = parent;
			gameObject = target;
			rectTransform = target.GetComponent<RectTransform>();
			// worldPositionStays is false, so the local layout is kept.
			this.rectTransform.SetParent(parent, false);
			_resources = RoomingUIResource.Duplicate(target);
		}

		/* サイズと位置は返しません */
		public RectTransform GetTransform() { return this.rectTransform; }

		public bool GetPushedFlag(UnityEngine.EventSystems.PointerEventData e)
		{
			// A disabled item never reports a hit, so the panel's OnPointerUp skips it.
			if(_enabledControl == false) return false;

			// Hit-tests against the camera recorded when the press began.
			if(this.rectTransform.RectangleContainsScreenPoint(e.position, e.pressEventCamera) == true) {
				return true;
			}
			return false;
		}

		public void SetEnableControl(bool b) {
			_enabledControl = b;
		}
	}
}
