/*
 * Builds and fills one row of an equipment status table: a nine-patch backdrop behind a name label
 * and a value label that can be laid out three ways. A row is either built fresh by CreateObjects
 * or bound by Duplicate to an existing object whose first three children are the backdrop, name
 * and value in that order. One of the two must run before any setter. Each setter writes both
 * labels, places the value label, then resizes the backdrop to the name's length.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Briletro {
    public class UIEquipItemStatusItemData {
        public int allIndex;
        public string name;
        public string value;
		public Vector2 pos;
		public ValueType valueType;

		public void SetPosition(float x, float y)
		{
			pos = new Vector2(x, y);
		}

		public enum ValueType {
            Value,
            Text,
            Explanation
        }
    }

    public class UIEquipItemStatusItem : LegacyUITableViewItemBase {
        public const int Width = 235;
        public const int Height = 40;

        private LegacyUIRawImage _baseImage;
        private CustomText _nameText;
        private CustomText _valueText;

        public UIEquipItemStatusItem() {
        }

        public UIEquipItemStatusItem(RectTransform parent) : base(parent) {
            SetAnchor(RectTransformAnchor.Left);
        }

        /// <summary>
        /// Only the two labels are destroyed. Nulling each field makes a repeat call do nothing,
        /// and the backdrop is left alone.
        /// </summary>
        public void Destroy() {
            if (_nameText != null) {
                MonoBehaviour.DestroyImmediate(_nameText.gameObject);
                _nameText = null;
            }
            if (_valueText != null) {
                MonoBehaviour.DestroyImmediate(_valueText.gameObject);
                _valueText = null;
            }
        }

        public void CreateObjects(LegacyUICreator uiCreator) {
			SetSize(Width, Height);

			var patchImage = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);

			_baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_baseImage.SetParent(rectTransform);
			_baseImage.SetAnchor(RectTransformAnchor.Left);
			_baseImage.SetImage(patchImage);
			// Takes a 40x40 pixel region of the texture with 19-pixel borders on every side, so
			// only the middle 2 pixels stretch when the image is widened to 130.
			_baseImage.SetUVPixel(0, 196, 40, 40);
			_baseImage.SetNinePatchBorder(19, 19, 19, 19);
			_baseImage.SetSize(130, 40);

			_nameText = uiCreator.CreateClipRectText();
			_nameText.rectTransform.SetAnchor(RectTransformAnchor.Left);
			_nameText.alignment = TextAnchor.MiddleLeft;
			_nameText.transform.SetParent(rectTransform, false);
			_nameText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_nameText.SetFontSize(20);
			_nameText.rectTransform.anchoredPosition = new Vector2(18f, 0f);
			_nameText.rectTransform.sizeDelta = new Vector2(0f, 20f);

			_valueText = uiCreator.CreateClipRectText();
			_valueText.rectTransform.SetAnchor(RectTransformAnchor.Left);
			_valueText.alignment = TextAnchor.MiddleRight;
			_valueText.transform.SetParent(rectTransform, false);
			_valueText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;

			_valueText.rectTransform.anchoredPosition = new Vector2(200f, 0f);
			_valueText.rectTransform.sizeDelta = new Vector2(0f, 22f);
        }

        public void Duplicate(RectTransform parent, GameObject res) {
            gameObject = res;
            rectTransform = res.GetComponent<RectTransform>();
            rectTransform.SetParent(parent, false);

            int objNum = 0;
            var trans = res.transform;

            // Child indices 0, 1 and 2 match the order in which CreateObjects parents the
            // backdrop, name and value, so a copy of a built row binds correctly.
            _baseImage = new LegacyUIRawImage(trans.GetChild(objNum++).GetComponent<RawImage>());

            _nameText = trans.GetChild(objNum++).GetComponent<CustomText>();

            this._valueText = trans.GetChild(objNum++).GetComponent<CustomText>();
        }

        public void SetValue(string name, string value) {
            _nameText.text = name;
            _valueText.text = value;
            // Alignment, size and position are reset on every call, because the other two setters
            // move the value label elsewhere on the same reused row.
            _valueText.alignment = TextAnchor.MiddleRight;
            _valueText.rectTransform.sizeDelta = new Vector2(0f, 22f);
            _valueText.rectTransform.anchoredPosition = new Vector2(200f, 0f);

            SetBaseImage();
        }

        public void SetValueText(string name, string value)
        {
            _nameText.text = name;
            _valueText.text = value;
            _valueText.alignment = TextAnchor.MiddleLeft;
            _valueText.rectTransform.sizeDelta = new Vector2(0f, 22f);
            // The value label starts at x = 130, the backdrop's width as first created, and reads
            // left to right.
            _valueText.rectTransform.anchoredPosition = new Vector2(130f, 0f);

            SetBaseImage();
        }

        public void SetExplanation(string name, string explanation) {
            _nameText.text = name;
			_valueText.text = explanation;
			_valueText.alignment = TextAnchor.UpperLeft;
			// Gives a 200x66 top-left-aligned box shifted 22 down from the row, so the explanation
			// can run below the name.
			_valueText.rectTransform.sizeDelta = new Vector2(200f, 66f);
			_valueText.rectTransform.anchoredPosition = new Vector2(200f, -22f);

			SetBaseImage();
        }

        private void SetBaseImage() {
            // Estimates the name's drawn width as half the font size (20) per byte. For example, a
            // 3-byte name gives 3 * 20 * 0.5 = 30.
            float width = CharCode.GetStringLengthByte(_nameText.text) * 20 * 0.5f;
            // The extra 38 is the two 19-pixel nine-patch borders. For the 30-wide name the
            // backdrop is 68 wide, placed at 18 + 15 = 33.
            _baseImage.SetSize(width + 38, 40);
            _baseImage.SetPosition(_nameText.rectTransform.anchoredPosition.x + (width * 0.5f), 0);
        }
    }

    public class UIEquipListItemData {
        public int allIndex;
        public UniqueItemData uniqueData;
        public ItemData masterData;
        public bool selected;
        public EquipType equipType;  //　自分、他人用
		public EquipPlayerType equipPlayer;
		public ItemEquipType itemEquipType;
		public ItemIconType itemIconType = ItemIconType.None;
		public bool disable;         //　選択不可フラグ

        /// <summary>
        /// Only the index and the two item records are set here; flags and types keep their
        /// defaults until the caller fills them.
        /// </summary>
        public UIEquipListItemData(int allIndex, UniqueItemData uniqueItemData, ItemData itemData) {
            this.allIndex = allIndex;
            this.uniqueData = uniqueItemData;
            this.masterData = itemData;
        }

        public enum EquipType {
            None,
            My,
            Other
        }

		public enum EquipPlayerType
		{
			None,
			PlayerMain,
			PlayerSub,
			PlayerAva,
			YomeMain,
			YomeSub,
			YomeAva,
		}
    }
}
