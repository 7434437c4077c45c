/*
 * Drives one row of a blacksmith build-status display: a title, a base value and, when the after
 * value exceeds the base, a highlighted difference. Init must run first, since it creates the five
 * texts and the two background images that SetPos, SetType and the value setters write to.
 * _baseValue and _afterValue are shared state: each setter compares them to decide whether the
 * difference is shown, and SetActive repeats that comparison when the row is revealed.
 * SetBaseStatus, AddBaseStatus and SetActive keep the difference hidden for LimitLevel rows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public class LegacyUIBlackSmithBuildStatusData
	{
		public LegacyUIBuildEquipStatus.StatusType _statusType;
		private FieldMessageResource _message;
		public bool isChangeStatus;


		public string title;

		public LegacyUIRawImage arrow;


		private LegacyUIRawImage _BaseImage;
		private LegacyUIRawImage _BaseTitleImage;


		/// <summary>
		/// Entries stay null until Init fills them, so Init must be called before any other method.
		/// </summary>
		public CustomText[] texts =new CustomText[5];
		// [0]タイトル
		// [1]ベース
		// [2]差分のプラス矢印
		// [3]微妙に異なった　プラス矢印　
		// [4]差分
		public int _baseValue;
		public int _afterValue;
		public int _posX;
		public int _posY;
		public LegacyUIBlackSmithBuildStatusData(FieldMessageResource message)
    {
			_message = message;
    }



	public void SetPos(int x, int y)
		{
		  // The incoming point is shifted before it is stored. For example, SetPos(0, 0) stores
		  // (40, 45) and places the title at (-70, 40).
		  x += 40;
			y += 45;



			_posX = x;
			_posY = y;

			texts[0].rectTransform.anchoredPosition = new Vector2(x - 110,  y - 5);

			texts[1].rectTransform.anchoredPosition = new Vector2(x - 20, y - 5);

			texts[4].rectTransform.anchoredPosition = new Vector2(x + 30, y - 5);

			_BaseImage.SetPosition(x-28,y-5);

			_BaseTitleImage.SetPosition(x - 110, y - 5);





		}

		public void Init(Transform transform, LegacyUICreator uiCreator)
		{
			UnityEngine.Object tempTex = UIResource.getResource(UIPreset.GetCommonTexture());


			// Both images sample the same common texture loaded above and differ only in source
			// rectangle, border and size.
			_BaseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_BaseImage.SetParent(transform);
			_BaseImage.SetAnchor(RectTransformAnchor.Center);
			_BaseImage.SetImage(tempTex);
			_BaseImage.SetUVPixel(832, 328, 16, 24);
			_BaseImage.SetNinePatchBorder(0, 0, 8, 0);
			_BaseImage.SetSize(200, 40);

			_BaseTitleImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_BaseTitleImage.SetParent(transform);
			_BaseTitleImage.SetAnchor(RectTransformAnchor.Center);
			_BaseTitleImage.SetImage(tempTex);
			_BaseTitleImage.SetUVPixel(800, 328, 24, 24);
			_BaseTitleImage.SetNinePatchBorder(8, 0, 8, 0);
			_BaseTitleImage.SetSize(90, 40);



			Vector2 baseVector2 = new Vector2(286, 66);

			// Every text gets the same white, centred, 22-point style and a 286x66 box; only the
			// difference text is restyled afterwards.
			for (int i = 0; i < texts.Length; i++)
			{
				texts[i] = uiCreator.CreateClipRectText();
				texts[i].alignment = TextAnchor.MiddleCenter;
				texts[i].transform.SetParent(transform, false);
				texts[i].color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				texts[i].SetFontSize(22);
				texts[i].rectTransform.sizeDelta = baseVector2;
			}

			// The difference text is recoloured blue with a grey outline so that it stands out
			// from the white base values.
			texts[4].color = new Color(0.35294119f, 0.61960787f, 1f);
			texts[4].SetOutlineEnabled(true);
			texts[4].SetOutlineColor(new Color(0.30f, 0.30f, 0.30f));

		}

		public void SetType(LegacyUIBuildEquipStatus.StatusType statusType)
		{
			_statusType = statusType;
			// Only the title changes. A status type not listed here leaves the previous title text
			// in place.
			switch (statusType)
			{
				case LegacyUIBuildEquipStatus.StatusType.Level:
					texts[0].text = _message.blacksmithMessage.GetMessage(13);
					break;
				case LegacyUIBuildEquipStatus.StatusType.LimitLevel:
					texts[0].text =	_message.blacksmithMessage.GetMessage(14);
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

		public void SetBaseStatus(int baseValue)
		{
			_baseValue = baseValue;
			texts[1].text=  baseValue.ToString();
			// Example: with _afterValue 120 and baseValue 100, the arrow shows and message 12 is
			// filled with "20"; a baseValue of 120 or more hides both. texts[2] is toggled only
			// here, so the arrow reflects the after value as it stood when the base was set.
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


		// ビルド変更時は、＞＞00を、変更しない
		public void SetBaseStatusForNothing()
		{
			// Replaces the base number with a fixed message but leaves _baseValue and the
			// difference text untouched.
			texts[1].text = _message.blacksmithMessage.GetMessage(34);
		}

		public  void AddBaseStatus(int addValue)
		{
			// Unlike SetBaseStatus, this leaves the arrow as it was and updates only the number
			// and the difference. For example, base 100 plus 5 against an after value of 120 shows
			// a difference of 15.
			_baseValue = _baseValue + addValue;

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
			// Recomputes only the difference text, with no LimitLevel check and without touching
			// the arrow.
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

		public void SetActive(bool isActive)
		{
			// Hiding always clears all five texts; showing depends on the base/after comparison
			// below.
			if (!isActive)
			{
				for (int i = 0; i < texts.Length;i++)
				{
					texts[i].enabled = isActive;
				}
				return;
			}

			// When there is a gain, every text including texts[3] is enabled, except the
			// difference on LimitLevel rows. Otherwise only the title and base are enabled, and
			// the others keep their current state.
			if (_baseValue < _afterValue)
			{
				for (int i = 0; i < texts.Length; i++)
				{
					texts[i].enabled = isActive;
				}
				if (_statusType == LegacyUIBuildEquipStatus.StatusType.LimitLevel)
				{
					texts[4].enabled = false;
				}
			}
			else
			{
				//0と1以外は書かない

				texts[0].enabled = isActive;
				texts[1].enabled = isActive;
			}

		}

		public void ViewEnhancedParam(bool view)
		{
			 // Toggles the difference text directly, bypassing the base/after comparison that the
			 // other methods apply.
			 texts[4].enabled = view;
		}
	}
}
