using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// One row of a job list (LegacyUIStatusDetailWindow's job tab): the job's icon, loaded through
	/// the list's UIResourceManager and set by UpdateJobIcon once ready, its name and level, and a
	/// mark when the character is in that job now. Rows after the first are copies (Duplicate).
	/// </summary>
	public class LegacyUIJobButton : LegacyUITableViewItemBase
	{
		public const int Width = 512;
		public const int Height = 136;

		//! The row's action (none: the row only shows the job).
		public enum ButtonType
		{
			None,
		}

		private FieldMessageResource _message;

		private LegacyUIRawImage _baseImage;
		private LegacyUIRawImage _jobIconImage;
		private CustomText _nameText;
		private CustomText _equipText;

		private IResource _jobIconResource;
		private ButtonType _buttonType;

		public LegacyUIJobButton(FieldMessageResource message)
		{
			_message = message;
		}

		public LegacyUIJobButton(RectTransform parent, FieldMessageResource message) : base(parent)
		{
			_message = message;
			rectTransform.SetAnchor(RectTransformAnchor.TOP_LEFT);
		}

		/// <summary>
		/// Builds the row's children in the order Duplicate reads them: base, icon, name, mark.
		/// </summary>
		public void CreateObjects(LegacyUICreator uiCreator)
		{
			_baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_baseImage.SetParent(rectTransform);
			_baseImage.SetAnchor(RectTransformAnchor.Center);
			_baseImage.SetImage(UIResource.getResource(UIResource.NUM.LOGO_RES_START));
			_baseImage.SetUVPixel(512, 88, 56, 56);
			_baseImage.SetNinePatchBorder(24, 24, 24, 24);

			// The icon texture is set by UpdateJobIcon once its load has finished.
			_jobIconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_jobIconImage.SetParent(rectTransform);
			_jobIconImage.SetAnchor(RectTransformAnchor.TopLeft);
			_jobIconImage.SetSize(96f, 96f);
			_jobIconImage.SetPosition(68f, -68f);

			_nameText = CreateText(uiCreator, TextAnchor.MiddleLeft, 320f);
			_nameText.rectTransform.anchoredPosition = new Vector2(136 + 160, -52);
			_equipText = CreateText(uiCreator, TextAnchor.MiddleLeft, 320f);
			_equipText.rectTransform.anchoredPosition = new Vector2(136 + 160, -84);

			SetSize(Width, Height);
		}

		private CustomText CreateText(LegacyUICreator uiCreator, TextAnchor alignment, float width)
		{
			CustomText text = uiCreator.CreateClipRectText();
			text.rectTransform.SetAnchor(RectTransformAnchor.TOP_LEFT);
			text.alignment = alignment;
			text.transform.SetParent(rectTransform, false);
			text.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			text.SetFontSize(22);
			text.rectTransform.sizeDelta = new Vector2(width, 22);
			return text;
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
			_jobIconImage = new LegacyUIRawImage(children.GetChild(index++).GetComponent<RawImage>());
			_nameText = children.GetChild(index++).GetComponent<CustomText>();
			_equipText = children.GetChild(index++).GetComponent<CustomText>();
		}

		public override void SetSize(float width, float height)
		{
			base.SetSize(width, height);
			_baseImage.SetSize(width, height);
		}

		/// <summary>
		/// Shows the job: its name and level, and starts loading its icon (the list keeps polling
		/// UpdateJobIcon until it is ready).
		/// </summary>
		public void SetJobData(UIJobListData data, LegacyUIJobList.ListType listType, UIResourceManager uiResourceManager)
		{
			tag = data.allIndex;
			_nameText.text = data.masterData.jobName + " Lv" + data.level;
			_jobIconResource = uiResourceManager.startLoading(TextUtil.GetJobIconFilename(data.masterData.id));
			UpdateJobIcon();
		}

		public void SetButtonType(ButtonType type)
		{
			_buttonType = type;
		}

		//! 装備しているかどうか: the job the character is in now is marked.
		public void SetEquipType(UIJobListData.EquipType equipType)
		{
			_equipText.text = equipType == UIJobListData.EquipType.My ? _message.skillMenuMessage.GetMessage(732) : string.Empty;
		}

		public void UpdateJobIcon()
		{
			if (_jobIconResource != null && _jobIconResource.IsReady())
			{
				_jobIconImage.SetImage(_jobIconResource.GetResource());
				_jobIconResource = null;
			}
		}
	}
}
