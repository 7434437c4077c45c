/*
 * Creates effect components on new GameObjects and destroys them again; Initialize, Terminate,
 * Update and Dump have empty bodies.
 */
using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! パーティクルエフェクト管理クラス.
	//===============================================================
	public static class EffectManager
	{
		//-----------------------------------------------------------
		// @name 初期化・終了.
		//-----------------------------------------------------------
		//! @brief 初期化.
		public static void Initialize()
		{
		}

		//! @brief 終了.
		public static void Terminate()
		{
		}

		//! @brief 処理更新.
		[System.Diagnostics.Conditional("_DEBUG")]
		public static void Update()
		{
		}

		//-----------------------------------------------------------
		// @name エフェクト生成.
		//-----------------------------------------------------------
		//! @brief エフェクト生成.
		//! @param prefab プレハブ、なければnull.
		public static IEffect CreateEffect(Object prefab)
		{
			IEffect effect;
			if (prefab != null)
			{
				// The prefab must be a GameObject; any other object type makes the cast give null.
				GameObject instance = Object.Instantiate(prefab) as GameObject;
				effect = instance.AddComponent<AnimatorEffect>();
			}
			else
			{
				// With no prefab an empty GameObject carries a NullEffect, so callers still
				// receive an IEffect rather than null.
				GameObject instance = new GameObject();
				effect = instance.AddComponent<NullEffect>();
			}

			return effect;
		}

		//! @brief エフェクト破棄.
		//! @param effect エフェクト.
		public static void DestroyEffect(IEffect effect)
		{
			if (effect != null)
			{
				// The whole GameObject goes, children included; Unity carries out Destroy at the
				// end of the current frame.
				Object.Destroy(effect.gameObject);
			}
		}

		//-----------------------------------------------------------
		// @name 診断機能.
		//-----------------------------------------------------------
		#region 診断機能.
		[System.Diagnostics.Conditional("_DEBUG")]
		public static void Dump()
		{
		}
		#endregion
	}
}
