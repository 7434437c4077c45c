/*
 * Runs a menu page through a lifecycle held as an int-backed state. OnEntered moves it through
 * Prepare or straight to FadeInStart, and the end of the slide-in moves it to Playable. OnExit
 * waits for the next page's PrepareBeforeEnter, moves to FadeOutStart, and the end of the
 * slide-out moves it to Hide. Every change goes through switchState, which calls the exit hook for
 * the old state before storing the new one and calling the entry hook. Slides play on the current
 * page of a static parent window, and a static flag lets the first page to reach Prepare skip the
 * fade.
 */
namespace Briletro
{
    using System.Collections;

    using UnityEngine;

    /// <summary>
    /// Static state shared by every menu object; ParentProductWindow must be set before any object
    /// reaches FadeInStart or FadeOutStart.
    /// </summary>
    public class MenuObjectViewModelBaseInstance
    {
        public static WebShopProductData[] GoodsProductDataList;

        public static bool IsInitialized;

        public static LegacyUIProductWindowsBase ParentProductWindow;

        public static void PlayAnimation(bool isFadeIn)
        {
            if (!isFadeIn)
            {
                ParentProductWindow.CurrentPage.PlaySlideOutAnimation();
                return;
            }

            ParentProductWindow.CurrentPage.PlaySlideInAnimation();
        }
    }

    public class MenuObjectViewModelBase : MonoBehaviour
    {
        private int currentStateIntProperty;

        protected bool forceSkipHideInvalid;

        public bool IsPrepareFinished;

        protected bool skipFadeAnimCache;

        public bool IsInvalidSkipPrepare;

        private bool doWaitPrepareBoforeEnter;

        public int CurrentStateIntProperty
        {
            get => this.currentStateIntProperty;

            set => this.currentStateIntProperty = value;
        }

        /// <summary>
        /// The state is kept as an int behind two property layers; currentState casts it to and
        /// from MenuObjectState.
        /// </summary>
        public int CurrentStateInt { get => this.CurrentStateIntProperty;

            set => this.CurrentStateIntProperty = value;
        }

        protected MenuObjectState currentState { get => (MenuObjectState) this.CurrentStateInt;

            set => this.CurrentStateInt = (int) value;
        }

        public MenuObjectState CurrentState => this.currentState;

        protected bool IsNextSkipHide()
        {
            if (this.forceSkipHideInvalid)
            {
                return false;
            }

            return false;
        }

        public bool IsPlayable()
        {
            return this.currentState == MenuObjectState.Playable;
        }

        protected virtual void Awake()
        {
            this.onAwake();
        }

        public virtual void Initialize()
        {
        }

        protected virtual void onAwake()
        {
        }

        /// <summary>
        /// Raises a wait flag, runs the virtual prepareBeforeEnter, then yields each frame until
        /// the flag is cleared. The base version clears it at once, so an override that prepares
        /// over time must clear it when done, or this coroutine never ends.
        /// </summary>
        public IEnumerator PrepareBeforeEnter()
        {
            this.doWaitPrepareBoforeEnter = true;
            this.prepareBeforeEnter();
            yield return new WaitWhile(() => this.doWaitPrepareBoforeEnter);
        }

        protected virtual void prepareBeforeEnter()
        {
            this.doWaitPrepareBoforeEnter = false;
        }

        /// <summary>
        /// IsPrepareFinished is reset here and set again only on entering FadeInStart, so it stays
        /// false when Prepare jumps straight to Playable. When createFirstPage returns true, the
        /// coroutine waits two frames before changing state. It then yields until the state is
        /// Playable, which on the fade path needs OnFadeInAnimationFinished to be called.
        /// </summary>
        public IEnumerator OnEntered(bool skipFadeInAnim, bool skipPrepare)
        {
            this.IsPrepareFinished = false;
            this.skipFadeAnimCache = skipFadeInAnim;
            this.onEntered();
            if (this.createFirstPage())
            {
                for (var i = 0; i < 2; i++)
                {
                    yield return null;
                }
            }

            // skipPrepare is honoured only while IsInvalidSkipPrepare is false.
            if (skipPrepare && !this.IsInvalidSkipPrepare)
            {
                this.switchState(MenuObjectState.FadeInStart);
            }
            else
            {
                this.switchState(MenuObjectState.Prepare);
            }

            yield return new WaitWhile(() => this.currentState != MenuObjectState.Playable);
        }

        protected virtual void onEntered()
        {
        }

        protected virtual bool createFirstPage()
        {
            return false;
        }

        /// <summary>
        /// The next page finishes preparing before this one starts fading out; with a null next
        /// page the fade-out starts at once.
        /// </summary>
        public IEnumerator OnExit(MenuPageViewModelBase newPage)
        {
            if (newPage != null)
            {
                yield return this.StartCoroutine(newPage.PrepareBeforeEnter());
            }

            this.onExit();
            this.switchState(MenuObjectState.FadeOutStart);
        }

        protected virtual void onExit()
        {
        }

        public void OnFadeInAnimationFinished()
        {
            this.switchState(MenuObjectState.Playable);
        }

        public void OnFadeOutAnimationFinished()
        {
            this.switchState(MenuObjectState.Hide);
        }

        /// <summary>
        /// Entry hooks may call switchState again, as onPrepareStateEntered does, so changes nest:
        /// the exit hook for Prepare runs inside Prepare's own entry hook, before the new state is
        /// stored.
        /// </summary>
        protected void switchState(MenuObjectState newState)
        {
            this.onStateExited(this.currentState);
            this.currentState = newState;
            this.onStateEntered(newState);
        }

        protected virtual void onStateEntered(MenuObjectState newState)
        {
            switch (newState)
            {
                case MenuObjectState.Prepare:
                    this.onPrepareStateEntered();
                    break;
                case MenuObjectState.FadeInStart:
                    this.IsPrepareFinished = true;
                    this.onFadeInStateEntered();
                    break;
                case MenuObjectState.Playable:
                    this.onPlayableStateEntered();
                    break;
                case MenuObjectState.FadeOutStart:
                    this.onFadeOutStateEntered();
                    break;
                case MenuObjectState.Hide:
                    // Hide runs its hook only when IsNextSkipHide returns false.
                    if (!this.IsNextSkipHide())
                    {
                        this.onHideStateEntered();
                    }

                    break;
            }
        }

        protected virtual void onStateExited(MenuObjectState oldState)
        {
        }

        /// <summary>
        /// While the shared flag is false, the first page to get here sets it and jumps to Playable
        /// with no slide-in; after that every call goes to FadeInStart. The flag is static, so this
        /// happens once across all instances, not once per page.
        /// </summary>
        protected virtual void onPrepareStateEntered()
        {
            if (MenuObjectViewModelBaseInstance.IsInitialized)
            {
                this.switchState(MenuObjectState.FadeInStart);
            }
            else
            {
                MenuObjectViewModelBaseInstance.IsInitialized = true;
                this.switchState(MenuObjectState.Playable);
            }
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

        protected void onFadeInStateEntered()
        {
            MenuObjectViewModelBaseInstance.PlayAnimation(true);
        }

        protected virtual void onFadeOutStateEntered()
        {
            MenuObjectViewModelBaseInstance.PlayAnimation(false);
        }

        /// <summary>
        /// CurrentStateInt stores these numeric values, so reordering the members changes the
        /// meaning of any stored int.
        /// </summary>
        public enum MenuObjectState
        {
            None,

            Wait,

            Prepare,

            FadeInStart,

            Playable,

            FadeOutStart,

            Hide
        }
    }
}
