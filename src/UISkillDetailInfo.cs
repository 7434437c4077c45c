/*
 * Builds the information panel of a skill detail screen: a nine-patch frame holding a vertically
 * scrolling table view with up to three stacked boxes (required weapons, activation conditions,
 * and an explanation with element and target tags), plus a vertical scrollbar. The constructor
 * creates the frame, the table view and the scrollbar, then builds the boxes inside the table
 * view's content. SetData fills the boxes, hides those without data, stacks the visible ones
 * top-down with a running offset, and sizes the content to the total height. The scrollbar is
 * shown only while the content is taller than the viewport. OnScrollChanged, which the table view
 * calls because this object is registered as its scroll listener, keeps the scrollbar in step with
 * the content.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Briletro;

namespace Briletro
{
    // スキル詳細画面の情報部分の詳細枠
	public class UISkillDetailInfo : LegacyUITableViewListener, UITableViewScrollChangedListener
	{
        /// <summary>
        /// Frame size. SetSize keeps this width and takes only the height from its arguments.
        /// </summary>
        private const float Width = 510f;
        private const float Height = 324f;
        /// <summary>
        /// Viewport size of the table view. It is public, and SetSize and SetData also use its
        /// width for the content width.
        /// </summary>
        public const int ScrollAreaWidth = 490;
		public const int ScrollAreaHeight = 310;

        /// <summary>
        /// Message source used only to turn weapon categories into display names in
        /// GetWeaponLimitString.
        /// </summary>
        private FieldMessageResource	_message;
		private LegacyUIRawImage		_baseImage;
		private LegacyUITableView		_scrollArea;
		protected LegacyUIScrollbar		_scrollbar;
        /// <summary>
        /// The three boxes live inside the table view's content and are reused by every SetData
        /// call; they are not rebuilt.
        /// </summary>
        private SkillInfoItem           _weapon;        // 装備
        private SkillInfoItem           _condition;     // 発動条件
        private SkillInfoExplanationItem _explanation;  // 説明

		// コンストラクタ
		public UISkillDetailInfo(RectTransform parent, FieldMessageResource message, LegacyUICreator uiCreator)
		{
            _message = message;

            // The same texture is used for the frame and passed on to every box, so all of them
            // draw from one image.
            UnityEngine.Object windowTex = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);

			_baseImage = LegacyUIUtil.CreateBaseImage(LegacyUIRawImage.ImageType.NinePatch, windowTex, uiCreator);
			_baseImage.SetParent(parent);
			_baseImage.SetAnchor(RectTransformAnchor.Top);
			_baseImage.SetSize(Width, Height);

			// The table view must exist before CreateMenuItems runs, because the boxes are
			// parented to its content rect.
			GameObject go = uiCreator.CreateTableView();
			go.transform.SetParent(_baseImage.GetRectTransform(), false);
			_scrollArea = go.GetComponent<LegacyUITableView>();
			// Registering this object as both listeners is what routes scroll changes back into
			// OnScrollChanged.
			_scrollArea.SetTableViewListener( this );
			_scrollArea.SetScrollChangedListener( this );
			_scrollArea.SetSize(ScrollAreaWidth, ScrollAreaHeight);
			// Initial content height. SetData replaces it with the measured height of the visible
			// boxes.
			_scrollArea.SetContentSize(ScrollAreaWidth, 1000);

            // スクロールバーを作る
			_scrollbar = new LegacyUIScrollbar(_baseImage.GetRectTransform(), LegacyUIScrollbar.ScrollDirection.Vertical, uiCreator);
			_scrollbar.SetImproveImage();
			// Hidden until SetData or SetSize finds the content taller than the viewport.
			_scrollbar.SetActive(false);

			CreateMenuItems(windowTex, uiCreator);
		}

        // 自分を削除
        public void Destroy()
        {
            // Each part is destroyed and nulled under a null check, so calling Destroy twice does
            // nothing the second time. Other methods dereference these fields without checks, so
            // they must not be called after Destroy.
            if (_scrollbar != null)
            {
                _scrollbar.Destroy();
                _scrollbar = null;
            }

			if( _scrollArea != null )
			{
				// The table view itself is not destroyed here; only its items are cleared and the
				// reference dropped.
				_scrollArea.ClearItems();
				_scrollArea = null;
			}
            
            if (_baseImage != null)
            {
                _baseImage.Destroy();
                _baseImage = null;
            }
        }

		// 項目を作成
		public void CreateMenuItems(UnityEngine.Object commonTex, LegacyUICreator uiCreator)
		{
			// All three boxes share the content rect as parent, and SetData positions them within
			// it relative to its top.
			RectTransform rt = _scrollArea.GetContentRectTransform();
            _weapon = new SkillInfoItem(rt, commonTex, uiCreator);
            // The condition box gets its rows from AddValue in SetData. The weapon box is filled
            // by SetValue and keeps the 48-pixel height set in its constructor, because SetRowNum
            // is only called for the condition box.
            _weapon.SetTitle("必要装備");
            _condition = new SkillInfoItem(rt, commonTex, uiCreator);
            _condition.SetTitle("発動条件");
            _explanation = new SkillInfoExplanationItem(rt, commonTex, uiCreator);
		}

        // 更新
		public void Update()
        {
			// Forwards the per-frame update to the table view. The owner has to call this each
			// frame for scrolling to advance.
			_scrollArea.Update();
        }

        // 有効無効を一括変更した
        public void TotalizedEnableStatedChanged(bool b)
        {
			// Same effect as SetEnableControl. Both only enable or disable scrolling on the table
			// view.
			_scrollArea.SetScrollAreaEnabled(b);
        }

        // 操作を有効化
        public void SetEnableControl(bool b)
        {
			_scrollArea.SetScrollAreaEnabled(b);
        }

        // 表示設定
        public void SetActive(bool b)
        {
            // Hiding the frame hides the table view, the boxes and the scrollbar, since all of
            // them are its children.
            _baseImage.SetActive(b);
        }
        
        // サイズ設定
		public void SetSize(float width, float height)
		{
            // The height is applied to both the frame and the viewport, but the frame keeps the
            // constant Width and the viewport keeps ScrollAreaWidth.
            _baseImage.SetSize(Width, height);
			_scrollArea.SetSize(ScrollAreaWidth, height);
			// The scrollbar visibility is re-checked here because a new viewport height can change
			// whether the content still fits.
			if( _scrollArea.GetContentSize().y > _scrollArea.GetSize().y )
			{
				// The bar is 10 pixels wide and 16 shorter than the viewport. It sits at half the
				// frame width minus 5, against the right inner edge. With a width of 510 that is x
				// = 250.
				_scrollbar.SetSize(10, height - 16);
                _scrollbar.SetPosition((((float)_baseImage.GetSize().x * 0.5f) - 5), 0);
				_scrollbar.SetActive(true);
			}
			else
			{
				_scrollbar.SetActive(false);
			}
		}
		
		public Vector2 GetSize()
		{
			return _baseImage.GetSize();
		}

        // 位置設定
        public void SetPosition(float x, float y)
        {
            _baseImage.SetPosition(x, y);
        }

        // リストを作る
		public void SetData(UISkillListData data, MasterDatas masterDatas)
		{
            // hy is the running distance from the top of the content. Each visible box adds a
            // 51-pixel gap above itself, then its own height plus 12 below. Example with a weapon
            // limit, two condition rows and the explanation: weapon at -75, hy 111; condition
            // (height 68) at -196, hy 242; explanation (height 156) at -371, hy 461. A content
            // height of 461 exceeds the 310 viewport, so the scrollbar is shown.
            float hy = 0;
            int cnt = 0;
            string str = string.Empty;
            
            // 装備
            if (data.masterData.weaponLimit != 0)
            {
                hy += 51;
                str = GetWeaponLimitString(data.masterData.weaponLimit, masterDatas.masterWeaponFamilyRelationData);
                _weapon.SetActive(true);
                _weapon.SetValue(str);
                // The boxes are top-anchored, so the center is placed half a box height below the
                // current offset.
                _weapon.SetPosition(0, -hy - (_weapon.GetHeight() * 0.5f));
                hy += _weapon.GetHeight() + 12;
            }
            else
            {
                _weapon.SetActive(false);
            }

            // 発動条件
            if (data.comboTrigger != null)
            {
                // A non-null but empty comboTrigger array still shows the box, with no rows and
                // the base height of 28.
                hy += 51;
                // ClearValue resets the line count, so text and height from a previous skill are
                // not carried over.
                _condition.ClearValue();
                cnt = 0;
                // One line per non-zero entry in each trigger skill's matchComboTrigger, written
                // as "name＋name". Zero entries are skipped and are not counted.
                for (int i = 0, Max = data.comboTrigger.Length; i < Max; i++)
                {
                    SkillData skillData = data.comboTrigger[i];
                    for (int j = 0, Max2 = skillData.matchComboTrigger.Length; j < Max2; j++)
                    {
                        if (skillData.matchComboTrigger[j] != 0)
                        {
                            // The partner skill is looked up by id in the master skill data, and
                            // its name is used directly.
                            SkillData sd2 = masterDatas.masterSkillData.GetById(skillData.matchComboTrigger[j]);
                            _condition.AddValue(skillData.name + "＋" + sd2.name);
                            cnt++;
                        }
                    }
                }
                // Sets the box height from the number of lines: 28 + 20 per line, for example 68
                // for two lines.
                _condition.SetRowNum(cnt);
                _condition.SetActive(true);
                _condition.SetPosition(0, -hy - (_condition.GetHeight() * 0.5f));
                hy += _condition.GetHeight() + 12;
            }
            else
            {
                _condition.SetActive(false);
            }

            // 説明
            hy += 51;
            _explanation.SetActive(true);
            _explanation.SetData(data);
            _explanation.SetPosition(0, -hy - (_explanation.GetHeight() * 0.5f));
            hy += _explanation.GetHeight() + 12;

			// The content height becomes the final offset, which makes the scroll range exactly
			// the stacked boxes plus their gaps.
			_scrollArea.SetContentSize(ScrollAreaWidth, hy);
			if( _scrollArea.GetContentSize().y > _scrollArea.GetSize().y )
			{
				// Tells the scrollbar the ratio of viewport to content so its handle can be sized.
				// Without it the bar would not match the new content height.
				_scrollbar.SetScrollAreaSize( _scrollArea.GetSize().y, hy );
				_scrollbar.SetActive( true );
			}
			else
			{
				_scrollbar.SetActive( false );
			}
		}
		
        // アイテムを更新
		public void UpdateItem( int startIndex, int allIndex )
		{
		}

#region LPTableViewListener

		/// <summary>
		/// These listener callbacks are left empty. The panel reacts only to scroll changes.
		/// </summary>
		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}

		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
		}

		public void OnScrollChanged(Vector2 pos)
		{
			// The sync is skipped when the content fits, while the bar is hidden and there is
			// nothing to scroll.
			if( _scrollArea.GetContentSize().y > _scrollArea.GetSize().y )
			{
				// Uses the content rect's anchored y, which rises as the content scrolls up, as
				// the scrollbar position.
				_scrollbar.SetScrollPosition( _scrollArea.GetContentRectTransform().anchoredPosition.y );
			}
		}

		public void UpdateLoopAnimation(float t)
		{
		}

#endregion
                // 装備制限取得
                private string GetWeaponLimitString(int weaponLimit, MasterWeaponFamilyRelationData masterWeaponFamilyRelationData)
                {
                    // Returns an empty string when the weapon family has no relation list.
                    // Otherwise it returns the names of its categories joined with "、" in list
                    // order.
                    string ret = string.Empty;
                    // weaponLimit is used as a weapon family id; the related entries give the item
                    // categories that satisfy it.
                    List<WeaponFamilyRelationData> weaponFamilyRelationData = masterWeaponFamilyRelationData.GetListByWeaponFamilyId(weaponLimit);
                    if (weaponFamilyRelationData != null)
                    {
                        for (int i = 0, Max = weaponFamilyRelationData.Count; i < Max; i++)
                        {
                            string str;
                            switch (weaponFamilyRelationData[i].itemCategory)
                            {
                                case ItemCategory.Sword:        // 剣
                                    str = _message.skillMenuMessage.GetMessage(3101);
                                    break;
                                case ItemCategory.TwoHandSword: // 両手剣
                                    str = _message.skillMenuMessage.GetMessage(3102);
                                    break;
                                case ItemCategory.Dagger:       // 短剣
                                    str = _message.skillMenuMessage.GetMessage(3103);
                                    break;
                                case ItemCategory.Axe:          // 斧
                                    str = _message.skillMenuMessage.GetMessage(3104);
                                    break;
                                case ItemCategory.TwoHandAxe:   // 両手斧
                                    str = _message.skillMenuMessage.GetMessage(3105);
                                    break;
                                case ItemCategory.Mallet:       // 槌
                                    str = _message.skillMenuMessage.GetMessage(3106);
                                    break;
                                case ItemCategory.TwoHandMallet:// 両手槌
                                    str = _message.skillMenuMessage.GetMessage(3107);
                                    break;
                                case ItemCategory.Spear:        // 槍
                                    str = _message.skillMenuMessage.GetMessage(3108);
                                    break;
                                case ItemCategory.TwoHandSpear: // 両手槍
                                    str = _message.skillMenuMessage.GetMessage(3109);
                                    break;
                                case ItemCategory.Rod:          // 杖
                                    str = _message.skillMenuMessage.GetMessage(3110);
                                    break;
                                case ItemCategory.Bow:          // 弓
                                    str = _message.skillMenuMessage.GetMessage(3111);
                                    break;
                                // Both bare-hand categories map to the same message.
                                case ItemCategory.BareHands:    // 素手
                                case ItemCategory.Hands:        // 素手
                                    str = _message.skillMenuMessage.GetMessage(3112);
                                    break;
                                case ItemCategory.Blade:        // 刀
                                    str = _message.skillMenuMessage.GetMessage(3114);
                                    break;
                                case ItemCategory.Shield:       // 盾
                                    str = _message.skillMenuMessage.GetMessage(3115);
                                    break;
                                // A category without a case contributes an empty name. Because the
                                // separator depends only on the index, it still gets a "、" before
                                // it when it is not first.
                                default:
                                    str = string.Empty;
                                    break;
                            }
                            // The separator goes before every entry except the first, so no "、"
                            // trails the list.
                            if (i >= 1)
                            {
                                ret += "、";
                            }
                            ret += str;
                        }
                    }
                    return ret;
                }

        // スキル説明詳細枠の表示項目
        private class SkillInfoItem
        {
            /// <summary>
            /// A title label above a multi-line value label, both on a half-transparent dark base
            /// whose height is the box height reported to the panel.
            /// </summary>
            private CustomText          _title;
            private CustomText          _value;
            private LegacyUIRawImage        _baseImage;         // 土台
            /// <summary>
            /// Counts the lines added through AddValue. It only drives the value label's height,
            /// not the base height, which SetRowNum sets.
            /// </summary>
            private int                 _lineCount;             // 行数
            
            public SkillInfoItem(RectTransform parent, UnityEngine.Object commonTex, LegacyUICreator uiCreator)
            {
                _baseImage = LegacyUIUtil.CreateBaseImage(LegacyUIRawImage.ImageType.NinePatchClipRect, commonTex, uiCreator);
                _baseImage.SetParent(parent);
                _baseImage.SetAnchor(RectTransformAnchor.Top);
                _baseImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK_2);
                _baseImage.SetAlphaColor(0.5f);
                // Default height for a single line of value.
                _baseImage.SetSize(478, 48);

                // タイトル
                _title = uiCreator.CreateClipRectText();
                _title.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
                _title.alignment = TextAnchor.MiddleLeft;
                _title.transform.SetParent(_baseImage.GetRectTransform(), false);
                _title.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
                _title.SetFontSize(20);
                _title.SetShadowEnabled(true);
                _title.SetShadowOffset(UIGlobal.SHADOW_OFFSET);
                _title.SetShadowColor(UIGlobal.SHADOW_COLOR);
                _title.rectTransform.sizeDelta = new Vector2(0, 20);
                // The title is anchored top-left and the value is anchored left-middle, so the
                // value stays vertically centered when SetRowNum changes the base height.
                _title.SetPosition(1, 24);
                // 値
                _value = uiCreator.CreateClipRectText();
                _value.rectTransform.SetAnchor(RectTransformAnchor.Left);
                _value.alignment = TextAnchor.MiddleLeft;
                _value.transform.SetParent(_baseImage.GetRectTransform(), false);
                _value.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
                _value.SetFontSize(20);
                _value.lineSpacing = 1.3f;
                _value.SetShadowEnabled(true);
                _value.SetShadowOffset(UIGlobal.SHADOW_OFFSET);
                _value.SetShadowColor(UIGlobal.SHADOW_COLOR);
                _value.rectTransform.sizeDelta = new Vector2(0, 20);
                _value.SetPosition(16, -2);
            }

            // 表示設定
            public void SetActive(bool b)
            {
                _baseImage.SetActive(b);
            }

            // 位置設定
            public void SetPosition(float x, float y)
            {
                _baseImage.SetPosition(x, y);
            }

            // 行数設定
            public void SetRowNum(int num)
            {
                // 28 pixels of padding plus 20 per row. Calling it with 0 leaves a 28-pixel box.
                _baseImage.SetSize(478, (28 + (num * 20)));
            }
            
            // タイトル設定
            public void SetTitle(string title)
            {
                _title.text = title;
            }
            
            // 値設定
            public void SetValue(string value)
            {
                // Replaces the text in one piece without touching _lineCount or the label height,
                // so it suits single-line values like the weapon list.
                _value.text = value;
            }

            // 値追加
            public void AddValue(string value)
            {
                // A newline goes before every added value except the first, so rows never start
                // with a blank line.
                if (_value.text.Length > 0)
                {
                    _value.text += "\n";
                }
                _value.text += value;
                _lineCount++;
                // Each line gets 26 pixels (18 + 8), so two lines give a label height of 52.
                _value.rectTransform.sizeDelta = new Vector2(0, (18 + 8) * _lineCount);
            }

            // 値クリア
            public void ClearValue()
            {
                _lineCount = 0;
                _value.text = string.Empty;
            }
            
            // 高さを取得
            public float GetHeight()
            {
                // The base height, which is what SetData uses to stack boxes and accumulate the
                // content height.
                return _baseImage.GetSize().y;
            }
        }

        // スキル説明詳細枠の表示項目
        private class SkillInfoExplanationItem
        {
            /// <summary>
            /// A fixed-height box with a title, an explanation text, and two tags showing the
            /// skill's element and its target range.
            /// </summary>
            private CustomText          _title;
            private CustomText          _explanation;
            private LegacyUIRawImage[]      _tagBaseImage;      // タグ土台の画像
            private CustomText[]        _tagText;             // タグのテキスト
            private LegacyUIRawImage        _baseImage;         // 土台

            // タグ
            private enum TagNum : int
            {
                Element = 0,    // 属性
                Target,         // 当たり範囲
                Max
            };
            // コンストラクタ
            public SkillInfoExplanationItem(RectTransform parent, UnityEngine.Object commonTex, LegacyUICreator uiCreator)
            {
                // 土台
                _baseImage = LegacyUIUtil.CreateBaseImage(LegacyUIRawImage.ImageType.NinePatchClipRect, commonTex, uiCreator);
                _baseImage.SetParent(parent);
                _baseImage.SetAnchor(RectTransformAnchor.Top);
                _baseImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK_2);
                _baseImage.SetAlphaColor(0.5f);
                // The height is fixed at 156 and never changes, so long explanation text does not
                // grow the box.
                _baseImage.SetSize(478, 156);

                // タグの土台を设定
                _tagText = new CustomText[(int)TagNum.Max];
                _tagBaseImage = new LegacyUIRawImage[(int)TagNum.Max];
                for (int i = 0; i < _tagBaseImage.Length; i++)
                {
                    LegacyUIRawImage bi = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
                    bi.SetParent(_baseImage.GetRectTransform());
                    bi.SetAnchor(RectTransformAnchor.TopLeft);
                    bi.SetImage(commonTex);
                    // Every tag uses the same region of the shared texture and the same 16-pixel
                    // nine-patch borders, so only the color and the text differ between them.
                    bi.SetUVPixel(45, 45 + 154, 34, 34);
                    bi.SetNinePatchBorder(16, 16, 16, 16);
                    bi.SetColor(UIGlobal.TAG_COLOR);
                    bi.SetAlphaColor(0.25f);
                    bi.SetSize(98, 34);
                    // Tags sit 109 pixels apart (34 + 75), starting at x 64. Element is at (64,
                    // -38) and Target at (173, -38).
                    bi.SetPosition(64 + (34 + 75) * i, -38);
                    _tagBaseImage[i] = bi;
                }

                // タイトル
                _title = uiCreator.CreateClipRectText();
                _title.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
                _title.alignment = TextAnchor.MiddleLeft;
                _title.transform.SetParent(_baseImage.GetRectTransform(), false);
                _title.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
                _title.SetFontSize(20);
                _title.SetShadowEnabled(true);
                _title.SetShadowOffset(UIGlobal.SHADOW_OFFSET);
                _title.SetShadowColor(UIGlobal.SHADOW_COLOR);
                _title.text = "説明";
                _title.rectTransform.sizeDelta = new Vector2(0, 18 + 4);
                _title.SetPosition(1, 24);
                
                // 説明
                _explanation = uiCreator.CreateClipRectText();
                _explanation.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
                _explanation.alignment = TextAnchor.MiddleLeft;
                _explanation.transform.SetParent(_baseImage.GetRectTransform(), false);
                _explanation.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
                _explanation.SetFontSize(20);
                _explanation.lineSpacing = 1.3f;
                _explanation.SetShadowEnabled(true);
                _explanation.SetShadowOffset(UIGlobal.SHADOW_OFFSET);
                _explanation.SetShadowColor(UIGlobal.SHADOW_COLOR);
                // Room for about 3.3 lines at 26 pixels each, about 86 pixels in all.
                _explanation.rectTransform.sizeDelta = new Vector2(0, (18 + 8) * 3.3f);
                _explanation.SetPosition(16, -105);

                // タグテキストを作成
                for (int i = 0; i < _tagText.Length; i++)
                {
                    CustomText cText = uiCreator.CreateClipRectText();
                    cText.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
                    cText.alignment = TextAnchor.MiddleCenter;
                    cText.transform.SetParent(_baseImage.GetRectTransform(), false);
                    cText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
                    cText.SetFontSize(16);
                    cText.SetShadowEnabled(true);
                    cText.SetShadowOffset(UIGlobal.SHADOW_OFFSET);
                    cText.SetShadowColor(UIGlobal.SHADOW_COLOR);
                    cText.rectTransform.sizeDelta = new Vector2(0, 16);
                    // Each tag text is centered on the position of its tag base. This is why the
                    // bases must be created and placed before this loop.
                    cText.rectTransform.anchoredPosition = _tagBaseImage[i].GetPosition();
                    _tagText[i] = cText;
                }
            }

            // 表示設定
            public void SetActive(bool b)
            {
                _baseImage.SetActive(b);
            }

            // 位置設定
            public void SetPosition(float x, float y)
            {
                _baseImage.SetPosition(x, y);
            }
            
            // リストを作る
            public void SetData(UISkillListData data)
            {
                 // 説明
                _explanation.text = data.masterData.explanation;

                // スキルタイプ
                string str = string.Empty;
                switch (data.masterData.elementalType)
                {
                    case ElementalType.None:        // 無
                        str = "無属性";
                        break;
                    case ElementalType.Fire:        // 火
                        str = "火属性";
                        break;
                    case ElementalType.Water:       // 水
                        str = "水属性";
                        break;
                    case ElementalType.Earth:       // 土
                        str = "土属性";
                        break;
                    case ElementalType.Wind:        // 風
                        str = "風属性";
                        break;
                    case ElementalType.PrimaMateria:// プリマテリア
                        str = "霊属性";
                        break;
                    case ElementalType.Ether:       // エーテル
                        str = "神属性";
                        break;
                    // Element values without a case show "不明" instead of leaving an empty tag.
                    default:                        // 不明
                        str = "不明";
                        break;
                }
                // The element string goes into the first tag and the target-range string into the
                // second, reusing the same local variable.
                _tagText[(int)TagNum.Element].text = str;

                // 対象範囲
                switch (data.masterData.selectType)
                {
                    case SelectType.EnemySingle:        // 単体
                        str = "敵単体";
                        break;
                    case SelectType.EnemyOverall:    // 全体
                        str = "敵全体";
                        break;
                    case SelectType.FriendMy:    // 自分
                        str = "自分";
                        break;
                    case SelectType.FriendPartner:    // 「嫁」
                        // The label text is used exactly as written here.
                        str = "YOME";
                        break;
                    case SelectType.FriendOverall:    // 味方全体
                        str = "味方全体";
                        break;
                    case SelectType.Overall:    // 全体
                        str = "全体";
                        break;
                    // As with the element, unknown select types show "不明".
                    default:                            // 不明
                        str = "不明";
                        break;
                }
                _tagText[(int)TagNum.Target].text = str;
            }

            // 高さを取得
            public float GetHeight()
            {
                // Always the constructor's 156, because this box never resizes its base.
                return _baseImage.GetSize().y;
            }
        }
    }
}
