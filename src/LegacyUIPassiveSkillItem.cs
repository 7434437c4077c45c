using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// One row of the passive skill tab: the kind's label on a plate at the left, then the passive's
	/// name and, for a skill, the job that teaches it. Rows after the first are copies (Duplicate).
	/// </summary>
	public class LegacyUIPassiveSkillItem : LegacyUITableViewItemBase
	{
		public const int Width = 512;
		public const int Height = 32;

		private FieldMessageResource _message;

		private LegacyUIRawImage _typeImage;
		private CustomText _typeText;
		private CustomText _nameText;

		public LegacyUIPassiveSkillItem(FieldMessageResource message)
		{
			_message = message;
		}

		public LegacyUIPassiveSkillItem(RectTransform parent, FieldMessageResource message, LegacyUICreator uiCreator) : base(parent)
		{
			_message = message;
			rectTransform.SetAnchor(RectTransformAnchor.TOP_LEFT);

			_typeImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_typeImage.SetParent(rectTransform);
			_typeImage.SetAnchor(RectTransformAnchor.TOP_LEFT);
			_typeImage.SetImage(UIResource.getResource(UIResource.NUM.LOGO_RES_START));
			_typeImage.SetUVPixel(848, 328, 40, 32);
			_typeImage.SetNinePatchBorder(16, 0, 16, 0);
			_typeImage.SetSize(120, 32);
			_typeImage.SetPosition(60, -16);

			_typeText = CreateText(uiCreator, TextAnchor.MiddleCenter, 120f);
			_typeText.rectTransform.anchoredPosition = new Vector2(60, -16);
			_nameText = CreateText(uiCreator, TextAnchor.MiddleLeft, 384f);
			_nameText.rectTransform.anchoredPosition = new Vector2(128 + 192, -16);

			SetSize(Width, Height);
		}

		private CustomText CreateText(LegacyUICreator uiCreator, TextAnchor alignment, float width)
		{
			CustomText text = uiCreator.CreateClipRectText();
			text.rectTransform.SetAnchor(RectTransformAnchor.TOP_LEFT);
			text.alignment = alignment;
			text.transform.SetParent(rectTransform, false);
			text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			text.SetFontSize(22);
			text.rectTransform.sizeDelta = new Vector2(width, 22);
			return text;
		}

		/// <summary>
		/// Wraps a copy of the first row; its children are read in the order the constructor made
		/// them: plate, kind, name.
		/// </summary>
		public void Duplicate(RectTransform parent, GameObject res)
		{
			_parent = parent;
			gameObject = res;
			rectTransform = res.GetComponent<RectTransform>();
			rectTransform.SetParent(parent, false);

			int index = 0;
			Transform children = res.transform;
			_typeImage = new LegacyUIRawImage(children.GetChild(index++).GetComponent<RawImage>());
			_typeText = children.GetChild(index++).GetComponent<CustomText>();
			_nameText = children.GetChild(index++).GetComponent<CustomText>();
		}

		//! 表示更新: a skill shows its job after its name.
		public void SetData(UIPassiveSkillData data)
		{
			tag = data.allIndex;
			_typeText.text = data.typeText;
			_nameText.text = string.IsNullOrEmpty(data.jobName) ? data.passiveName : data.passiveName + " (" + data.jobName + ")";
		}
	}
}
