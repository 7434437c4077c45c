/*
 * Drives one row of a status comparison: a label, the current value, and an increase text that
 * shows message 12 with the difference filled in when the after value exceeds the base value. Init
 * must run first to create the two background images and the five texts. SetPos then places them,
 * and SetType, SetBaseStatus, AddBaseStatus and SetAfterStatus update text and visibility from the
 * stored _baseValue and _afterValue. For the LimitLevel type, the base-value setters and SetActive
 * keep the increase text hidden.
 */
using UnityEngine;

namespace Briletro
{
	public class UIBuildStatusData
	{
		private FieldMessageResource _message;

		public LegacyUIBuildEquipStatus.StatusType _statusType;

		public bool isChangeStatus;

		public string title;

		public LegacyUIRawImage arrow;

		/// <summary>
		/// Index 0 is the label, 1 the base value and 4 the increase text; index 2 is only shown or
		/// hidden here, and index 3 is only toggled by SetActive.
		/// </summary>
		public CustomText[] texts = new CustomText[5];

		private LegacyUIRawImage _BaseImage;

		private LegacyUIRawImage _BaseTitleImage;

		public int _baseValue;

		public int _afterValue;

		public int _posX;

		public int _posY;

		public UIBuildStatusData(FieldMessageResource message)
		{
			_message = message;
		}

		/// <summary>
		/// Shifts the point by (40, 45) before placing anything. For example, SetPos(0, 0) puts the
		/// label and title image at (-70, 40), the value at (20, 40), its background at (12, 40)
		/// and the increase text at (70, 40). Texts 2 and 3 are not moved.
		/// </summary>
		public void SetPos(int x, int y)
		{
			x += 40;
			y += 45;
			_posX = x;
			_posY = y;
			texts[0].rectTransform.anchoredPosition = new Vector2(x - 110, y - 5);
			texts[1].rectTransform.anchoredPosition = new Vector2(x - 20, y - 5);
			texts[4].rectTransform.anchoredPosition = new Vector2(x + 30, y - 5);
			_BaseImage.SetPosition(x - 28, y - 5);
			_BaseTitleImage.SetPosition(x - 110, y - 5);
		}

		public void Init(Transform transform)
		{
			UnityEngine.Object resource = UIResource.getResource(UIResource.NUM.LOGO_RES_START);
			_BaseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect);
			_BaseImage.SetParent(transform);
			_BaseImage.SetAnchor(RectTransformAnchor.Center);
			_BaseImage.SetImage(resource);
			_BaseImage.SetUVPixel(832, 328, 16, 24);
			_BaseImage.SetNinePatchBorder(0f, 0f, 8f, 0f);
			_BaseImage.SetSize(200f, 40f);
			_BaseTitleImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect);
			_BaseTitleImage.SetParent(transform);
			_BaseTitleImage.SetAnchor(RectTransformAnchor.Center);
			_BaseTitleImage.SetImage(resource);
			_BaseTitleImage.SetUVPixel(800, 328, 24, 24);
			_BaseTitleImage.SetNinePatchBorder(8f, 0f, 8f, 0f);
			_BaseTitleImage.SetSize(90f, 40f);
			Vector2 sizeDelta = new Vector2(286f, 66f);
			for (int i = 0; i < texts.Length; i++)
			{
				texts[i] = GlobalData.CreateClipRectText();
				texts[i].alignment = TextAnchor.MiddleCenter;
				texts[i].transform.SetParent(transform, false);
				texts[i].color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				texts[i].SetFontSize(22);
				texts[i].rectTransform.sizeDelta = sizeDelta;
			}
			// Only the increase text gets its own colour and an outline; the other texts stay
			// white.
			texts[4].color = new Color(0.3529412f, 0.61960787f, 1f);
			texts[4].SetOutlineEnabled(true);
			texts[4].SetOutlineColor(new Color(0.3f, 0.3f, 0.3f));
		}

		/// <summary>
		/// A type not listed below leaves the label text unchanged.
		/// </summary>
		public void SetType(LegacyUIBuildEquipStatus.StatusType statusType)
		{
			_statusType = statusType;
			switch (statusType)
			{
			case LegacyUIBuildEquipStatus.StatusType.Level:
				texts[0].text = _message.blacksmithMessage.GetMessage(13);
				break;
			case LegacyUIBuildEquipStatus.StatusType.LimitLevel:
				texts[0].text = _message.blacksmithMessage.GetMessage(14);
				break;
			case LegacyUIBuildEquipStatus.StatusType.HitPoint:
				texts[0].text = _message.blacksmithMessage.GetMessage(15);
				break;
			case LegacyUIBuildEquipStatus.StatusType.Attack:
				texts[0].text = _message.blacksmithMessage.GetMessage(16);
				break;
			case LegacyUIBuildEquipStatus.StatusType.MagicAttack:
				texts[0].text = _message.blacksmithMessage.GetMessage(32);
				break;
			case LegacyUIBuildEquipStatus.StatusType.Defense:
				texts[0].text = _message.blacksmithMessage.GetMessage(17);
				break;
			case LegacyUIBuildEquipStatus.StatusType.MagicDefense:
				texts[0].text = _message.blacksmithMessage.GetMessage(33);
				break;
			}
		}

		/// <summary>
		/// Compares against the stored after value, so SetAfterStatus must be called first for the
		/// increase to show; for example, after 120 and then base 100 shows the difference 20.
		/// </summary>
		public void SetBaseStatus(int baseValue)
		{
			_baseValue = baseValue;
			texts[1].text = baseValue.ToString();
			if (baseValue < _afterValue)
			{
				texts[2].enabled = true;
				if (_statusType != LegacyUIBuildEquipStatus.StatusType.LimitLevel)
				{
					texts[4].text = TextUtil.Replace(_message.blacksmithMessage.GetMessage(12), (_afterValue - baseValue).ToString());
					texts[4].enabled = true;
				}
			}
			else
			{
				texts[2].enabled = false;
				texts[4].enabled = false;
			}
		}

		/// <summary>
		/// Replaces the shown value with message 34, while _baseValue keeps its old number.
		/// </summary>
		public void SetBaseStatusForNothing()
		{
			texts[1].text = _message.blacksmithMessage.GetMessage(34);
		}

		/// <summary>
		/// Unlike SetBaseStatus, this leaves texts[2] alone. For example, with base 100 and after
		/// 120, adding 20 reaches 120 and hides the increase text.
		/// </summary>
		public void AddBaseStatus(int addValue)
		{
			_baseValue += addValue;
			texts[1].text = _baseValue.ToString();
			if (_baseValue < _afterValue)
			{
				if (_statusType != LegacyUIBuildEquipStatus.StatusType.LimitLevel)
				{
					texts[4].text = TextUtil.Replace(_message.blacksmithMessage.GetMessage(12), (_afterValue - _baseValue).ToString());
					texts[4].enabled = true;
				}
			}
			else
			{
				texts[4].enabled = false;
			}
		}

		public void SetAfterStatus(int afterValue)
		{
			_afterValue = afterValue;
			if (_baseValue < afterValue)
			{
				texts[4].text = TextUtil.Replace(_message.blacksmithMessage.GetMessage(12), (_afterValue - _baseValue).ToString());
				texts[4].enabled = true;
			}
			else
			{
				texts[4].enabled = false;
			}
		}

		/// <summary>
		/// Hiding disables all five texts. Showing enables all five only when the after value is
		/// higher, with texts[4] kept off for LimitLevel; otherwise only the label and value are
		/// enabled, and the rest keep their current state.
		/// </summary>
		public void SetActive(bool isActive)
		{
			if (!isActive)
			{
				for (int i = 0; i < texts.Length; i++)
				{
					texts[i].enabled = isActive;
				}
				return;
			}
			if (_baseValue < _afterValue)
			{
				for (int j = 0; j < texts.Length; j++)
				{
					texts[j].enabled = isActive;
				}
				if (_statusType == LegacyUIBuildEquipStatus.StatusType.LimitLevel)
				{
					texts[4].enabled = false;
				}
				return;
			}
			texts[0].enabled = isActive;
			texts[1].enabled = isActive;
		}

		public void ViewEnhancedParam(bool view)
		{
			texts[4].enabled = view;
		}
	}
}
