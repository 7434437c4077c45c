using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// One row of a plain radio list (LegacyUIVRSelectList): a name on the row's base and the
	/// selected frame over it. Rows are built fresh (CreateObjects) or wrapped around a clone of a
	/// built row (Duplicate).
	/// </summary>
	public class LegacyUISimpleListItem : LegacyUITableViewItemBase
	{
		public enum PushedButtonType
		{
			None,
			Base,///< ベース部分が押された
		}

		public const int Width = 448;
		public const int Height = 70;

		public UISimpleItemListData itemData;

		private LegacyUIRawImage _baseImage;
		private LegacyUIRawImage _selectedImage;
		private CustomText _nameText;

		//! 複製用: 続けてDuplicateを呼ぶ.
		public LegacyUISimpleListItem(FieldMessageResource message)
		{
		}

		public LegacyUISimpleListItem(RectTransform parent, FieldMessageResource message)
			: base(parent)
		{
			rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
		}

		/// <summary>
		/// Builds base, selected frame and name in this order; Duplicate reads a clone's children
		/// in the same order.
		/// </summary>
		public void CreateObjects(LegacyUICreator uiCreator)
		{
			Object res = UIResource.getResource(UIPreset.GetCommonTexture());

			_baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_baseImage.SetParent(rectTransform);
			_baseImage.SetAnchor(RectTransformAnchor.Center);
			_baseImage.SetImage(res);
			_baseImage.SetUVPixel(512, 88, 56, 56);
			_baseImage.SetNinePatchBorder(24, 24, 24, 24);
			_baseImage.SetSize(Width, Height);

			_selectedImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_selectedImage.SetParent(rectTransform);
			_selectedImage.SetAnchor(RectTransformAnchor.Center);
			_selectedImage.SetImage(res);
			_selectedImage.SetUVPixel(736, 88, 56, 56);
			_selectedImage.SetNinePatchBorder(24, 24, 24, 24);
			_selectedImage.SetSize(Width, Height);
			_selectedImage.SetActive(false);

			_nameText = uiCreator.CreateClipRectText();
			_nameText.transform.SetParent(rectTransform, false);
			_nameText.rectTransform.SetAnchor(RectTransformAnchor.Center);
			_nameText.alignment = TextAnchor.MiddleCenter;
			_nameText.color = UIPreset.GetNormalTextColor();
			_nameText.SetFontSize(22);
			_nameText.rectTransform.sizeDelta = new Vector2(Width - 48, 22);

			SetSize(Width, Height);
		}

		public void Duplicate(RectTransform parent, GameObject res)
		{
			_parent = parent;
			gameObject = res;
			rectTransform = res.GetComponent<RectTransform>();
			rectTransform.SetParent(parent, false);
			int index = 0;
			Transform children = res.transform;
			_baseImage = new LegacyUIRawImage(children.GetChild(index++).GetComponent<RawImage>());
			_selectedImage = new LegacyUIRawImage(children.GetChild(index++).GetComponent<RawImage>());
			_nameText = children.GetChild(index++).GetComponent<CustomText>();
		}

		public void SetItemName(string name)
		{
			_nameText.text = name;
		}

		public void SetSelected(bool b)
		{
			_selectedImage.SetActive(b);
		}

		//! 押された場所: 行のベースの中ならBase.
		public PushedButtonType GetPushedButtonType(PointerEventData e)
		{
			if (_baseImage.IsActive() && _baseImage.GetRectTransform().RectangleContainsScreenPoint(e.position, e.pressEventCamera))
			{
				return PushedButtonType.Base;
			}
			return PushedButtonType.None;
		}
	}
}
