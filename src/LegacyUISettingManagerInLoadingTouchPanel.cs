/*
 * Forwards drag, end-drag and click events from a UI panel to a CharacterInput, dropping them
 * rather than queuing them while that input is not enabled. A BoxCollider2D added in Awake and
 * sized to the canvas by Resize covers the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	public class LegacyUISettingManagerInLoadingTouchPanel : MonoBehaviour, IEventSystemHandler, IDragHandler, IPointerClickHandler, IEndDragHandler {
		public CharacterInput inputController;

		private BoxCollider2D _collider = new BoxCollider2D();
		
		public void Resize(LegacyUICanvasAutorotation sender){
			// Copies the sender's current canvas size onto the collider.
			_collider.size = sender.GetCanvasSize();
		}

		public void OnDrag(PointerEventData e){
			if(inputController.IsEnabled()){
				inputController.OnDrag(e);
			}
		}
		
		public void OnEndDrag(PointerEventData e){
			if(inputController.IsEnabled()){
				inputController.OnEndDrag(e);
			}
		}
	
		public void OnPointerClick (PointerEventData e) {
			if(inputController.IsEnabled()){
				inputController.OnPointerClick(e);
			}
		}
		
		void Awake () {
			// Replaces the field's initial value with the collider actually attached to this
			// GameObject.
			_collider = gameObject.AddComponent<BoxCollider2D>();
			RectTransform rt = transform as RectTransform;
			Vector3 pos = rt.anchoredPosition3D;
			// Only z is changed to 500; x and y of the anchored position are kept.
			pos.z = 500;
			rt.anchoredPosition3D = pos;
		}
	}
}
