/*
 * Hands out one blank square texture per atlas number. It is created on the first request, named
 * after the enum value and kept in a static dictionary, so later calls for the same number return
 * the same object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// UIの共通画像(アトラス)を番号で持つ. 画像が無いので, 大きさだけ持つ空の画像を返す.
	/// </summary>
	public class UIResource
	{
		public enum NUM
		{
			LOGO_RES_START,
			TITLE_ILLUST,
			TITLE_ILLUST_ALPHA,
			LOGO_BISHAMON,
			IMG_011_LOCALIZE,
			IMG_012_LOCALIZE,
			IMG_000_MIRRATIV,
		}

		//! 空の画像の一辺(アトラスのピクセル座標がこの中に収まる).
		private const int PLACEHOLDER_SIZE = 2048;

		private static Dictionary<NUM, Texture2D> textures = new Dictionary<NUM, Texture2D>();

		public static Object getResource(NUM num)
		{
			Texture2D texture;
			if (textures.TryGetValue(num, out texture) == false) {
				// Each new texture is 2048 on a side, and one is made per distinct NUM requested.
				texture = new Texture2D(PLACEHOLDER_SIZE, PLACEHOLDER_SIZE);
				texture.name = num.ToString();
				textures.Add(num, texture);
			}
			return texture;
		}

		//! アルファを別画像に分けたテクスチャ用のマテリアルを付ける. 分けた画像を持たないので標準のマテリアルのまま.
		public static void setGraphicAlphaSplitMaterial(Texture texture, bool forceDefault, Graphic graphic)
		{
			graphic.material = null;
		}
	}
}
