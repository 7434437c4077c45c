/*
 * Wraps a raw-image button around a drag-enabled LegacyUICollider found on its third child. Each
 * getter reads straight through to that collider's dragging, pushing, pointer Y and drag Y state,
 * and clearPushedStatus forwards the reset to it.
 */
namespace Briletro
{
    public class LegacyUIDraggableRawImageButton : LegacyUIRawImageButton
    {

        // =========================================================================
        private LegacyUICollider _collider;

        // =========================================================================
        // public method

        public LegacyUIDraggableRawImageButton()
        {
            // The base object must already have at least three children, with the third holding a
            // LegacyUICollider, or GetChild throws here.
            _collider = gameObject.transform.GetChild(2).GetComponent<LegacyUICollider>();
            _collider.setEnableDrag(true);
        }

        public bool GetDragFlag()
        {
            return _collider.getDraggingFlag();
        }
        public bool GetPusingFlag()
        {
            return _collider.getPushingFlag();
        }
        public int GetPointerY()
        {
            return _collider.getPointerY();
        }
        public int GetDragY()
        {
            return _collider.getDragY();
        }
        public bool GetDraggingFlag()
        {

            return _collider.getDraggingFlag();
        }

        public void clearPushedStatus()
        {
            _collider.clearPushedStatus();
        }
    }
}
