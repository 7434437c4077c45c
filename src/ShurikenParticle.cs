/*
 * Two MonoBehaviour effects built on IEffect. NullEffect shows nothing and only forwards enable,
 * active, layer and scale to its GameObject. ShurikenParticle drives the ParticleSystem on the
 * same GameObject. Both cache their Transform in Awake for SetScale. In Update both check
 * IsFinished each frame, raise EffectFinished, and hand themselves to EffectManager.DestroyEffect
 * when IsAutoDestroy allows. OnDestroy clears the EffectFinished handlers.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// null
    /// </summary>
    public class NullEffect : IEffect
    {
        /// <summary>
        /// 正常非同期?
        /// </summary>
        public override bool IsReady()
        {
            // There is nothing to load, so it is ready at once.
            return true;
        }

        /// <summary>
        /// 有効化
        /// </summary>
        public override void SetEnabled(bool b)
        {
            // Only the component's enabled flag changes. Unity stops calling Update while it is
            // false, which also pauses the finish check.
            enabled = b;
        }

        /// <summary>
        /// 有効?
        /// </summary>
        public override bool IsEnabled()
        {
            return enabled;
        }

        /// <summary>
        /// アクティブ化
        /// </summary>
        public override void SetActive(bool b)
        {
            gameObject.SetActive(b);
        }

        /// <summary>
        /// アクティブ?
        /// </summary>
        public override bool IsActive()
        {
            // activeSelf reports this object's own flag and ignores whether a parent is inactive.
            return gameObject.activeSelf;
        }

        /// <summary>
        /// レイヤー設定
        /// </summary>
        public override void SetLayer(int layer)
        {
            gameObject.layer = layer;
        }

        /// <summary>
        /// 拡大率設定
        /// </summary>
        public override void SetScale(Vector3 scale)
        {
            selfTransform.localScale = scale;
        }


		/// <summary>
		/// Unity関数
		/// </summary>
		protected void Awake()
        {
            selfTransform = gameObject.transform;
        }
        
        protected void OnDestroy()
        {
            EffectFinished = null;
        }

        protected void Update()
        {
            // This runs on every frame in which the effect counts as finished, so EffectFinished
            // can fire repeatedly until the object is destroyed or disabled.
            if (IsFinished()) {
                if (EffectFinished != null) {
                    EffectFinished(this);
                }
                if (IsAutoDestroy()) {
                    EffectManager.DestroyEffect(this);
                }
            }
        }
    }

    public class ShurikenParticle : IEffect
    {
        private ParticleSystem _particleSystem = null;

		// ----------------------------------------- //
		// public
		// ----------------------------------------- //
        /// <summary>
        /// 再生
        /// </summary>
        public override void Play()
        {
            _particleSystem.Play();
        }

        /// <summary>
        /// ポーズ
        /// </summary>
        public override void Pause(bool b)
        {
            // Unpausing calls Play, which resumes the paused system.
            if (b)
                _particleSystem.Pause();
            else
                _particleSystem.Play();
        }

        /// <summary>
        /// 停止
        /// </summary>
        public override void Stop()
        {
            _particleSystem.Stop();
        }

        /// <summary>
        /// 再生中?
        /// </summary>
        public override bool IsPlaying()
        {
            return _particleSystem.isPlaying;
        }

        /// <summary>
        /// ポーズ中?
        /// </summary>
        public override bool IsPause()
        {
            return _particleSystem.isPaused;
        }

        /// <summary>
        /// 再生終了?
        /// </summary>
        public override bool IsFinished()
        {
            // Finished means no live particles. A system that has not emitted yet also counts as
            // finished, and so does a looping one whose particles have all died out.
            return _particleSystem.particleCount < 1;
        }

        /// <summary>
        /// ループ設定
        /// </summary>
        public override void SetLoop(bool b)
        {
            _particleSystem.loop = b;
        }

        /// <summary>
        /// ループ?
        /// </summary>
        public override bool IsLoop()
        {
            return _particleSystem.loop;
        }

        /// <summary>
        /// 正常非同期?
        /// </summary>
        public override bool IsReady()
        {
            // True once Awake found a ParticleSystem on this GameObject; the other particle
            // methods rely on that.
            return _particleSystem != null;
        }

        /// <summary>
        /// 色設定
        /// </summary>
        public override void SetColor(Color color)
        {
            _particleSystem.startColor = color;
        }

        /// <summary>
        /// 有効化
        /// </summary>
        public override void SetEnabled(bool b)
        {
            // emission is a module accessor, and setting enabled on this copy still changes the
            // system. Emission and the component's enabled flag are switched together.
            var emission = _particleSystem.emission;
            emission.enabled = b;
            enabled = b;
        }

        /// <summary>
        /// 有効?
        /// </summary>
        public override bool IsEnabled()
        {
            return enabled;
        }

        /// <summary>
        /// アクティブ化
        /// </summary>
        public override void SetActive(bool b)
        {
            gameObject.SetActive(b);
        }

        /// <summary>
        /// アクティブ?
        /// </summary>
        public override bool IsActive()
        {
            return gameObject.activeSelf;
        }

        /// <summary>
        /// レイヤー設定
        /// </summary>
        public override void SetLayer(int layer)
        {
            gameObject.layer = layer;
        }

        /// <summary>
        /// 拡大率設定
        /// </summary>
        public override void SetScale(Vector3 scale)
        {
            selfTransform.localScale = scale;
        }


		// ----------------------------------------- //
		// Unity関数
		// ----------------------------------------- //
		protected void Awake()
        {
            // GetComponent looks only on this GameObject, not on its children.
            _particleSystem = GetComponent<ParticleSystem>();
            selfTransform = gameObject.transform;
        }

        protected void OnDestroy()
        {
            EffectFinished = null;
        }

        protected void Update()
        {
            if (IsFinished()) {
                if (EffectFinished != null) {
                    EffectFinished(this);
                }
                // Handlers run before auto-destroy, so they still see a live effect.
                if (IsAutoDestroy()) {
                    EffectManager.DestroyEffect(this);
                }
            }
        }
    }
}
