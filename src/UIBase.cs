/*
 * Two small integer vectors and the UI base class that UIManager drives. A UIBase moves through
 * flag states: instantiated, opening, normal, closing and suspended, and finally destroyed. Update
 * advances any open or close animation first. It then runs the attached functions and updateNormal
 * only while the UI is not hidden and not in an animation phase that the subclass opted out of.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public struct UIInt2
	{
		public int	x, y;
		public UIInt2(int _x, int _y)
		{
			x = _x;
			y = _y;
		}

        public static UIInt2 operator * (UIInt2 a, float b)
        {
            // Each component is scaled and truncated toward zero: (3, 5) * 0.5 gives (1, 2), and
            // -3 * 0.5 gives -1.
            return new UIInt2((int)(a.x * b),(int)(a.y * b));
        }

        public static UIInt2 operator * (float b, UIInt2 a)
        {
            return new UIInt2((int)(a.x * b), (int)(a.y * b));
        }
	}

	public struct UIInt4
	{
		public int	x, y, z, w;
		public UIInt4(int _x, int _y, int _z, int _w)
		{
			x = _x;
			y = _y;
			z = _z;
			w = _w;
		}
	}

	/// <summary>
	/// UIManagerが動かすUIの基底. Instantiateでオブジェクトを作り(createObjects), 毎フレームUpdateでupdateNormalを呼ぶ.
	/// 子UI(optionalUI)は親と一緒に隠れ(setSuspend), 戻り(resume), 消える(setDestroy).
	/// 座標は左上原点, yは下向き(キャンバスの単位).
	/// </summary>
	public partial class UIBase
	{
		public enum OPEN_CLOSE_ANIMATION
		{
			NONE,
			FADE,
			ZOOM_POP,
			VIRTICAL_EXPAND,
		}

		/// <summary>
		/// Seconds for an open or close animation, until setOpenCloseAnimationtime changes it.
		/// </summary>
		private const float DEFAULT_OPEN_CLOSE_TIME = 0.15f;

		protected UICanvas uiCanvas;

		public int objectId;
		public bool destroyedFlag;
		public UIBase parentUI;
		//! 子UI. 親と同時に隠れ, 戻り, 消える.
		public List<UIBase> optionalUI = new List<UIBase>();
		private List<UIOptionalFunction> optionalFunctions = new List<UIOptionalFunction>();

		protected int x;
		protected int y;
		protected int width;
		protected int height;

		/// <summary>
		/// Set after createObjects; until then Update does nothing, and suspend, resume and destroy
		/// skip showObjects and destroyObjects.
		/// </summary>
		private bool instantiatedFlag;
		/// <summary>
		/// True from the start of setSuspend, through the whole close animation, until resume.
		/// </summary>
		private bool suspendFlag;
		//! 閉じるアニメーションの最中.
		private bool closingFlag;
		//! 開くアニメーションの最中.
		private bool openingFlag;
		private float animationTime;
		private float openCloseTime = DEFAULT_OPEN_CLOSE_TIME;
		private OPEN_CLOSE_ANIMATION openAnimation = OPEN_CLOSE_ANIMATION.NONE;
		private OPEN_CLOSE_ANIMATION closeAnimation = OPEN_CLOSE_ANIMATION.NONE;
		//! 開閉アニメーション中もupdateNormalを呼ぶか.
		private bool updateWhileOpening;
		private bool updateWhileClosing;
		//! 親のresumeでは戻らない.
		private bool independentResumeFlag;

		public UIBase(UICanvas _uiCanvas)
		{
			uiCanvas = _uiCanvas;
		}

		//! UIManagerから呼ばれる. オブジェクトを作って表示する.
		public void Instantiate()
		{
			createObjects();
			instantiatedFlag = true;
			// A UI suspended before it was instantiated stays hidden, with no open animation and
			// no afterInstantiateOrResume call until resume.
			if (suspendFlag) {
				showObjects(false);
				return;
			}
			showObjects(true);
			startOpenAnimation();
			afterInstantiateOrResume(true);
		}

		//! UIManagerから毎フレーム呼ばれる.
		public void Update()
		{
			if (destroyedFlag || instantiatedFlag == false) {
				return;
			}
			// The animation advances before the suspend check, so a suspended UI can finish
			// closing.
			if (openingFlag || closingFlag) {
				updateOpenCloseAnimation();
			}
			// A UI that is suspended and fully closed stops here; one that is still closing falls
			// through to the updateWhileClosing check.
			if (suspendFlag && closingFlag == false) {
				return;
			}
			if ((openingFlag && updateWhileOpening == false) || (closingFlag && updateWhileClosing == false)) {
				return;
			}
			for (int i = 0; i < optionalFunctions.Count; i++) {
				optionalFunctions[i].update();
			}
			updateNormal();
		}

		protected virtual void createObjects()
		{
		}

		protected virtual void destroyObjects()
		{
		}

		protected virtual void updateNormal()
		{
		}

		//! オブジェクトを作った後か, 復帰した後に呼ばれる.
		protected virtual void afterInstantiateOrResume(bool instantiate)
		{
		}

		//! setSuspendかsetDestroyが呼ばれた後に呼ばれる.
		protected virtual void afterCalledSetSuspendOrSetDestroy(bool suspend)
		{
		}

		//! 画面の大きさが変わった.
		public virtual void CalledChangedScreenSize()
		{
		}

		//! 表示を切り替える(派生クラスが自分のオブジェクトに反映する).
		protected virtual void showObjects(bool visible)
		{
		}

		//! 子UIを登録してUIManagerに追加する.
		protected void addOptionalUIAndInstantiate(UIBase ui)
		{
			ui.parentUI = this;
			optionalUI.Add(ui);
			// Copying the parent's suspend state before instantiateAndAdd means the child's
			// Instantiate hides it instead of opening it.
			if (suspendFlag) {
				ui.suspendFlag = true;
			}
			UIGlobal.uiManager.instantiateAndAdd(ui);
		}

		//! 毎フレーム動く付加機能(移動など)を付ける.
		public void addOptionalfunction(UIOptionalFunction function)
		{
			optionalFunctions.Add(function);
		}

		public virtual void setPosition(int _x, int _y)
		{
			x = _x;
			y = _y;
		}

		public virtual void setSize(int _width, int _height)
		{
			width = _width;
			height = _height;
		}

		public virtual void setAlphaColor(float alpha)
		{
		}

		public int getX()
		{
			return x;
		}

		public int getY()
		{
			return y;
		}

		public int getWidth()
		{
			return width;
		}

		public int getHeight()
		{
			return height;
		}

		public void setOpenCloseAnimation(OPEN_CLOSE_ANIMATION animation)
		{
			setOpenCloseAnimation(animation, animation);
		}

		public void setOpenCloseAnimation(OPEN_CLOSE_ANIMATION open, OPEN_CLOSE_ANIMATION close)
		{
			openAnimation = open;
			closeAnimation = close;
		}

		public void setOpenCloseAnimationtime(float time)
		{
			openCloseTime = time;
		}

		//! 開閉アニメーション中にもupdateNormalを呼ぶか.
		protected void setOpeningCloseingUpdateFlag(bool opening, bool closing)
		{
			updateWhileOpening = opening;
			updateWhileClosing = closing;
		}

		public void setIndependentResumeFlag(bool flag)
		{
			independentResumeFlag = flag;
		}

		//! 閉じるアニメーションの後に隠れる.
		public void setSuspend()
		{
			if (suspendFlag || destroyedFlag) {
				return;
			}
			suspendFlag = true;
			// Opening is cancelled and the children are suspended before this UI chooses between a
			// close animation and hiding at once.
			openingFlag = false;
			resetParamtersAtSuspend();
			for (int i = 0; i < optionalUI.Count; i++) {
				optionalUI[i].setSuspend();
			}
			// With FADE and the default 0.15 s, Update fades alpha from 1 to 0 over 0.15 s and
			// then hides the objects.
			if (instantiatedFlag && closeAnimation != OPEN_CLOSE_ANIMATION.NONE) {
				closingFlag = true;
				animationTime = 0f;
			} else {
				finishClosing();
			}
			afterCalledSetSuspendOrSetDestroy(true);
		}

		//! すぐに隠れる.
		public void setSuspendImmediately()
		{
			if (destroyedFlag) {
				return;
			}
			// Also cuts short a close animation that is already running, but the reset and the
			// hook run only on the first transition into suspend.
			bool wasSuspended = suspendFlag;
			suspendFlag = true;
			openingFlag = false;
			for (int i = 0; i < optionalUI.Count; i++) {
				optionalUI[i].setSuspendImmediately();
			}
			finishClosing();
			if (wasSuspended == false) {
				resetParamtersAtSuspend();
				afterCalledSetSuspendOrSetDestroy(true);
			}
		}

		private void finishClosing()
		{
			closingFlag = false;
			if (instantiatedFlag) {
				showObjects(false);
			}
		}

		//! 隠れているものを戻す. 子UIも戻る(setIndependentResumeFlagのものは除く).
		public void resume()
		{
			if (destroyedFlag) {
				return;
			}
			bool wasSuspended = suspendFlag;
			suspendFlag = false;
			// Clearing closingFlag here stops a close animation midway; the open animation then
			// restarts from rate 0.
			closingFlag = false;
			for (int i = 0; i < optionalUI.Count; i++) {
				// The children are resumed before this UI shows itself.
				if (optionalUI[i].independentResumeFlag == false) {
					optionalUI[i].resume();
				}
			}
			if (instantiatedFlag && wasSuspended) {
				showObjects(true);
				startOpenAnimation();
				afterInstantiateOrResume(false);
			}
		}

		//! 隠れているか(閉じている最中も含む).
		public bool getSuspendFlag()
		{
			return suspendFlag;
		}

		//! 隠れていて, 閉じるアニメーションも終わっているか.
		public bool getSuspendedFlagWithOutClosing()
		{
			return suspendFlag && closingFlag == false;
		}

		//! 次のUIManager.updateで消える.
		public void setDestroy()
		{
			setDestroyImmediately();
		}

		//! オブジェクトを消してUIManagerから外す. 子UIも消える.
		public void setDestroyImmediately()
		{
			if (destroyedFlag) {
				return;
			}
			// Children are destroyed last to first, before this UI's own objects.
			for (int i = optionalUI.Count - 1; i >= 0; i--) {
				optionalUI[i].setDestroyImmediately();
			}
			if (instantiatedFlag) {
				destroyObjects();
			}
			afterCalledSetSuspendOrSetDestroy(false);
			UIGlobal.uiManager.delete(this);
			// Set last; from then on Update and every suspend, resume and destroy call return at
			// once.
			destroyedFlag = true;
		}

		protected virtual void resetParamtersAtSuspend()
		{
		}

		private void startOpenAnimation()
		{
			// NONE applies the fully open look (rate 1) at once, without entering the opening
			// state.
			if (openAnimation == OPEN_CLOSE_ANIMATION.NONE) {
				openingFlag = false;
				applyOpenCloseAnimation(OPEN_CLOSE_ANIMATION.NONE, 1f);
				return;
			}
			openingFlag = true;
			animationTime = 0f;
			applyOpenCloseAnimation(openAnimation, 0f);
		}

		private void updateOpenCloseAnimation()
		{
			// Unscaled time keeps animations running when Time.timeScale is 0, and a zero delta is
			// replaced by 1/30 s so the animation still ends.
			float delta = Time.unscaledDeltaTime;
			if (delta <= 0f) {
				delta = 1f / 30f;
			}
			animationTime += delta;
			// With openCloseTime 0.15 and animationTime 0.06, rate is 0.4; a time of zero or less
			// gives 1 and ends the animation on its first step.
			float rate = (openCloseTime <= 0f) ? 1f : Mathf.Clamp01(animationTime / openCloseTime);
			if (openingFlag) {
				applyOpenCloseAnimation(openAnimation, rate);
				if (rate >= 1f) {
					openingFlag = false;
				}
			} else if (closingFlag) {
				// Closing passes 1 - rate, so both directions share the scale where 0 is closed
				// and 1 is open; a rate of 0.4 shows 0.6.
				applyOpenCloseAnimation(closeAnimation, 1f - rate);
				if (rate >= 1f) {
					finishClosing();
				}
			}
		}

		//! 開閉アニメーションの途中の見た目(rate 0:閉 1:開).
		protected virtual void applyOpenCloseAnimation(OPEN_CLOSE_ANIMATION animation, float rate)
		{
			// Only FADE has an effect in the base class; the other kinds need an override.
			if (animation == OPEN_CLOSE_ANIMATION.FADE) {
				setAlphaColor(rate);
			}
		}
	}

	/// <summary>
	/// UIBaseに付けて毎フレーム動かす付加機能.
	/// </summary>
	public abstract class UIOptionalFunction
	{
		/// <summary>
		/// Called from UIBase.Update each frame, before updateNormal and under the same conditions.
		/// </summary>
		public abstract void update();
	}

	// field: the state the base is in, read by the target menu (UIFieldTargetMenu): OPEN while its
	// open animation runs, CLOSE while its close animation runs, NORMAL otherwise (updateNormal).
	public partial class UIBase
	{
		public enum MODE
		{
			OPEN,
			NORMAL,
			CLOSE,
		}

		protected MODE mode
		{
			// A UI that is neither opening nor closing reports NORMAL, even while it is suspended.
			get { return openingFlag ? MODE.OPEN : (closingFlag ? MODE.CLOSE : MODE.NORMAL); }
		}
	}
}
