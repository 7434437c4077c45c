/*
 * Wraps a Unity RawImage and its GameObject so one object handles placing, sizing, coloring,
 * shadowing and cropping the image. An instance either builds a new image through a
 * LegacyUICreator, with the nine-patch types getting a NinePatchRawImage, or wraps the RawImage of
 * a cloned GameObject. The crop is kept in pixels and turned into a uvRect whenever a texture is
 * present, so SetUVPixel and SetImage may come in either order.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// RawImageを持つGameObjectを包む画像. アトラスの一部をピクセルで指定して(SetUVPixel)表示する.
	/// 位置は親の付け位置(SetAnchor)からのずれ(anchoredPosition).
	/// </summary>
	public class LegacyUIRawImage
	{
		/// <summary>
		/// Only NinePatch and NinePatchClipRect change what the constructor builds; the type also
		/// names the GameObject, for example "TileImage".
		/// </summary>
		public enum ImageType
		{
			Normal,
			//! 親のRectMask2Dで切り取られるもの.
			ClipRect,
			//! 四隅を伸ばさない画像.
			NinePatch,
			NinePatchClipRect,
			//! 敷き詰める画像.
			Tile,
		}

		private GameObject gameObject;
		private RectTransform rectTransform;
		private RawImage rawImage;
		private ImageType imageType;
		//! 画像の左上を原点としたピクセルの範囲(画像が後から来た時に使う).
		private int uvX, uvY, uvWidth, uvHeight;
		/// <summary>
		/// Set by SetUVPixel so that a later SetImage or SetImageForDefaultMaterial reapplies the
		/// crop to the new texture.
		/// </summary>
		private bool hasUVPixel;

		public LegacyUIRawImage(ImageType type) : this(type, (LegacyUICreator)null)
		{
		}

		public LegacyUIRawImage(ImageType type, LegacyUICreator creator)
		{
			imageType = type;
			// Without a creator a fresh LegacyUICreator is made just for this image.
			if (creator == null) {
				creator = new LegacyUICreator();
			}
			rawImage = (type == ImageType.NinePatch || type == ImageType.NinePatchClipRect) ? creator.CreateNinePatchRawImage() : creator.CreateRawImage();
			rawImage.gameObject.name = type.ToString() + "Image";
			gameObject = rawImage.gameObject;
			rectTransform = rawImage.rectTransform;
		}

		//! 複製したGameObjectのRawImageを包む.
		public LegacyUIRawImage(RawImage image)
		{
			rawImage = image;
			gameObject = image.gameObject;
			rectTransform = image.rectTransform;
		}

		public RectTransform GetRectTransform()
		{
			return rectTransform;
		}

		public void SetParent(Transform parent)
		{
			rectTransform.SetParent(parent, false);
		}

		public void SetAnchor(RectTransformAnchor anchor)
		{
			rectTransform.SetAnchor(anchor);
		}

		public void SetPosition(float x, float y)
		{
			rectTransform.anchoredPosition = new Vector2(x, y);
		}

		public Vector2 GetPosition()
		{
			return rectTransform.anchoredPosition;
		}

		public void SetSize(float width, float height)
		{
			rectTransform.sizeDelta = new Vector2(width, height);
		}

		public void SetSize(Vector2 size)
		{
			rectTransform.sizeDelta = size;
		}

		public Vector2 GetSize()
		{
			return rectTransform.sizeDelta;
		}

		public void SetScale(float scale)
		{
			rectTransform.localScale = new Vector3(scale, scale, 1f);
		}

		public void SetScale(float scaleX, float scaleY)
		{
			rectTransform.localScale = new Vector3(scaleX, scaleY, 1f);
		}

		//! z軸まわりの回転(度).
		public void SetRotation(float angle)
		{
			rectTransform.localRotation = Quaternion.Euler(0f, 0f, angle);
		}

		public void SetActive(bool active)
		{
			gameObject.SetActive(active);
		}

		public bool IsActive()
		{
			return gameObject.activeSelf;
		}

		//! GameObjectは残したまま描くかどうかだけ変える.
		public void SetVisible(bool visible)
		{
			rawImage.enabled = visible;
		}

		public void SetImage(Object image)
		{
			Texture texture = image as Texture;
			// An object that is not a Texture becomes null through the as cast, and applyUVPixel
			// then leaves uvRect unchanged.
			UIResource.setGraphicAlphaSplitMaterial(texture, false, rawImage);
			rawImage.texture = texture;
			if (hasUVPixel) {
				applyUVPixel();
			}
		}

		//! アルファを分けない標準のマテリアルで画像を付ける.
		public void SetImageForDefaultMaterial(Object image)
		{
			// Clearing the material makes the RawImage fall back to its default material.
			rawImage.material = null;
			rawImage.texture = image as Texture;
			if (hasUVPixel) {
				applyUVPixel();
			}
		}

		//! 画像の左上を原点としたピクセルで表示する範囲を決める.
		public void SetUVPixel(int x, int y, int width, int height)
		{
			uvX = x;
			uvY = y;
			uvWidth = width;
			uvHeight = height;
			hasUVPixel = true;
			applyUVPixel();
		}

		private void applyUVPixel()
		{
			Texture texture = rawImage.texture;
			// Without a texture of positive size the crop can't be turned into fractions, so it
			// stays in the fields until an image is set.
			if (texture == null || texture.width <= 0 || texture.height <= 0) {
				return;
			}
			float texWidth = texture.width;
			// Pixel y runs down from the top and uvRect y runs up from the bottom. For example, a
			// 1024 by 1024 texture with SetUVPixel(512, 88, 56, 56) gives x 0.5, y (1024 - 88 -
			// 56) / 1024 = 0.859375, and width and height 0.0546875.
			float texHeight = texture.height;
			// uvRectは画像の左下が原点
			rawImage.uvRect = new Rect(uvX / texWidth, (texHeight - uvY - uvHeight) / texHeight, uvWidth / texWidth, uvHeight / texHeight);
		}

		//! 伸ばさない四辺の幅(左, 上, 右, 下).
		public void SetNinePatchBorder(float left, float top, float right, float bottom)
		{
			// Only images built as a nine-patch type hold a NinePatchRawImage; for the others the
			// border is ignored.
			NinePatchRawImage ninePatch = rawImage as NinePatchRawImage;
			if (ninePatch != null) {
				ninePatch.SetBorder(left, top, right, bottom);
			}
		}

		public void SetColor(Color color)
		{
			rawImage.color = color;
		}

		public void SetAlphaColor(float alpha)
		{
			// Color is a struct, so it is copied, changed and written back, which keeps the RGB
			// values.
			Color color = rawImage.color;
			color.a = alpha;
			rawImage.color = color;
		}

		public void AddShadowComponent()
		{
			if (getShadow() == null) {
				gameObject.AddComponent<Shadow>();
			}
		}

		public void SetShadowColor(Color color)
		{
			// Each shadow setter adds a Shadow first if none exists, so callers need not call
			// AddShadowComponent themselves.
			AddShadowComponent();
			getShadow().effectColor = color;
		}

		public void SetShadowOffset(Vector2 offset)
		{
			AddShadowComponent();
			getShadow().effectDistance = offset;
		}

		private Shadow getShadow()
		{
			return gameObject.GetComponent<Shadow>();
		}

		public void Destroy()
		{
			// Nulling the reference makes a second Destroy do nothing.
			if (gameObject != null) {
				Object.Destroy(gameObject);
				gameObject = null;
			}
		}

		//! 複製したGameObjectのRawImageを種類を付けて包む.
		public LegacyUIRawImage(ImageType type, RawImage image) : this(image)
		{
			imageType = type;
		}
	}
}
