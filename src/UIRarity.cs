/*
 * Builds a row of five star images side by side under one new RectTransform and shows a chosen
 * number of them. CreateObject must run before SetRareRank, because SetRareRank reads the star
 * array that CreateObject fills.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// レア度の星 (UI版): a row of up to five stars under one object, the first rank of them shown.
	/// </summary>
	public class UIRarity
	{
		public const int MaxRank = 5;
		private const float StarSize = 24.0f;

		private GameObject _gameObject;
		private LegacyUIRawImage[] _stars = new LegacyUIRawImage[MaxRank];

		public void CreateObject(RectTransform parent)
		{
			_gameObject = new GameObject("Rarity");
			RectTransform rectTransform = _gameObject.AddComponent<RectTransform>();
			rectTransform.SetParent(parent, false);
			rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			Object commonUIResource = UIResource.getResource(UIPreset.GetCommonTexture());
			for (int i = 0; i < _stars.Length; i++)
			{
				_stars[i] = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect);
				_stars[i].SetParent(rectTransform);
				_stars[i].SetAnchor(RectTransformAnchor.TopLeft);
				_stars[i].SetImage(commonUIResource);
				_stars[i].SetSize(StarSize, StarSize);
				// Star i sits i times 24 to the right, so the fifth star starts at x 96 and the
				// row spans 120.
				_stars[i].SetPosition(i * StarSize, 0f);
			}
		}

		//! rank個の星を表示する.
		public void SetRareRank(int rank)
		{
			for (int i = 0; i < _stars.Length; i++)
			{
				// A rank of 0 or less hides every star, and 5 or more shows all five.
				_stars[i].SetActive(i < rank);
			}
		}

		public void Release()
		{
			if (_gameObject != null)
			{
				Object.Destroy(_gameObject);
				_gameObject = null;
			}
		}
	}
}
