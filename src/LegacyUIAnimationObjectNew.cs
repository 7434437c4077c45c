/*
 * Forwards the base class's Custom hooks to optional helper objects. Open progress and completion
 * go to the open object, close progress goes to the close object, and while the object is shown, a
 * running time goes to the loop object every frame. Any helper may be left null, in which case its
 * hook does nothing.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// LegacyUIAnimationObjectに, 動きを自分で付けるもの(開く, 閉じる)と, 表示中ずっと動くもの(ループ)を足したもの.
	/// </summary>
	public class LegacyUIAnimationObjectNew : LegacyUIAnimationObject
	{
		private IUIAnimationOpen openObject;
		private IUIAnimationClose closeObject;
		private IUIAnimationLoop loopObject;
		private float loopTime;

		public LegacyUIAnimationObjectNew(Transform parent, string name) : base(parent, name)
		{
		}

		public void SetOpenObject(IUIAnimationOpen _openObject)
		{
			openObject = _openObject;
		}

		public void SetCloseObject(IUIAnimationClose _closeObject)
		{
			closeObject = _closeObject;
		}

		public void SetLoopObject(IUIAnimationLoop _loopObject)
		{
			loopObject = _loopObject;
		}

		protected override void updateCustomOpen(float t)
		{
			if (openObject != null) {
				openObject.UpdateOpenAnimation(t);
			}
		}

		protected override void endCustomOpen()
		{
			if (openObject != null) {
				openObject.EndOpenAnimation();
			}
		}

		protected override void updateCustomClose(float t)
		{
			if (closeObject != null) {
				closeObject.UpdateCloseAnimation(t);
			}
		}

		//! 表示中は経過時間をループに渡す.
		protected override void updateLoop(float deltaTime)
		{
			if (loopObject != null && IsActive()) {
				// loopTime keeps growing across closes and reopens, because nothing here resets
				// it.
				loopTime += deltaTime;
				loopObject.UpdateLoopAnimation(loopTime);
			}
		}
	}
}
