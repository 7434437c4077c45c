/*
 * Wraps a loaded resource as a texture; when the resource is not a Texture, the texture is null
 * and both sizes are 0.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 読み込んだ画像と, その大きさ.
	/// </summary>
	public class UIImageData
	{
		private Texture texture;

		public UIImageData(Object resource)
		{
			texture = resource as Texture;
		}

		public Texture getTexture()
		{
			return texture;
		}

		public int getWidth()
		{
			return texture != null ? texture.width : 0;
		}

		public int getHeight()
		{
			return texture != null ? texture.height : 0;
		}
	}
}
