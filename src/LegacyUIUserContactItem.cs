/*
 * Builds and drives one row of a contact list: a background, a divider, a "use" button with its
 * label, a last-login badge and texts for the name, id and contact type. A row is either built
 * from scratch by CreateObjects or bound to an existing GameObject by Duplicate, which reads the
 * children back in the order CreateObjects parents them. SetContactData then fills the texts, and
 * SetLastLoginTime uses the stored data to pick a badge. GetPushedButtonFlag hit-tests a pointer
 * against the button. UIUserContactListData carries the values for each contact, and
 * UIUserContactListSort orders them by last play date.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


namespace Briletro
{
    public class LegacyUIUserContactItem : LegacyUITableViewItemBase
    {

        /// <summary>
        /// Row size that CreateObjects applies through SetSize as its last step; the divider width
        /// is also derived from Width.
        /// </summary>
        public const int Width = 448;
        public const int Height = 136;

        /// <summary>
        /// Source of every localized string on the row; it must be set before CreateObjects or
        /// SetContactData run.
        /// </summary>
        FieldMessageResource _message;

        /// <summary>
        /// Set by SetContactData and read by SetLastLoginTime, so SetContactData has to be called
        /// first.
        /// </summary>
        public UIUserContactListData contactData;

        LegacyUIRawImage _baseImage;
        LegacyUIRawImage _lineImage;
        CustomText _nameText;
        CustomText _idText;
        CustomText _useButtonText;
        CustomText _contactType;

        LegacyUIRawImage _useButton;
        LegacyUIRawImage _lastLoginImage;

        /// <summary>
        /// Keeps only the message resource; unlike the parented constructor, it sets no anchor.
        /// </summary>
        public LegacyUIUserContactItem(FieldMessageResource message)
        {
            _message = message;
        }

        public LegacyUIUserContactItem(RectTransform parent, FieldMessageResource message)
            : base(parent)
        {
            _message = message;
            rectTransform.SetAnchor(RectTransformAnchor.UpperCenter);
        }

        /// <summary>
        /// Creates the eight child elements in a fixed order (background, line, button, badge,
        /// name, id, button label, type), and Duplicate depends on that order. The background is
        /// first sized 448x140, but the closing SetSize call resizes it to Width x Height.
        /// </summary>
        public void CreateObjects(LegacyUICreator uiCreator)
        {
            UnityEngine.Object _system_texture = UIResource.getResource(UIPreset.GetCommonTexture());
            UnityEngine.Object _local_texture = UIResource.getResource(UIPreset.GetLocalizeTexture());
            UnityEngine.Color color = UIPreset.GetNormalTextColor();

            //BG
            _baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
            _baseImage.SetAnchor(RectTransformAnchor.Center);
            _baseImage.SetParent(rectTransform);
            _baseImage.SetImage(_system_texture);
            _baseImage.SetUVPixel(512, 88, 56, 56);
            _baseImage.SetNinePatchBorder(24, 24, 24, 24);
            _baseImage.SetSize(448, 140);

            //Line
            _lineImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
            _lineImage.SetParent(rectTransform);
            _lineImage.SetAnchor(RectTransformAnchor.Center);
            _lineImage.SetImage(_system_texture);
            _lineImage.SetUVPixel(536, 496, 24, 8);
            _lineImage.SetNinePatchBorder(8, 0.0f, 8, 0.0f);
            // 448 - 24 gives a 424-pixel divider, leaving 12 pixels free on each side, placed 17
            // pixels above the row centre.
            _lineImage.SetSize(Width - 24, 8);
            _lineImage.SetPosition(0.0f, 17f);

            //Use Button
            _useButton = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
            _useButton.SetParent(rectTransform);
            _useButton.SetAnchor(RectTransformAnchor.LowerCenter);
            _useButton.SetImage(_system_texture);
            _useButton.SetSize(104, 48);
            _useButton.SetPosition(-76, 56);
            _useButton.SetUVPixel(584, 400, 56, 48);
            _useButton.SetNinePatchBorder(24, 0, 24, 0);

            //LastLogin
            _lastLoginImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
            _lastLoginImage.SetParent(rectTransform);
            _lastLoginImage.SetAnchor(RectTransformAnchor.UpperCenter);
            _lastLoginImage.SetImage(_local_texture);
            _lastLoginImage.SetSize(80, 32);
            _lastLoginImage.SetPosition(227, -36);

            //Name
            _nameText = uiCreator.CreateClipRectText();
            _nameText.rectTransform.SetAnchor(RectTransformAnchor.UpperCenter);
            _nameText.alignment = TextAnchor.MiddleCenter;
            _nameText.transform.SetParent(rectTransform, false);
            _nameText.color = color;
            _nameText.SetFontSize(22);
            Vector2 nameSize = new Vector2(132, 22);
            _nameText.rectTransform.sizeDelta = nameSize;
            // The centre works out to (42 + 66, -(22 + 11)) = (108, -33), so the box's top-left
            // corner sits 42 pixels right of and 22 pixels below the top-centre anchor.
            _nameText.rectTransform.anchoredPosition = new Vector2(
                42.0f + nameSize.x * 0.5f,
                -(22.0f + nameSize.y * 0.5f));

            //userId
            _idText = uiCreator.CreateClipRectText();
            _idText.rectTransform.SetAnchor(RectTransformAnchor.MiddleCenter);
            _idText.alignment = TextAnchor.UpperLeft;
            _idText.transform.SetParent(rectTransform, false);
            _idText.color = color;
            _idText.SetFontSize(22);
            Vector2 userIdSize = new Vector2(132, 22);
            _idText.rectTransform.sizeDelta = userIdSize;
            // The centre is (-(32 + 66), -(18 + 11)) = (-98, -29), so the box's right edge lies 32
            // pixels left of the row centre.
            _idText.rectTransform.anchoredPosition = new Vector2(
                -(32.0f + userIdSize.x * 0.5f),
                -(18.0f + userIdSize.y * 0.5f));

            //use button text
            _useButtonText = uiCreator.CreateClipRectText();
            _useButtonText.transform.SetParent(rectTransform, false);
            _useButtonText.rectTransform.SetAnchor(RectTransformAnchor.LowerCenter);
            _useButtonText.alignment = TextAnchor.MiddleCenter;
            _useButtonText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
            _useButtonText.SetOutlineEnabled(true);
            _useButtonText.SetFontSize(22);
            Vector2 useButtonTextSize = new Vector2(66, 22);
            _useButtonText.rectTransform.sizeDelta = useButtonTextSize;
            // The centre is (-77, 58) from the bottom-centre anchor, close to the button's own
            // position of (-76, 56), so the label sits over the 104x48 button.
            _useButtonText.rectTransform.anchoredPosition = new Vector2(
                -(44.0f + useButtonTextSize.x * 0.5f),
                47 + useButtonTextSize.y * 0.5f);
            _useButtonText.SetOutlineColor(new Color32(180, 68, 1, 255));
            _useButtonText.text = _message.friendListMenuMessage.GetMessage(3803);

            _contactType = uiCreator.CreateClipRectText();
            _contactType.transform.SetParent(rectTransform, false);
            _contactType.rectTransform.SetAnchor(RectTransformAnchor.Center);
            _contactType.alignment = TextAnchor.UpperLeft;
            _contactType.color = color;
            _contactType.SetFontSize(22);
            _contactType.rectTransform.sizeDelta = new Vector2(0.0f, 66.0f);
            // The height is 66 and the y position is -(2 + 33) + 11 = -24 from the centre, with
            // the left anchor offset at -192.
            _contactType.rectTransform.anchoredPosition = new Vector2(-192.0f, -(2.0f + _contactType.rectTransform.sizeDelta.y / 2) + 11);

            // This goes through the override below, so the background image follows the row size
            // as well.
            SetSize(Width, Height);

        }

        /// <summary>
        /// Binds this wrapper to an already built row instead of creating one. res is expected to
        /// hold the same eight children in the order CreateObjects adds them: four raw images
        /// followed by four CustomText components.
        /// </summary>
        public void Duplicate(RectTransform parent, GameObject res)
        {

            _parent = parent;
            gameObject = res;
            rectTransform = res.GetComponent<RectTransform>();
            rectTransform.SetParent(parent, false);

            // idx advances once per child, so reading the children in a different order would bind
            // the wrong components.
            int idx = 0;
            Transform baseTransform = res.transform;
            _baseImage = new LegacyUIRawImage((baseTransform.GetChild(idx++)).GetComponent<RawImage>());
            _lineImage = new LegacyUIRawImage((baseTransform.GetChild(idx++)).GetComponent<RawImage>());
            _useButton = new LegacyUIRawImage((baseTransform.GetChild(idx++)).GetComponent<RawImage>());
            _lastLoginImage = new LegacyUIRawImage((baseTransform.GetChild(idx++)).GetComponent<RawImage>());

            _nameText = baseTransform.GetChild(idx++).GetComponent<CustomText>();
            _idText = baseTransform.GetChild(idx++).GetComponent<CustomText>();
            _useButtonText = baseTransform.GetChild(idx++).GetComponent<CustomText>();
            _contactType = baseTransform.GetChild(idx++).GetComponent<CustomText>();
            
        }

        public RectTransform GetTransform()
        {
            return rectTransform;
        }

        /// <summary>
        /// Keeps the background image the same size as the row whenever the row is resized.
        /// </summary>
        public override void SetSize(float _width, float _height)
        {
            base.SetSize(_width, _height);

            _baseImage.SetSize(_width, _height);
        }

        /// <summary>
        /// Affects only the background image; the other children keep the textures CreateObjects
        /// gave them.
        /// </summary>
        public void SetImage(UnityEngine.Texture prefabObj)
        {
            _baseImage.SetImage(prefabObj);
        }

        /// <summary>
        /// Selects the background's source rectangle in pixels, as CreateObjects does with (512,
        /// 88, 56, 56).
        /// </summary>
        public void SetUVPixel(int _x, int _y, int _width, int _height)
        {
            _baseImage.SetUVPixel(_x, _y, _width, _height);
        }

        /// <summary>
        /// Border order is left, top, right, bottom and applies only to the background.
        /// </summary>
        public void SetNinePatchBorder(float l, float t, float r, float b)
        {
            _baseImage.SetNinePatchBorder(l, t, r, b);
        }

        /// <summary>
        /// Shows or hides the button and its label together, calling SetActive only when the state
        /// actually changes. A hidden button also makes GetPushedButtonFlag return false.
        /// </summary>
        public void SetEnabled(bool b)
        {
            if (_useButton.IsActive() != b)
            {
                _useButton.SetActive(b);
            }

            if (_useButtonText.IsActive() != b)
            {
                _useButtonText.gameObject.SetActive(b);
            }
        }

        /// <summary>
        /// Fills the three text fields from data and keeps data for SetLastLoginTime. A null or
        /// empty name falls back to message 908, and the partner id is inserted into template 3804.
        /// </summary>
        public void SetContactData(UIUserContactListData data)
        {
            contactData = data;
            if (string.IsNullOrEmpty(data.Name))
            {
                _nameText.text = _message.fieldMessage.GetMessage(908);
            }
            else
            {
                _nameText.text = data.Name;
            }
            _idText.text = TextUtil.Replace(_message.friendListMenuMessage.GetMessage(3804), data.PartnerID.ToString());

            // Each of the eight listed contact types maps to one of messages 3831 through 3838;
            // any other value leaves the type text as it was.
            switch (data.Type)
            {
                case ContactListDataElement.ContactType.Battle:
                    _contactType.text = _message.friendListMenuMessage.GetMessage(3831);
                    break;
                case ContactListDataElement.ContactType.Party:
                    _contactType.text = _message.friendListMenuMessage.GetMessage(3832);
                    break;
                case ContactListDataElement.ContactType.GroupFinder:
                    _contactType.text = _message.friendListMenuMessage.GetMessage(3833);
                    break;
                case ContactListDataElement.ContactType.GroupBattle:
                    _contactType.text = _message.friendListMenuMessage.GetMessage(3834);
                    break;
                case ContactListDataElement.ContactType.Duel:
                    _contactType.text = _message.friendListMenuMessage.GetMessage(3835);
                    break;
                case ContactListDataElement.ContactType.Trade:
                    _contactType.text = _message.friendListMenuMessage.GetMessage(3836);
                    break;
                case ContactListDataElement.ContactType.LikeFrom:
                    _contactType.text = _message.friendListMenuMessage.GetMessage(3837);
                    break;
                case ContactListDataElement.ContactType.LikeTo:
                    _contactType.text = _message.friendListMenuMessage.GetMessage(3838);
                    break;
            }
        }

        /// <summary>
        /// Chooses the badge's source rectangle from the elapsed time, stepping 32 pixels up the
        /// texture for each more recent band. For example, 10 days selects y 200, 3 hours selects y
        /// 136, and exactly 1 hour falls into the last band (y 104) because that test is a strict
        /// greater-than. A negative span also lands in the last band.
        /// </summary>
        public void SetLastLoginTime(DateTime serverTimeUtc)
        {
            // The play time is subtracted from a UTC server time. A contact built by SetData
            // (which converts LastPlayDate to local time) also keeps the raw UTC value, which is
            // used here; the other constructor keeps the raw value in LastPlayDate.
            TimeSpan sp1 = serverTimeUtc - (contactData.LastPlayDateUtc ?? contactData.LastPlayDate);
            double TotalDays = sp1.TotalDays;
            if (30 <= TotalDays)
            {
                _lastLoginImage.SetUVPixel(816, 232, 80, 32);
            }
            else if (7 <= TotalDays)
            {
                _lastLoginImage.SetUVPixel(816, 200, 80, 32);
            }
            else if (1 <= TotalDays)
            {
                _lastLoginImage.SetUVPixel(816, 168, 80, 32);
            }
            else if (1 < sp1.TotalHours)
            {
                _lastLoginImage.SetUVPixel(816, 136, 80, 32);
            }
            else
            {
                _lastLoginImage.SetUVPixel(816, 104, 80, 32);
            }
        }

        /// <summary>
        /// Reports a press only while the button is active and the pointer's screen position lies
        /// inside the button's rectangle, as seen through the press camera.
        /// </summary>
        public bool GetPushedButtonFlag(PointerEventData e)
        {
            if (!_useButton.IsActive())
            {
                return false;
            }

            bool pushedFlag = false;

            if (RectTransformExtension.RectangleContainsScreenPoint(_useButton.GetRectTransform(), e.position, e.pressEventCamera))
            {
                pushedFlag = true;
            }

            return pushedFlag;
        }
    }

    /// <summary>
    /// Holds the values for one contact. LastPlayDateUtc stays null unless SetData filled it.
    /// </summary>
    public class UIUserContactListData
    {
        public int PartnerID;
        public string Name;
        public ContactListDataElement.ContactType Type;
        public System.DateTime LastPlayDate;
        internal System.DateTime? LastPlayDateUtc;

        public UIUserContactListData()
        {
        }

        /// <summary>
        /// Copies lastPlayTime unconverted into LastPlayDate and leaves LastPlayDateUtc null.
        /// </summary>
        public UIUserContactListData(ContactListDataElement _data)
        {
            PartnerID = _data.PartnerId;
            Name = _data.Name;
            Type = _data.Type;
            LastPlayDate = _data.lastPlayTime;
        }


        /// <summary>
        /// diff is passed on to SetData for the local-time conversion.
        /// </summary>
        public UIUserContactListData(ContactListDataElement _data, long diff)
        {
            SetData(_data, diff);
        }


        /// <summary>
        /// Stores the converted local time in LastPlayDate and the unconverted value in
        /// LastPlayDateUtc, which SetLastLoginTime prefers.
        /// </summary>
        public void SetData(ContactListDataElement _data, long diff)
        {
            PartnerID = _data.PartnerId;
            Name = _data.Name;
            Type = _data.Type;
            LastPlayDate = TimeUtil.UtcTime2LocalTime(_data.lastPlayTime.Ticks, diff);
            LastPlayDateUtc = _data.lastPlayTime;
        }
    }

    public class UIUserContactListSort
    {
        public UIUserContactListSort()
        {

        }

        /// <summary>
        /// Comparison for newest-first ordering: when lhs is later, the method returns -1, so lhs
        /// goes first, and equal dates return 0. It compares LastPlayDate as stored, which for rows
        /// built by SetData is the converted local time.
        /// </summary>
        public static int CompareByInOutDateDesc(UIUserContactListData lhs, UIUserContactListData rhs)
        {
            // 降順
            if (rhs.LastPlayDate < lhs.LastPlayDate)
            {
                return -1;
            }
            else if (rhs.LastPlayDate > lhs.LastPlayDate)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// The mirror of CompareByInOutDateDesc: when lhs is later, it returns 1, so the oldest
        /// contacts come first.
        /// </summary>
        public static int CompareByInOutDateAsc(UIUserContactListData lhs, UIUserContactListData rhs)
        {
            // 昇順
            if (rhs.LastPlayDate < lhs.LastPlayDate)
            {
                return 1;
            }
            else if (rhs.LastPlayDate > lhs.LastPlayDate)
            {
                return -1;
            }
            return 0;
        }
    }
}
