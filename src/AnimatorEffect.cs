/*
 * Drives every Animator and ParticleSystem under its GameObject as one effect, and applies color,
 * layer, sorting, scale, speed, billboard target and shader changes to every Renderer beneath it.
 * The getters at the end search for components on first use and cache them, and every other method
 * works through them. Each Update polls IsFinished; once it holds, EffectFinished runs and, with
 * auto-destroy set, EffectManager destroys the GameObject, both repeating every frame while it
 * stays finished. SetAlphaEnabled marks copied materials in _isAlphaChanged for OnDestroy to
 * destroy.
 */
using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! アニメータエフェクト.
	//===============================================================
	public class AnimatorEffect : IEffect
	{
		//-----------------------------------------------------------
		/// @name Private Data
		//-----------------------------------------------------------
		private Animator[] _animators;					//! アニメータ.
		private Renderer[] _renderers;					//! レンダラ.
		private ParticleSystem[] _particleSystems;		//! パーティクルシステム.
		private CameraFacing[] _cameraFacings;			//! カメラを向くスクリプト.
		private bool _isAlphaChanged;					//! アルファフラグが有効化されたか.
		/// <summary>
		/// Starts false, so a first SetAlphaEnabled(false) is ignored as no change.
		/// </summary>
		private bool _isAlphaEnabled;					//! アルファフラグが有効化されているか.
		/// <summary>
		/// Mean scale last applied to particle sizes; starting at 1 makes the first SetScale ratio
		/// relative to the unscaled prefab.
		/// </summary>
		private float _prevScale = 1.0f;				//! 前の設定値.

		//-----------------------------------------------------------
		/// @name Unity組み込み関数
		//-----------------------------------------------------------
		protected void Awake()
		{
			selfTransform = gameObject.transform;
		}

		// OnDestroy.
		protected void OnDestroy()
		{
			EffectFinished = null;

			// AlphaFlagによって生成したMaterialカスタムエフェクトのMaterialを破棄
			if (_isAlphaChanged)
			{
				_isAlphaChanged = false;

				// Only runs if the alpha toggle was used. The per-renderer material copies
				// created by the alpha toggle are destroyed here.
				foreach (var renderer in GetRenderers())
				{
					// Renderers cached earlier may already be destroyed; Unity's null comparison
					// skips them.
					if (renderer != null)
					{
						foreach (var material in renderer.materials)
						{
							Object.DestroyImmediate(material);
						}
					}
				}
			}
		}

		//! Update.
		protected void Update()
		{
			// 終了を通知.
			if (IsFinished())
			{
				if (EffectFinished != null)
				{
					EffectFinished(this);
				}

				if (IsAutoDestroy())
				{
					EffectManager.DestroyEffect(this);
				}
			}
		}

		//-----------------------------------------------------------
		/// @name プレイ関連
		//-----------------------------------------------------------
		//! @brief エフェクトを再生します。
		public override void Play()
		{
			// 一度止める.
			foreach (var a in GetAnimators())
			{
				// Restarts whatever state layer 0 is in from time 0; speed goes back to 1 because
				// Stop and Pause leave it at 0.
				AnimatorStateInfo info = a.GetCurrentAnimatorStateInfo(0);
				a.speed = 1.0f;
				a.Play(info.fullPathHash, 0, 0.0f);
			}

			// 再生.
			foreach (var p in GetParticleSystems())
			{
				p.Play();
			}
		}

		//! @brief エフェクトの一時停止をします。
		//! @param b true：一時停止、false：一時停止を解除
		public override void Pause(bool b)
		{
			// アニメータ
			foreach (var a in GetAnimators())
			{
				// Animator has no pause call, so speed 0 freezes it; resuming sets 1.0, not any
				// value given earlier to SetSpeed.
				if (b)
					a.speed = 0.0f;
				else
					a.speed = 1.0f;
			}

			// パーティクルシステム.
			foreach (var p in GetParticleSystems())
			{
				if (b)
					p.Pause();
				else
					p.Play();
			}
		}

		//! @brief エフェクトを止めます。
		public override void Stop()
		{
			// アニメータ
			foreach (var a in GetAnimators())
			{
				// Animators freeze where they are rather than rewinding, and only Play rewinds
				// them; a frozen state short of normalizedTime 1 keeps IsFinished false.
				a.speed = 0.0f;
			}

			// パーティクルシステム.
			foreach (var p in GetParticleSystems())
			{
				p.Stop();
			}
		}

		//! @brief エフェクトをクリアします。
		public override void Clear()
		{
			// パーティクルシステム.
			foreach (var p in GetParticleSystems())
			{
				p.Clear();
			}
		}

		//! @brief 再生中かを取得します。
		public override bool IsPlaying()
		{
			return !IsFinished();
		}

		//! @brief エフェクトが終了しているか
		public override bool IsFinished()
		{
			// パーティクルシステム.
			foreach (var p in GetParticleSystems())
			{
				if (p.loop)
					return false;

				if (p.isPlaying)
					return false;
			}

			// アニメータ
			foreach (var a in GetAnimators())
			{
				// Only layer 0 is checked; other layers do not affect the result.
				AnimatorStateInfo info = a.GetCurrentAnimatorStateInfo(0);
				if (info.loop)
					return false;

				// normalizedTime counts completed passes: 0.6 is mid-play and returns false, 1.02
				// means one pass is done.
				if (info.normalizedTime < 1.0f)
					return false;
			}

			// Also reached when there are no particle systems or animators, so an empty effect
			// counts as finished at once.
			return true;
		}

		//! @brief アニメータ、レンダラが揃っているか
		public override bool IsReady()
		{
			return true;
		}

		//-----------------------------------------------------------
		/// @name 色関連
		//-----------------------------------------------------------
		//! @brief メインカラーの設定をします。
		//! @param color 設定する色
		public override void SetColor(Color color)
		{
			foreach (var r in this.GetRenderers())
			{
				// Each renderer gets its own MaterialPropertyEditor; the color is passed to it and
				// Apply is called before the next renderer.
				var edit = new MaterialPropertyEditor(r, true);
				edit.SetMainColor(color);
				edit.Apply();
			}
		}

		public override void SetColor(int index, Color color)
		{
			// index follows the order of the cached renderer array; a value outside it throws
			// IndexOutOfRangeException.
			var renderer = this.GetRenderers()[index];
			var edit = new MaterialPropertyEditor(renderer, true);
			edit.SetMainColor(color);
			edit.Apply();
		}

		//-----------------------------------------------------------
		/// @name 有効化状態
		//-----------------------------------------------------------
		//! @brief 表示有効化
		//! @param b true:有効、false:無効
		public override void SetEnabled(bool b)
		{
			foreach (var a in GetAnimators())
			{
				a.enabled = b;
			}

			foreach (var r in GetRenderers())
			{
				// The renderers include any ParticleSystemRenderer, so particles are hidden,
				// though the particle systems themselves are not stopped.
				r.enabled = b;
			}
			// Disabling this component also stops Update, so no finish callback or auto-destroy
			// happens while disabled.
			enabled = b;
		}

		//! @brief 表示が有効化されているかを取得.
		//! @return 表示の有効無効
		public override bool IsEnabled()
		{
			return enabled;
		}

		//! @brief ゲームオブジェクトの有効化
		//! @param b true:有効、false:無効
		public override void SetActive(bool b)
		{
			gameObject.SetActive(b);
		}

		//! @brief ゲームオブジェクトが有効化されているかを取得.
		//! @return ゲームオブジェクトの有効無効
		public override bool IsActive()
		{
			return gameObject.activeSelf;
		}

		//-----------------------------------------------------------
		/// @name Layer.
		//-----------------------------------------------------------
		//! @brief レイヤーを設定.
		//! @param layer レイヤー.
		public override void SetLayer(int layer)
		{
			foreach (var r in GetRenderers())
			{
				// Only GameObjects that carry a renderer change layer; the root keeps its own
				// unless it has one.
				r.gameObject.layer = layer;
			}
		}

		//-----------------------------------------------------------
		/// @name SortingLayer.
		//-----------------------------------------------------------
		//! ソートレイヤーを設定.
		public override void SetOrderInLayer(int order)
		{
			foreach (var r in GetRenderers())
			{
				r.sortingOrder = order;
			}
		}

		//! SortingLayerIDを設定.
		public override void SetSortingLayerId(int id)
		{
			foreach (var r in GetRenderers())
			{
				r.sortingLayerID = id;
			}
		}

		//-----------------------------------------------------------
		/// @name その他
		//-----------------------------------------------------------
		//! アルファフラグを切替.
		//! @param b エフェクトシェーダをAlphaタイプにする場合true.
		public override void SetAlphaEnabled(bool b)
		{
			// 状態が変わらなければ無視
			if (_isAlphaEnabled == b)
				return;

			if (b)
			{
				foreach (var r in GetRenderers())
				{
					// Shader swaps go onto per-renderer material copies, so other objects using
					// the same material are not affected.
					foreach (var m in GetRendererMaterials(r))
					{
						string shaderName = m.shader.name;

						// "Alpha"で終わっていたら無視
						if (CharCode.EndsWith(shaderName, "Alpha"))
						{
							continue;
						}

						// For a shader named FX/Add this looks up FX/AddAlpha; if none is found
						// the material keeps its shader.
						Shader shader = ShaderManager.Find(shaderName + "Alpha");
						if (shader != null)
						{
							m.shader = shader;
						}
					}
				}
			}
			else
			{
				foreach (var r in GetRenderers())
				{
					foreach (var m in GetRendererMaterials(r))
					{
						string shaderName = m.shader.name;

						// "Alpha"で終わっていなければ無視
						if (!CharCode.EndsWith(shaderName, "Alpha"))
						{
							continue;
						}

						// "Alpha"を取り除いたシェーダに変更
						shaderName = shaderName.Remove(shaderName.Length - 5, 5);

						Shader shader = ShaderManager.Find(shaderName);
						if (shader != null)
						{
							m.shader = shader;
						}
					}
				}
			}

			// Set after either direction, since both read renderer.materials and so work on
			// per-renderer copies that OnDestroy must free.
			_isAlphaChanged = true;
			_isAlphaEnabled = b;
		}

		/// <summary>
		/// Unity's Renderer.materials returns this renderer's own material instances, copying
		/// shared ones on first access.
		/// </summary>
		private Material[] GetRendererMaterials(Renderer renderer)
		{
			return renderer.materials;
		}
		//-----------------------------------------------------------
		/// @name スケール変更
		//-----------------------------------------------------------
		//! @brief スケールを設定
		//! @param scale スケール
		public override void SetScale(Vector3 scale)
		{
			// Transform に適用.
			selfTransform.localScale = scale;

			// サイズ適用.
			float currentScale = (scale.x + scale.y + scale.z) * 0.33333334f;
			// The mean of the three axes drives particle size: (1,2,3) gives 2. An unchanged mean
			// needs no work, and 0 is skipped so it never becomes a later divisor; the transform
			// is set either way.
			if (_prevScale == currentScale || currentScale == 0.0f)
			{
				return;
			}

			// Sizes scale relative to the last applied mean: going from 1 to 2 doubles startSize,
			// and a later return to 1 halves it again.
			float ratio = currentScale / _prevScale;
			foreach (var p in GetParticleSystems())
			{
				p.startSize *= ratio;
			}

			_prevScale = currentScale;
		}

		//! @brief 速度を設定
		//! @param speed 速度
		public override void SetSpeed(float speed)
		{
			// パーティクルシステム.
			foreach (var p in GetParticleSystems())
			{
				p.playbackSpeed = speed;
			}

			// アニメータ
			foreach (var a in GetAnimators())
			{
				a.speed = speed;
			}
		}

		//! @brief ボードコンポーネントを向かせる対象を設定.
		//! @param target BillboardScriptComponentを向かせる対象。nullの場合はMainカメラを向かせる.
		//! @param type 向かせるタイプ.
		public override void SetCameraFacingTarget(Transform target, BillboardType type)
		{
			foreach (CameraFacing component in GetCameraFacing())
			{
				component.SetTarget(target, type);
			}
		}

		//-----------------------------------------------------------
		/// @name GetAnimators関連
		//-----------------------------------------------------------
		// アニメータを取得.
		private Animator[] GetAnimators()
		{
			// GetComponentsInChildren returns an empty array, not null, when nothing matches, so
			// each search runs once. It includes this GameObject but skips inactive children, and
			// children added or activated later are never found; the other three getters work the
			// same way.
			if (_animators == null)
			{
				_animators = GetComponentsInChildren<Animator>();
			}
			return _animators;
		}

		// レンダラを取得.
		private Renderer[] GetRenderers()
		{
			if (_renderers == null)
			{
				_renderers = GetComponentsInChildren<Renderer>();
			}
			return _renderers;
		}

		// パーティクルシステムを取得.
		private ParticleSystem[] GetParticleSystems()
		{
			if (_particleSystems == null)
			{
				_particleSystems = GetComponentsInChildren<ParticleSystem>();
			}
			return _particleSystems;
		}

		// カメラを向くスクリプトを取得.
		private CameraFacing[] GetCameraFacing()
		{
			if (_cameraFacings == null)
			{
				_cameraFacings = GetComponentsInChildren<CameraFacing>();
			}
			return _cameraFacings;
		}
	}
}
