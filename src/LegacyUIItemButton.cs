/*
 * One row of an item list: a nine-patch background with three texts (name with rarity stars,
 * explanation, action label) and a press test. CreateObjects builds the children in a fixed order,
 * and Duplicate relies on that order when it binds the wrapper to a copied row. The name line is
 * rebuilt from the stored name, selection and rarity whenever any of them changes, so these
 * setters can run in any order. The enabled flag only changes whether GetPushedButtonFlag reports
 * a press; the row's look changes through SetColor.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// アイテム一覧の1行: the item's name, explanation and rarity, and one action label (select or
	/// remove). A selected row is marked, a locked or disabled one greyed and not pressable.
	/// </summary>
	public class LegacyUIItemButton : LegacyUITableViewItemBase
	{
		public enum ButtonType
		{
			Select,
			Remove,
		}

		//! 行のどこが押されたか.
		public enum PushedButtonType
		{
			None,
			Item,
			Button,
		}

		public const int Width = 508;
		public const int Height = 100;

		public UIItemListData itemData;

		private FieldMessageResource _message;
		private LegacyUIRawImage _baseImage;
		private CustomText _nameText;
		private CustomText _explanationText;
		private CustomText _buttonText;
		private bool _enabled = true;
		private bool _selected;
		private string _name = string.Empty;
		private int _rareRank;

		public LegacyUIItemButton(FieldMessageResource message)
		{
			_message = message;
		}

		public LegacyUIItemButton(RectTransform parent, FieldMessageResource message) : base(parent)
		{
			_message = message;
			rectTransform.SetAnchor(RectTransformAnchor.TOP_LEFT);
		}

		public void CreateObjects(LegacyUICreator uiCreator)
		{
			_baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_baseImage.SetParent(rectTransform);
			_baseImage.SetAnchor(RectTransformAnchor.Center);
			_baseImage.SetSize(Width, Height);
			// The texts are placed from the row's centre: name 25 above and explanation 15 below,
			// both 60 left, and the action label 200 right; each is 360 by 30.
			_nameText = CreateText(uiCreator, new Vector2(-60f, 25f));
			_explanationText = CreateText(uiCreator, new Vector2(-60f, -15f));
			_buttonText = CreateText(uiCreator, new Vector2(200f, 0f));
			// The row itself takes the same 508 by 100 size as its background.
			SetSize(Width, Height);
		}

		private CustomText CreateText(LegacyUICreator uiCreator, Vector2 position)
		{
			CustomText text = uiCreator.CreateClipRectText();
			text.transform.SetParent(rectTransform, false);
			text.alignment = TextAnchor.MiddleLeft;
			text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			text.SetFontSize(20);
			text.rectTransform.sizeDelta = new Vector2(360f, 30f);
			text.rectTransform.anchoredPosition = position;
			return text;
		}

		/// <summary>
		/// Rebinds this wrapper to a copy of a built row; the children are read in the order
		/// CreateObjects makes them (base image, name, explanation, button label).
		/// </summary>
		public void Duplicate(RectTransform parent, GameObject res)
		{
			gameObject = res;
			rectTransform = res.GetComponent<RectTransform>();
			rectTransform.SetParent(parent, false);
			Transform children = res.transform;
			// Child 0 must be the base image and children 1 to 3 the texts; another child order
			// would bind the wrong parts.
			_baseImage = new LegacyUIRawImage(children.GetChild(0).GetComponent<UnityEngine.UI.RawImage>());
			_nameText = children.GetChild(1).GetComponent<CustomText>();
			_explanationText = children.GetChild(2).GetComponent<CustomText>();
			_buttonText = children.GetChild(3).GetComponent<CustomText>();
		}

		public void SetItemName(string text)
		{
			_name = text;
			UpdateName();
		}

		public void SetRareRank(int rareRank)
		{
			_rareRank = rareRank;
			UpdateName();
		}

		private void UpdateName()
		{
			// E.g. selected, "Potion", rank 3 gives "> Potion ***"; rank 0 leaves only a trailing
			// space. The rank must not be negative, because new string throws on a negative count.
			_nameText.text = (_selected ? "> " : "") + _name + " " + new string('*', _rareRank);
		}

		public void SetItemExplanation(string text)
		{
			_explanationText.text = text;
		}

		public void SetButtonType(ButtonType type)
		{
			// The Remove type takes one message and any other type takes the other.
			_buttonText.text = _message.statusMenuMessage.GetMessage(type == ButtonType.Remove ? 9 : 8);
		}

		public void SetSelected(bool selected)
		{
			_selected = selected;
			UpdateName();
		}

		public void SetEnabled(bool enabled)
		{
			_enabled = enabled;
		}

		public void SetColor(Color color)
		{
			_baseImage.SetColor(color);
		}

		//! アイコン・属性・覚醒・位置調整・レベル・スロット・ロックの印 (この一覧の行には出さない).
		public void SetIcon() { }
		public void SetElementalIcon(ElementalType elementalType) { }
		public void SetAwaken(ItemAwakenType awakenType) { }
		public void SetAcceAdjust(bool adjusted) { }
		public void SetItemLevel(MasterDatas masterDatas) { }
		public void SetSlot() { }
		public void SetItemLocked() { }

		/// <summary>
		/// Whether the press lands on this row and the row takes presses.
		/// </summary>
		public bool GetPushedButtonFlag(PointerEventData e)
		{
			// A disabled or inactive row never reports a press.
			if (!_enabled || !IsActive())
			{
				return false;
			}
			// The pointer's current position is tested against the row's rectangle, using the
			// camera that saw the press.
			return rectTransform.RectangleContainsScreenPoint(e.position, e.pressEventCamera);
		}
	}
}
