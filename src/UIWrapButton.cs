/*
 * Forwards position, size, enable state and press queries to a canvas button part. The part is
 * created inactive and shown only through showObjects. Suspending clears the part's pressed state,
 * and destroying finalizes the part and drops it.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// UIManagerに載せるボタンの当たり(キャンバスの部品CanvasPartsButtonを包む). ポインタのイベントは毎フレーム
	/// updateNormalで確定し, 押された(getPushedFlag)はその次のフレームの間だけ真. 操作できない間は押せない.
	/// </summary>
	public class UIWrapButton : UIControllable
	{
		//! 重なった当たりのどれが先に押されるか.
		public enum COLLIDER_PRIORITY
		{
			LOW,
			NORMAL,
			HIGH,
		}

		private CanvasPartsButton parts;

		public UIWrapButton(UICanvas _uiCanvas) : this(_uiCanvas, false)
		{
		}

		public UIWrapButton(UICanvas _uiCanvas, bool enableDrag) : base(_uiCanvas)
		{
			parts = _uiCanvas.createButton(enableDrag);
			// Kept hidden until showObjects shows it.
			parts.SetActive(false);
		}

		//! GameObjectの名前(画面の一覧やクリックの行き先に出る).
		public void setName(string name)
		{
			parts.rectTransform.gameObject.name = name;
		}

		//! 部品のGameObjectを, キャンバスいっぱいに広げた別の親の下に移す(位置の意味は変わらない).
		public void setParentTransform(Transform parent)
		{
			parts.rectTransform.SetParent(parent, false);
		}

		protected override void showObjects(bool visible)
		{
			parts.SetActive(visible);
		}

		protected override void afterCalledSetSuspendOrSetDestroy(bool suspend)
		{
			base.afterCalledSetSuspendOrSetDestroy(suspend);
			if (suspend) {
				// A press made before the suspend is not reported after resuming.
				parts.clearPushedStatus();
			} else if (parts != null) {
				parts.Finalization();
				parts = null;
			}
		}

		protected override void totalizedEnableStatedChanged(bool enable)
		{
			base.totalizedEnableStatedChanged(enable);
			// parts is null after destroy.
			if (parts != null) {
				parts.setEnablePush(enable);
			}
		}

		protected override void updateNormal()
		{
			parts.update();
		}

		public override void setPosition(int _x, int _y)
		{
			base.setPosition(_x, _y);
			parts.setPosition(x, y);
		}

		//! 当たりの大きさ.
		public override void setSize(int _width, int _height)
		{
			base.setSize(_width, _height);
			parts.setSize(width, height);
		}

		//! 手前のものほど先に当たる.
		public void setColliderPriority(COLLIDER_PRIORITY priority)
		{
			switch (priority) {
			// HIGH moves the part forward in z and makes it the last sibling, which Unity UI draws
			// on top and hits first. LOW does the opposite. NORMAL resets z only and keeps the
			// sibling order.
			case COLLIDER_PRIORITY.HIGH: parts.setPositionZ(-1); parts.rectTransform.SetAsLastSibling(); break;
			case COLLIDER_PRIORITY.LOW: parts.setPositionZ(1); parts.rectTransform.SetAsFirstSibling(); break;
			default: parts.setPositionZ(0); break;
			}
		}

		public bool getPushedFlag()
		{
			return parts.getPushedFlag();
		}

		public bool getPushingFlag()
		{
			return parts.getPushingFlag();
		}

		public bool getDraggingFlag()
		{
			return parts.getDraggingFlag();
		}

		public int getPointerX()
		{
			return parts.getPointerX();
		}

		public int getPointerY()
		{
			return parts.getPointerY();
		}
	}
}
