/*
 * Drives a menu page through a state machine (Prepare, FadeInStart, Playable, FadeOutStart, Hide),
 * with the state stored as an int behind layered properties. OnEntered picks the starting state
 * and waits until the page reaches Playable. OnExit first waits for the next page's
 * PrepareBeforeEnter, then starts the fade-out. Each switchState runs the exit hook, stores the
 * new state and runs the entry hooks, which may call switchState again, so one call can chain
 * several transitions. Slide-in moves the content rect and ends in Playable, slide-out goes
 * straight to Hide, and both are sent to the parent's CurrentPage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// メニュー画面を共通化するクラス
	/// </summary>
	public class MenuPageViewModelBase : MonoBehaviour
	{
        public MenuPageViewModelBase()
        {
        }

        private int CurrentStateIntProperty { 
			get {
				return this.currentStateIntProperty;
			}

			set {
				currentStateIntProperty = value;
			}
        }

        private int CurrentStateInt
        {
            get
            {
                return CurrentStateIntProperty;
            }
            set
            {
                CurrentStateIntProperty = value;
            }
        }

        /// <summary>
        /// Casts between the enum and the stored int; a new instance holds 0, which reads as None
        /// until the first switchState.
        /// </summary>
        private MenuObjectState currentState
        {
            get
            {
                return (MenuObjectState)CurrentStateInt;
            }
            set
            {
                CurrentStateInt = (int)value;
            }
        }

        public MenuObjectState CurrentState
        {
            get
            {
                return currentState;
            }
        }

		public bool IsPlayable()
		{
			return (currentState == MenuObjectState.Playable);
		}

		public IEnumerator OnEntered(bool skipFadeInAnim, bool skipPrepare)
		{
			//初期化
			if (createFirstPage())
			{
				//フレーム待ち
				for (int i = 0; i < 2; i++)
				{
					yield return null;
				}
			}

			// Skipping Prepare jumps straight to the slide-in; when IsInvalidSkipPrepare is set,
			// the Prepare path runs even though skipPrepare is true.
			if (skipPrepare && !IsInvalidSkipPrepare)
			{
				//スキップの場合
				switchState(MenuObjectState.FadeInStart);
			}
			else
			{
				switchState(MenuObjectState.Prepare);
			}

			//準備が終わるまでループ
			yield return new WaitWhile(
				delegate ()
				{
					// Checked each frame; the coroutine resumes only after some chain of
					// transitions has stored Playable, so a page that never reaches Playable keeps
					// the caller waiting.
					return !this.IsPlayable();
				}
			);
		}

		public IEnumerator OnExit(MenuPageViewModelBase newPage)
		{
			if(newPage != null)
            {
				// The outgoing page does not start fading until the incoming page's preparation
				// coroutine has finished.
				yield return StartCoroutine(newPage.PrepareBeforeEnter());
			}
			//すぐ変更
			switchState(MenuObjectState.FadeOutStart);
		}

		private void onFadeInStateEntered()
		{
			// Acts on the parent's CurrentPage, not necessarily on this instance, so
			// ParentActivity must be set through SetParent before a transition reaches this point.
			ParentActivity.CurrentPage.PlaySlideInAnimation();
		}
		private void onFadeOutStateEntered()
		{
			ParentActivity.CurrentPage.PlaySlideOutAnimation();
		}

		public virtual void Initialize()
		{

		}

		private void checkInitialize()
		{
			// The body runs at most once, and never while hasPageSlide is false.
			if (isInitialized || !hasPageSlide) { return; }

			isInitialized = true;
		}


		public void PlaySlideInAnimation()
		{
			checkInitialize();

			
			// The content starts 300 units left of its resting position and slides to zero over
			// SlideSeconds.
			Vector3 from = new Vector3(-300, 0);
			Vector3 to = Vector3.zero;
			
			StartCoroutine(tweenPage(from, to, SlideSeconds, true));
		}

		public void SetPosition(float x, float y) {
            RectTransform rt = GetComponent<RectTransform>();
			rt.anchoredPosition = new Vector2(x, y);
		}

		
		private IEnumerator tweenPage(Vector3 from, Vector3 to, float second, bool isSlideIn)
		{
			float distance = 0.0f;
			RectTransform rectTransform = this.ItemContentRectTransform;
			while (distance < 1.0f)
			{
				// Progress rises by this frame's share of the duration: at 0.05 s per frame and
				// 0.2 s, it gains 0.25 a frame and finishes in four frames; Clamp01 keeps the last
				// step from passing 1.
				distance += Time.deltaTime / second;
				distance = Mathf.Clamp01(distance);
				if (rectTransform != null)
				{
					// Linear interpolation: at distance 0.5 between (-300,0) and zero, the
					// position is (-150,0).
					rectTransform.anchoredPosition = from+ Vector3.Scale(to - from, new Vector3(distance, distance, distance));
				}
				else
				{
					// With no content rect, the state change still happens at once, so the page
					// does not stay stuck in a fade state.
					slideInOrOut(isSlideIn);
					yield break;
				}
				yield return null;
			}
			if (rectTransform != null)
			{
				// Sets the exact end position before the state change.
				rectTransform.anchoredPosition = to;
			}
			else
			{
				slideInOrOut(isSlideIn);
				yield break;
			}

			slideInOrOut(isSlideIn);
		}

		private void slideInOrOut(bool isSlideIn)
		{
			if (isSlideIn)
			{
				showPage();
			}
			else
			{
				hidePage();
			}
		}

		private void showPage()
		{
			switchState(MenuObjectState.Playable);
		}


		private void hidePage()
		{
			switchState(MenuObjectState.Hide);
		}

		public IEnumerator PrepareBeforeEnter()
		{
			//準備実行中フレグをオンにしておいて、
			//OFFになるまで待つ
			doWaitPrepareBoforeEnter = true;
			// The flag is raised and then cleared by prepareBeforeEnter in this same call, so the
			// wait below ends with no outside signal.
			prepareBeforeEnter();

			//準備フレグオフになるまで待つ
			yield return new WaitWhile(
				delegate ()
				{
					return (doWaitPrepareBoforeEnter);
				}
			);
		}

		private void prepareBeforeEnter()
		{
			doWaitPrepareBoforeEnter = false;
		}

		private void ResetTween()
		{
			checkInitialize();
		}


		public void PlaySlideOutAnimation()
		{
			hidePage();
		}


		public void SetParent(LegacyUIProductWindowsBase parentActivity)
        {
            // Only the first non-null parent is kept, and later calls are ignored.
            if (ParentActivity != null) { return; }

            ParentActivity = parentActivity;
        }

		private void onStateExited(MenuObjectState oldState)
		{
		}

		private void onStateEntered(MenuObjectState newState)
		{
			// Two switches run in sequence: the first does the base bookkeeping and the second
			// runs the per-state hooks, so checkInitialize and ResetTween come before the
			// overridable hooks.
			switch (newState)
			{
				case MenuObjectState.Prepare:
					checkInitialize();
					break;
				case MenuObjectState.Playable:
					break;
				case MenuObjectState.Hide:
					ResetTween();
					break;
			}

			switch (newState)
			{
				case MenuObjectState.Prepare:
					onPrepareStateEntered();
					break;
				case MenuObjectState.FadeInStart:
					onFadeInStateEntered();
					break;
				case MenuObjectState.Playable:
					onPlayableStateEntered();
					break;
				case MenuObjectState.FadeOutStart:
					onFadeOutStateEntered();
					break;
				case MenuObjectState.Hide:
					if (!IsNextSkipHide())
					{
						onHideStateEntered();
					}
					break;
			}
		}

		protected virtual void onPrepareStateEntered()
		{
			BasePrepare();
		}
		private void BasePrepare()
		{
			// The first page prepared under a parent marks the parent initialized and goes
			// straight to Playable with no slide; later pages go through FadeInStart.
			if (ParentActivity.IsInitialized)
			{
				switchState(MenuObjectState.FadeInStart);
			}
			else
			{
				ParentActivity.IsInitialized = true;
				switchState(MenuObjectState.Playable);
			}
		}

		private void CleanPage()
		{
			if (ScrollViewObject != null)
			{
				DestroyImmediate(ScrollViewObject);
			}
		}

		/// <summary>
		/// ページ単位の開放
		/// </summary>
		public virtual void Relase()
		{

		}

		protected virtual void onPlayableStateEntered()
		{
		}

		protected virtual void onHideStateEntered()
		{
		}

		public virtual void InitializePage()
		{

		}

		private void Start()
		{
			Initialize();
		}

		/// <summary>
		/// Destroys the scroll view object before the overridable release runs.
		/// </summary>
		public void DestroyObject()
		{
			CleanPage();
			Relase();
		}

		protected void ReleaseItems()
		{
			if (ScrollView != null)
			{
				ScrollView.ClearItems();
				ScrollView = null;
			}

			// The child count is read once; each DestroyImmediate removes child 0 at once, so the
			// next child moves into index 0 until all the original children are gone.
			for (int i = transform.childCount, j = 0; j < i; j++)
			{
				DestroyImmediate(transform.GetChild(0).gameObject);
			}
		}


		private bool createFirstPage()
		{
			return false;
		}

		private void switchState(MenuObjectState newState)
		{
			// The exit hook sees the old state before it is overwritten; entry hooks may call
			// switchState again, which nests further transitions inside this call.
			onStateExited(currentState);
			currentState = newState;
			onStateEntered(newState);
		}

		private bool IsNextSkipHide()
		{
			if (forceSkipHideInvalid)
			{
				return false;
			}
			return false;
		}



		public enum MenuObjectState
		{
			None = 0,	//退避値
			Wait,
			Prepare,
			FadeInStart,
			Playable,
			FadeOutStart,
			Hide
		}

		protected GameObject ScrollViewObject;
		public LegacyUITableView ScrollView;
        protected RectTransform ItemContentRectTransform;

        public LegacyUIProductWindowsBase ParentActivity;
		public bool IsShowingThisPage;

		bool isInitialized;
		bool IsInvalidSkipPrepare;
		bool doWaitPrepareBoforeEnter;
		bool forceSkipHideInvalid;

		private int currentStateIntProperty;
		private bool hasPageSlide = true;

		const float SlideSeconds = 0.2f;
	}
}
