/*
 * Builds a framed box that shows a skill's level against its cap, plus its ready, cast and cool
 * times. The constructor places four title-value pairs on a nine-patch base: the level in the left
 * column and the three times stacked in the right. SetData fills the value texts from the skill
 * data. The box is moved as one unit through its base image.
 */
using UnityEngine;

namespace Briletro
{
    public class UISkillDetailParam
    {
		const float Width = 365f;
		const float Height = 90f;

		/// <summary>
		/// Parent of every text, so moving it moves the whole box.
		/// </summary>
		LegacyUIRawImage _baseImage = null;
		UISkillParamItem _level = null;
		UISkillParamItem _readyTime = null;
		UISkillParamItem _castTime = null;
		UISkillParamItem _coolTime = null;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
		public UISkillDetailParam(RectTransform parent, LegacyUICreator uiCreator)
        {
            var blueFrameImage = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);
			this._baseImage = LegacyUIUtil.CreateBaseImage(LegacyUIRawImage.ImageType.NinePatch, blueFrameImage, uiCreator);
			this._baseImage.SetParent(parent);
            this._baseImage.SetAnchor(RectTransformAnchor.Top);
            this._baseImage.SetSize(Width, Height);

			this._level = new UISkillParamItem(this._baseImage.GetRectTransform(), "Lv.", uiCreator);
			this._readyTime = new UISkillParamItem(this._baseImage.GetRectTransform(), "レディ", uiCreator);
			this._castTime = new UISkillParamItem(this._baseImage.GetRectTransform(), "キャスト", uiCreator);
			this._coolTime = new UISkillParamItem(this._baseImage.GetRectTransform(), "クール", uiCreator);

			// Rows are 22 pixels apart, and the right column starts at x 189.
			this._level.SetPosition(10, -22);
			this._readyTime.SetPosition(189, -22);
			this._castTime.SetPosition(189, -44);
			this._coolTime.SetPosition(189, -66);
        }

		/// <summary>
		/// 破棄。
		/// </summary>
		public void Destroy()
        {
			if (this._baseImage != null)
			{
				this._baseImage.Destroy();
				this._baseImage = null;
			}
        }

		/// <summary>
		/// 設定。
		/// </summary>
        public void SetPosition(float x, float y)
        {
            this._baseImage.SetPosition(x, y);
        }

		/// <summary>
		/// 設定。
		/// </summary>
        public void SetCurrentCharacterStatus(CharacterStatus status)
		{
		}

		/// <summary>
		/// 設定。
		/// </summary>
		public void SetData(UISkillListData data, int lvMax)
		{
			// With no unique data, the level pair is hidden rather than shown blank. Example:
			// level 3 with a cap of 10 shows "3/10".
			if (data.uniqueData != null)
			{
				this._level.title.SetActive(true);
				this._level.value.text = data.uniqueData.level + "/" + lvMax;
				this._level.value.SetActive(true);
			}
			else
			{
				this._level.title.SetActive(false);
				this._level.value.SetActive(false);
			}

			// Milliseconds are shown as seconds with up to two decimals. For example 1250 ms shows as 1.25.
			this._readyTime.value.text = (data.masterData.readyMsTime / 1000f).ToString("0.##");
			this._castTime.value.text = (data.masterData.castMsTime / 1000f).ToString("0.##");
			this._coolTime.value.text = (data.masterData.cooldownMsTime / 1000f).ToString("0.##");
		}

		/// <summary>
		/// Title and value texts for one row. The title is left aligned and the value right
		/// aligned.
		/// </summary>
		private class UISkillParamItem
		{
			public CustomText title = null;
			public CustomText value = null;

			public UISkillParamItem(RectTransform parent, string titleStr, LegacyUICreator uiCreator)
			{
				this.title = uiCreator.CreateClipRectText();
                this.title.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
				this.title.alignment = TextAnchor.MiddleLeft;
				this.title.transform.SetParent(parent, false);
				this.title.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				this.title.SetFontSize(20);
				this.title.text = titleStr;

				this.value = uiCreator.CreateClipRectText();
                this.value.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
				this.value.alignment = TextAnchor.MiddleRight;
				this.value.transform.SetParent(parent, false);
				this.value.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				this.value.SetFontSize(20);
			}

			public void SetPosition(float x, float y)
			{
				this.title.SetPosition(x, y);
				// The value sits 164 pixels to the right of its title, so the values in each
				// column line up.
				this.value.SetPosition(x + 164f, y);
			}
		}
    }
}
