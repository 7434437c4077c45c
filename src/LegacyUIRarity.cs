using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// レア度の表示: a row of rank stars, the first rank of them lit, and a mark for an awakened item.
	/// Its images are direct children of the parent, stars first, then the mark, so a cloned row
	/// finds them by child index (Duplicate).
	/// </summary>
	public class LegacyUIRarity
	{
		public const int MaxRank = 5;
		private const float StarSize = 24.0f;

		private LegacyUIRawImage[] _stars = new LegacyUIRawImage[MaxRank];
		private LegacyUIRawImage _awakenImage;

		public void CreateObjects(Transform parent, LegacyUICreator uiCreator)
		{
			Object commonUIResource = UIResource.getResource(UIPreset.GetCommonTexture());
			for (int i = 0; i < _stars.Length; i++)
			{
				_stars[i] = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
				_stars[i].SetParent(parent);
				_stars[i].SetImage(commonUIResource);
				_stars[i].SetSize(StarSize, StarSize);
			}
			_awakenImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_awakenImage.SetParent(parent);
			_awakenImage.SetImage(commonUIResource);
			_awakenImage.SetSize(StarSize, StarSize);
			_awakenImage.SetActive(false);
		}

		public void Duplicate(Transform trans, ref int count)
		{
			for (int i = 0; i < _stars.Length; i++)
			{
				_stars[i] = new LegacyUIRawImage(trans.GetChild(count++).GetComponent<RawImage>());
			}
			_awakenImage = new LegacyUIRawImage(trans.GetChild(count++).GetComponent<RawImage>());
		}

		public void SetAnchor(RectTransformAnchor anchor)
		{
			foreach (LegacyUIRawImage star in _stars)
			{
				star.SetAnchor(anchor);
			}
			_awakenImage.SetAnchor(anchor);
		}

		public void SetPosition(float x, float y)
		{
			for (int i = 0; i < _stars.Length; i++)
			{
				_stars[i].SetPosition(x + i * StarSize, y);
			}
			_awakenImage.SetPosition(x + _stars.Length * StarSize, y);
		}

		//! rank個の星を表示する (0 で非表示).
		public void SetRareRank(int rank)
		{
			for (int i = 0; i < _stars.Length; i++)
			{
				_stars[i].SetActive(i < rank);
			}
		}

		//! 覚醒済みのアイテムに印を出す.
		public void SetAwaken(ItemAwakenType awaken)
		{
			_awakenImage.SetActive(awaken != ItemAwakenType.None);
		}

		public void Destroy()
		{
			foreach (LegacyUIRawImage star in _stars)
			{
				if (star != null)
				{
					star.Destroy();
				}
			}
			if (_awakenImage != null)
			{
				_awakenImage.Destroy();
			}
		}
	}
}
