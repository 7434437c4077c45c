using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// A row of rank stars (as many as the constructor names), made as direct children of the
	/// parent so a cloned row finds them by child index (Duplicate). SetRareRank(rank, max) shows
	/// max stars, the first rank of them lit.
	/// </summary>
	public class LegacyUILimitBreakRank
	{
		private const float StarSize = 24.0f;
		private LegacyUIRawImage[] _stars;

		public LegacyUILimitBreakRank(int count)
		{
			_stars = new LegacyUIRawImage[count];
		}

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
		}

		public void Duplicate(Transform trans, ref int count)
		{
			for (int i = 0; i < _stars.Length; i++)
			{
				_stars[i] = new LegacyUIRawImage(trans.GetChild(count++).GetComponent<RawImage>());
			}
		}

		public void SetAnchor(RectTransformAnchor anchor)
		{
			foreach (LegacyUIRawImage star in _stars)
			{
				star.SetAnchor(anchor);
			}
		}

		public void SetPosition(float x, float y)
		{
			for (int i = 0; i < _stars.Length; i++)
			{
				_stars[i].SetPosition(x + i * StarSize, y);
			}
		}

		public void SetRareRank(int rank, int max)
		{
			for (int i = 0; i < _stars.Length; i++)
			{
				_stars[i].SetActive(i < max);
				_stars[i].SetAlphaColor(i < rank ? 1.0f : 0.3f);
			}
		}

		public void SetColor(Color color)
		{
			foreach (LegacyUIRawImage star in _stars)
			{
				star.SetColor(color);
			}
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
		}
	}
}
