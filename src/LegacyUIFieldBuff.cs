using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// One row of the field buff list: the effect's name (the equipment passive master names
	/// effects by their id; an effect it does not name shows its value) and its value. Rows after
	/// the first are copies (Duplicate).
	/// </summary>
	public class LegacyUIFieldBuff : LegacyUITableViewItemBase
	{
		public const int Width = 160;
		public const int Height = 28;

		private FieldMessageResource _message;
		private CustomText _text;
		private UIFieldBuffData _data;

		public LegacyUIFieldBuff(FieldMessageResource message)
		{
			_message = message;
		}

		public LegacyUIFieldBuff(RectTransform parent, FieldMessageResource message) : base(parent)
		{
			_message = message;
		}

		public void CreateObjects(LegacyUICreator uiCreator)
		{
			_text = uiCreator.CreateClipRectText();
			_text.rectTransform.SetAnchor(RectTransformAnchor.TOP_LEFT);
			_text.alignment = TextAnchor.MiddleLeft;
			_text.transform.SetParent(rectTransform, false);
			_text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_text.SetOutlineEnabled(true);
			_text.SetFontSize(20);
			_text.rectTransform.sizeDelta = new Vector2(Width, Height);
			_text.rectTransform.anchoredPosition = new Vector2(Width * 0.5f, -Height * 0.5f);
			SetSize(Width, Height);
		}

		public void Duplicate(RectTransform parent, GameObject res)
		{
			_parent = parent;
			gameObject = res;
			rectTransform = res.GetComponent<RectTransform>();
			rectTransform.SetParent(parent, false);
			_text = res.transform.GetChild(0).GetComponent<CustomText>();
		}

		public void SetBuff(UIFieldBuffData data)
		{
			_data = data;
			UpdateBuff();
		}

		//! 表示の更新 (each frame while shown): the row's text from its buff's effect.
		public void UpdateBuff()
		{
			if (_data == null)
			{
				return;
			}
			AbilityEffectData effect = _data.abilityEffect;
			EquipPassiveData passive = GlobalData.masterDatas.masterEquipPassiveData.GetById(effect.id);
			string name = (passive != null && passive.names.Length > 0) ? passive.names[0] : string.Empty;
			string value = (effect.value >= 0 ? "+" : "") + effect.value;
			_text.text = string.IsNullOrEmpty(name) ? value : name + " " + value;
		}
	}
}
