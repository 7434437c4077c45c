/*
 * Drives the open and close transitions of a UI root. Each Start call resets the timer and applies
 * the first frame; the attached updater then calls UpdateAnimation every frame, which turns
 * elapsed time into a progress t from 0 to 1 and applies slide, zoom or the Custom hooks.
 * rootPosition is the rest position: slides are measured from it, and finished built-in animations
 * snap back to it. A finished close deactivates the object.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 開く・閉じるの動き(横から滑り込む, 拡大など)を持つウィジェットの根. 動きは根に付けた
	/// LegacyUIAnimationUpdaterが毎フレーム進める. 閉じ終わると非表示になる.
	/// </summary>
	public class LegacyUIAnimationObject : LegacyUIObjectBase
	{
		public enum AnimationType
		{
			None,
			SlideInFromLeft,
			SlideInFromRight,
			Zoom,
			//! 動きは開閉を受けるもの(SetOpenObject, SetCloseObject)が付ける.
			Custom,
		}

		private const float DefaultDuration = 0.2f;

		protected AnimationType animationType = AnimationType.None;
		private Vector2 rootPosition;
		private Vector2 animationOffset;
		/// <summary>
		/// Tells an explicit offset, including zero, apart from an unset one; when unset, the slide
		/// uses the root's own width instead.
		/// </summary>
		private bool hasAnimationOffset;
		protected float openDuration = DefaultDuration;
		protected float closeDuration = DefaultDuration;
		private float time;
		private bool opening;
		private bool closing;
		private bool opened;

		public LegacyUIAnimationObject(Transform parent, string name) : base(parent, name)
		{
			// This component calls UpdateAnimation every frame; without it the timer would never
			// advance.
			gameObject.AddComponent<LegacyUIAnimationUpdater>().animationObject = this;
		}

		public RectTransform GetTransform()
		{
			return _rectTransform;
		}

		public void SetAnimationType(AnimationType type)
		{
			animationType = type;
		}

		//! 滑り込む距離(既定は自分の幅).
		public void SetAnimationOffset(Vector2 offset)
		{
			animationOffset = offset;
			hasAnimationOffset = true;
		}

		public void SetOpenAnimationDuration(float duration)
		{
			openDuration = duration;
		}

		public void SetCloseAnimationDuration(float duration)
		{
			closeDuration = duration;
		}

		//! 止まっている時の位置.
		public override void SetPosition(float x, float y)
		{
			rootPosition = new Vector2(x, y);
			_rectTransform.anchoredPosition = rootPosition;
		}

		public Vector2 GetRootPosition()
		{
			return rootPosition;
		}

		public Vector2 GetPosition()
		{
			return _rectTransform.anchoredPosition;
		}

		//! 動きの途中の位置(止まっている時の位置は変えない).
		public void SetAnimationPosition(Vector2 position)
		{
			_rectTransform.anchoredPosition = position;
		}

		public void SetScale(float x, float y)
		{
			_rectTransform.localScale = new Vector3(x, y, 1f);
		}

		//! 手前・奥(z).
		public void SetPriority(float priority)
		{
			Vector2 position = _rectTransform.anchoredPosition;
			_rectTransform.anchoredPosition3D = new Vector3(position.x, position.y, priority);
		}

		public void StartOpenAnimation()
		{
			SetActive(true);
			opening = true;
			closing = false;
			opened = false;
			time = 0f;
			// Applies t = 0 immediately, so the first shown frame is already offset or at zero
			// scale rather than at rest.
			UpdateOpenAnimation(0f);
		}

		public void StartCloseAnimation()
		{
			opening = false;
			closing = true;
			opened = false;
			time = 0f;
			// Close leaves the active state unchanged and starts from the rest pose, where t = 0.
			applyCloseAnimation(0f);
		}

		//! すぐに閉じて非表示にする.
		public void CloseImmediate()
		{
			opening = false;
			closing = false;
			opened = false;
			_rectTransform.anchoredPosition = rootPosition;
			SetActive(false);
		}

		public bool IsAnimation()
		{
			return opening || closing;
		}

		//! 開き終わっている.
		public bool IsOpen()
		{
			return opened;
		}

		//! 開く動きを進み具合t(0から1)の所にする.
		public void UpdateOpenAnimation(float t)
		{
			switch (animationType) {
			case AnimationType.SlideInFromLeft:
			case AnimationType.SlideInFromRight:
				// The offset shrinks as t grows: with width 300 and SlideInFromRight, t = 0.5 puts
				// the root at rootPosition + (150, 0).
				_rectTransform.anchoredPosition = rootPosition + getSlideOffset() * (1f - t);
				break;
			case AnimationType.Zoom:
				SetScale(t, t);
				break;
			case AnimationType.Custom:
				updateCustomOpen(t);
				break;
			}
		}

		private void applyCloseAnimation(float t)
		{
			switch (animationType) {
			case AnimationType.SlideInFromLeft:
			case AnimationType.SlideInFromRight:
				_rectTransform.anchoredPosition = rootPosition + getSlideOffset() * t;
				break;
			case AnimationType.Zoom:
				SetScale(1f - t, 1f - t);
				break;
			case AnimationType.Custom:
				updateCustomClose(t);
				break;
			}
		}

		private Vector2 getSlideOffset()
		{
			// Without an explicit offset, the slide uses the root's width along x; SlideInFromLeft
			// negates the offset so the root starts left of its rest spot.
			Vector2 offset = hasAnimationOffset ? animationOffset : new Vector2(GetSize().x, 0f);
			return animationType == AnimationType.SlideInFromLeft ? -offset : offset;
		}

		protected virtual void updateCustomOpen(float t)
		{
		}

		protected virtual void endCustomOpen()
		{
		}

		protected virtual void updateCustomClose(float t)
		{
		}

		protected virtual void updateLoop(float time)
		{
		}

		//! 根のLegacyUIAnimationUpdaterから毎フレーム.
		public void UpdateAnimation(float deltaTime)
		{
			if (opening) {
				time += deltaTime;
				// A zero or negative duration finishes in one step; otherwise, with the 0.2 s
				// default, an elapsed time of 0.1 gives t = 0.5.
				float t = openDuration <= 0f ? 1f : Mathf.Clamp01(time / openDuration);
				UpdateOpenAnimation(t);
				if (t >= 1f) {
					opening = false;
					opened = true;
					// Built-in types snap to the exact rest position and full scale, while Custom
					// types leave their pose to the hooks.
					if (animationType != AnimationType.Custom) {
						_rectTransform.anchoredPosition = rootPosition;
						SetScale(1f, 1f);
					}
					endCustomOpen();
				}
			} else if (closing) {
				time += deltaTime;
				float t = closeDuration <= 0f ? 1f : Mathf.Clamp01(time / closeDuration);
				applyCloseAnimation(t);
				if (t >= 1f) {
					closing = false;
					if (animationType != AnimationType.Custom) {
						_rectTransform.anchoredPosition = rootPosition;
						SetScale(1f, 1f);
					}
					// The object is hidden only once the close reaches t = 1.
					SetActive(false);
				}
			}
			// Runs every frame, whether or not a transition is in progress, after the transition
			// step.
			updateLoop(deltaTime);
		}
	}
}
