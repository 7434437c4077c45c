using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! パーティクルエフェクトインスタンス.
	//===============================================================
	public abstract class IEffect : TransformObject
	{
		//-----------------------------------------------------------
		// @name UnityでいうDelegate.
		//-----------------------------------------------------------
		public EffectFinishedCallback EffectFinished;

		//-----------------------------------------------------------
		// @name 内部変数
		//-----------------------------------------------------------
		private bool _autoDestroy;

		//! @brief コンストラクタ
		protected IEffect() { }

		//! @brief エフェクトの自動破棄の有効化設定.
		//! @brief b true：自動破棄.
		public void SetAutoDestroy(bool b)
		{
			// AnimatorEffect.Update reads this flag to destroy itself once it has finished.
			_autoDestroy = b;
		}

		//! @brief エフェクトの自動破棄の有効化設定.
		//! @return true：自動破棄.
		public bool IsAutoDestroy()
		{
			return _autoDestroy;
		}

		//-----------------------------------------------------------
		// @name プレイ関連
		//-----------------------------------------------------------
		//! @brief エフェクトを再生します。
		public virtual void Play() { }

		//! @brief エフェクトの一時停止をします。
		//! @param b true：一時停止、false：一時停止を解除
		public virtual void Pause(bool b) { }

		//! @brief エフェクトを止めます。
		public virtual void Stop() { }

		//! @brief エフェクトをクリアします。
		public virtual void Clear() { }

		//! @brief 再生中かを取得します。
		public virtual bool IsPlaying() { return false; }

		//! @brief エフェクトを一時停止をしているかを取得
		public virtual bool IsPause() { return false; }

		//! @brief エフェクトが終了しているか。
		public virtual bool IsFinished() { return true; }

		//! @brief エフェクトのループ状態の設定
		//! @param b true：ループあり、false：ループなし
		public virtual void SetLoop(bool b) { }

		//! @brief エフェクトのループ状態を取得
		public virtual bool IsLoop() { return false; }

		//! @brief アニメータ、レンダラが揃っているか.
		public virtual bool IsReady() { return false; }

		//-----------------------------------------------------------
		// @name 色関連
		//-----------------------------------------------------------
		//! @brief メインカラーの設定をします。
		//! @param color 設定する色
		public virtual void SetColor(Color color) { }
		/// <summary>
		/// Base versions do nothing and return defaults, so a NullEffect counts as finished and not
		/// ready.
		/// </summary>
		public virtual void SetColor(int index, Color color) { }

		//-----------------------------------------------------------
		// @name 有効化状態
		//-----------------------------------------------------------
		//! @brief 表示有効化
		//! @param b true:有効、false:無効
		public virtual void SetEnabled(bool b) { }

		//! @brief 表示が有効化されているかを取得.
		//! @return 表示の有効無効
		public virtual bool IsEnabled() { return false; }

		//! @brief ゲームオブジェクトの有効化
		//! @param b true:有効、false:無効
		public virtual void SetActive(bool b) { }

		//! @brief ゲームオブジェクトが有効化されているかを取得.
		//! @return ゲームオブジェクトの有効無効
		public virtual bool IsActive() { return false; }

		//-----------------------------------------------------------
		// @name レイヤー.
		//-----------------------------------------------------------
		//! @brief レイヤーを設定.
		//! @param layer レイヤー.
		public virtual void SetLayer(int layer) { }

		//-----------------------------------------------------------
		// @name SortingLayer.
		//-----------------------------------------------------------
		//! ソートレイヤーを設定.
		public virtual void SetOrderInLayer(int order) { }

		//! SortingLayerIDを設定.
		public virtual void SetSortingLayerId(int id) { }

		//-----------------------------------------------------------
		// @name その他
		//-----------------------------------------------------------
		//! @brief アルファフラグを切替.
		//! @brief B;エフェクトシェーダをAlphaタイプにする場合trueそれ以外はfalse.
		public virtual void SetAlphaEnabled(bool b) { }

		//-----------------------------------------------------------
		// @name スケール変更
		//-----------------------------------------------------------
		//! @brief スケールを設定
		//! @param scale スケールを設定
		public virtual void SetScale(Vector3 scale) { }

		//! @brief 速度を設定
		//! @param speed 速度
		public virtual void SetSpeed(float speed) { }

		//! @brief ボードコンポーネントを向かせる対象を設定.
		//! @param target BillboardScriptComponentを向かせる対象。nullの場合はMainカメラを向かせる.
		//! @param type 向かせるタイプ.
		public virtual void SetCameraFacingTarget(Transform target, BillboardType type) { }
	}
}
