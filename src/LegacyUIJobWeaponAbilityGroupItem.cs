/*
 * Builds one row of the ability-group table: a nine-patch background, a divider line, a button
 * graphic and three text fields inside a 512x136 cell. The first row is built by CreateObjects.
 * Further rows are cloned GameObjects that Duplicate rebinds by child index, so those indices
 * depend on CreateObjects' creation order. SetData fills a row for one group, and GetPushedFlag
 * tests whether a pointer release landed on the button image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
    public class LegacyUIJobWeaponAbilityGroupItem : LegacyUITableViewItemBase
    {
        /// <summary>
        /// Cell size; the list uses Height as its row step, and CreateObjects ends by applying both
        /// values.
        /// </summary>
        public const int Width = 512;
        public const int Height = 136;

        /// <summary>
        /// Set by SetData and read by the list's OnPointerUp to tell its callback which group was
        /// chosen.
        /// </summary>
        public JobWeaponAbilityGroup group;

        private LegacyUIRawImage _baseImage;
        private LegacyUIRawImage _lineImage;
        private LegacyUIRawImage _buttonImage;
        private CustomText _nameText;
        private CustomText _explanationText;
        private CustomText _buttonText;

        /// <summary>
        /// For the first row. The row is anchored to the top of the given parent.
        /// </summary>
        public LegacyUIJobWeaponAbilityGroupItem(RectTransform parent, FieldMessageResource message) : base(parent)
        {
            rectTransform.SetAnchor(RectTransformAnchor.Top);
        }

        /// <summary>
        /// For cloned rows. Duplicate assigns the GameObject and RectTransform itself.
        /// </summary>
        public LegacyUIJobWeaponAbilityGroupItem(FieldMessageResource message)
        {
        }

        /// <summary>
        /// Children are parented in a fixed order, giving base, line, button, name, explanation and
        /// button text as indices 0 to 5. Duplicate reads them back in that order, so a change here
        /// must be mirrored there.
        /// </summary>
        public void CreateObjects(LegacyUICreator uiCreator)
        {
            Object resource = UIResource.getResource(UIPreset.GetCommonTexture());

            _baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
            _baseImage.SetParent(rectTransform);
            _baseImage.SetAnchor(RectTransformAnchor.Center);
            _baseImage.SetImage(resource);
            _baseImage.SetUVPixel(512, 88, 56, 56);
            _baseImage.SetNinePatchBorder(24.0f, 24.0f, 24.0f, 24.0f);
            // The height of 140 is replaced by the SetSize call at the end, which resizes this
            // image to the whole 512x136 cell.
            _baseImage.SetSize(512.0f, 140.0f);

            _lineImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
            _lineImage.SetParent(rectTransform);
            _lineImage.SetAnchor(RectTransformAnchor.Center);
            _lineImage.SetImage(resource);
            _lineImage.SetUVPixel(512 + 24, 512 - 16, 24, 8);
            _lineImage.SetNinePatchBorder(8.0f, 0, 8.0f, 0);
            _lineImage.SetSize(392.0f, 8.0f);
            _lineImage.SetPosition(48.0f, 17.0f);
            
            _buttonImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
            _buttonImage.SetParent(rectTransform);
            _buttonImage.SetAnchor(RectTransformAnchor.BottomRight);
            _buttonImage.SetImage(resource);
            _buttonImage.SetUVPixel(584, 400, 56, 48);
            _buttonImage.SetNinePatchBorder(24.0f, 0, 24.0f, 0);
            _buttonImage.SetSize(104.0f, 48.0f);
            _buttonImage.SetPosition(-76.0f, 56.0f);
            
            _nameText = uiCreator.CreateClipRectText();
            _nameText.transform.SetParent(rectTransform, false);
            _nameText.rectTransform.SetAnchor(RectTransformAnchor.Top);
            _nameText.alignment = TextAnchor.UpperLeft;
            _nameText.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
            _nameText.SetFontSize(22);

            var nameSize = new Vector2(264.0f, 22.0f);
            _nameText.rectTransform.sizeDelta = nameSize;
            // The anchored position addresses the text's centre, so half the size is added to
            // place its top-left corner: 108 + 132 = 240 across and -(25 + 11) = -36 below the top
            // anchor.
            _nameText.rectTransform.anchoredPosition = new Vector2(108.0f + nameSize.x * 0.5f, -(25.0f + nameSize.y * 0.5f));

            _explanationText = uiCreator.CreateClipRectText();
            _explanationText.transform.SetParent(rectTransform, false);
            _explanationText.rectTransform.SetAnchor(RectTransformAnchor.Top);
            _explanationText.alignment = TextAnchor.UpperLeft;
            _explanationText.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
            _explanationText.SetFontSize(22);

            var explanationSize = new Vector2(286.0f, 66.0f);
            _explanationText.rectTransform.sizeDelta = explanationSize;
            // Same top-left conversion: 19 + 143 = 162 across and -(55 + 33) = -88 down.
            _explanationText.rectTransform.anchoredPosition = new Vector2(19.0f + explanationSize.x * 0.5f,  -(55.0f + explanationSize.y * 0.5f));
            
            _buttonText = uiCreator.CreateClipRectText();
            _buttonText.transform.SetParent(rectTransform, false);
            _buttonText.rectTransform.SetAnchor(RectTransformAnchor.BottomRight);
            _buttonText.alignment = TextAnchor.MiddleCenter;
            _buttonText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
            _buttonText.SetOutlineEnabled(true);
            _buttonText.SetFontSize(22);
            
            var buttonSize = new Vector2(66.0f, 22.0f);
            _buttonText.rectTransform.sizeDelta = buttonSize;
            // From the bottom-right anchor the centre lands at -(44 + 33) = -77 and 47 + 11 = 58,
            // close to the button image's -76, 56.
            _buttonText.rectTransform.anchoredPosition = new Vector2(-(44.0f + buttonSize.x * 0.5f), 47.0f + buttonSize.y * 0.5f);

            this.SetSize(512, 136);
        }

        /// <summary>
        /// Rebinds a clone of the first row. It reads children 0 to 5 in CreateObjects' order, and
        /// doesn't resize, so the clone keeps the source row's size.
        /// </summary>
        public void Duplicate(RectTransform parent, GameObject res)
        {
            _parent = parent;
            gameObject = res;

            rectTransform = res.GetComponent<RectTransform>();
            rectTransform.SetParent(parent, false);

            int index = 0;
            Transform rootTransform = res.transform;

            _baseImage = new LegacyUIRawImage(
                rootTransform.GetChild(index++).GetComponent<RawImage>());
            _lineImage = new LegacyUIRawImage(
                rootTransform.GetChild(index++).GetComponent<RawImage>());
            _buttonImage = new LegacyUIRawImage(
                rootTransform.GetChild(index++).GetComponent<RawImage>());
            _nameText = rootTransform.GetChild(index++).GetComponent<CustomText>(); 
            _explanationText = rootTransform.GetChild(index++).GetComponent<CustomText>();
            _buttonText = rootTransform.GetChild(index++).GetComponent<CustomText>();
        }

        /// <summary>
        /// Keeps the background stretched to the whole cell. It needs CreateObjects or Duplicate to
        /// have set _baseImage first.
        /// </summary>
        public override void SetSize(float _width, float _height)
        {
            base.SetSize(_width, _height);

            _baseImage.SetSize(_width, _height);
        }

        /// <summary>
        /// Rows are reused while scrolling, so every field is overwritten here. A group other than
        /// A, B or C leaves the name the row last showed.
        /// </summary>
        public void SetData(JobWeaponAbilityGroup inGroup, UIJobWeaponAbilityDataList abilityDataList)
        {
            group = inGroup;
            
            switch (group)
            {
                case JobWeaponAbilityGroup.A:
                    _nameText.text = "TODO:グループA";
                    break;
                case JobWeaponAbilityGroup.B:
                    _nameText.text = "TODO:グループB";
                    break;
                case JobWeaponAbilityGroup.C:
                    _nameText.text = "TODO:グループC";
                    break;
            }

            // Cleared first, then one line per ability in the group, with newlines only between
            // names. For example, two abilities give two lines with no trailing break.
            _explanationText.text = string.Empty;
            
            var abilityDataList2 = abilityDataList.GetJobWeaponAbilityDataList(group);
            
            for (int loop = 0, count = abilityDataList2.Count; loop < count; ++loop)
            {
                if (loop != 0)
                {
                    _explanationText.text += "\n";
                }

                _explanationText.text += abilityDataList2[loop].name;
            }

            _buttonText.text = "TODO:選択";
        }

        /// <summary>
        /// Hit-tests only the button image, not the whole row, using the camera that received the
        /// press.
        /// </summary>
        public bool GetPushedFlag(UnityEngine.EventSystems.PointerEventData e)
        {
            bool pointed = false;

            if (_buttonImage.GetRectTransform().RectangleContainsScreenPoint(e.position, e.pressEventCamera))
            {
                pointed = true;
            }

            return pointed;
        }
    }
}
