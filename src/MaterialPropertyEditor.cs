using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! レンダラーのマテリアルプロパティ編集.
	//! Edits go to a MaterialPropertyBlock, so the shared material stays untouched; Apply hands
	//! the block to the renderer.
	//===============================================================
	public class MaterialPropertyEditor
	{
		//-----------------------------------------------------------
		/// @name 内部変数
		//-----------------------------------------------------------
		private static int _mainColorId;		//! メインカラーのプロパティID.
		private static int _mainTextureId;		//! メインテクスチャのプロパティID.

		private Renderer _renderer;				//! 編集するレンダラー.
		private MaterialPropertyBlock _block;	//! 編集中のプロパティ.

		//-----------------------------------------------------------
		// @name 初期化・終了.
		//-----------------------------------------------------------
		//! @brief 初期化.
		public static void Initialize()
		{
			_mainColorId = Shader.PropertyToID("_Color");
			_mainTextureId = Shader.PropertyToID("_MainTex");
		}

		//! @brief 終了.
		public static void Terminate()
		{
		}

		//! @brief シェーダーキーワードの有効化.
		//! @param material 対象マテリアル.
		//! @param keyword キーワード.
		//! @param b true:有効、false:無効
		public static void SetKeywordEnabled(Material material, string keyword, bool b)
		{
			if (b)
			{
				material.EnableKeyword(keyword);
			}
			else
			{
				material.DisableKeyword(keyword);
			}
		}

		//! @brief コンストラクタ.
		//! @param renderer 編集するレンダラー.
		//! @param getCurrent true:レンダラーに設定済みのプロパティから編集を始める
		public MaterialPropertyEditor(Renderer renderer, bool getCurrent)
		{
			_renderer = renderer;
			_block = new MaterialPropertyBlock();
			if (getCurrent)
			{
				_renderer.GetPropertyBlock(_block);
			}
		}

		//-----------------------------------------------------------
		// @name プロパティ.
		//-----------------------------------------------------------
		public void SetMainColor(Color color)
		{
			_block.SetColor(_mainColorId, color);
		}

		public void SetMainTexture(Texture texture)
		{
			_block.SetTexture(_mainTextureId, texture);
		}

		public void SetColor(int nameId, Color color)
		{
			_block.SetColor(nameId, color);
		}

		public Color GetColor(int nameId)
		{
			return _block.GetColor(nameId);
		}

		public void SetTexture(int nameId, Texture texture)
		{
			_block.SetTexture(nameId, texture);
		}

		public void SetVector(int nameId, Vector4 vector)
		{
			_block.SetVector(nameId, vector);
		}

		//! @brief 編集したプロパティをレンダラーに反映.
		public void Apply()
		{
			_renderer.SetPropertyBlock(_block);
		}
	}
}
