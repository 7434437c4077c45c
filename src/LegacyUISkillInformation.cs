/*
 * Shows the selected skill card in a right-anchored sliding window that holds a title and one
 * upper-left text block. SetSkillData writes the title and text. StartLevelUpAnimation tints the
 * text, and UpdateLevelUpAnimation must run every frame while the tint lasts so it can count the
 * time down and restore the colour.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// スキル詳細: the panel of the skill menu (SkillMenuMain) that shows the selected card: its
	/// level, attack, cost and explanation (Normal), or what levelling it up gives (LevelUp). A
	/// level-up plays a short highlight (StartLevelUpAnimation).
	/// </summary>
	public class LegacyUISkillInformation
	{
		public enum InfoType
		{
			Normal,
			LevelUp,
		}

		private const float LevelUpAnimationTime = 1.0f;

		private FieldMessageResource _message;
		private LegacyUIAnimationObjectNew _animObject;
		private LegacyUIMenuWindow _window;
		private CustomText _text;
		/// <summary>
		/// Seconds left on the level-up tint; zero or less means no tint is running.
		/// </summary>
		private float _levelUpTime;

		public LegacyUISkillInformation(UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator)
		{
			_message = message;
			_animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "SkillInformation");
			_animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight);
			_animObject.SetAnchor(RectTransformAnchor.TopRight);
			_animObject.SetActive(false);
			_window = new LegacyUIMenuWindow(_animObject.GetTransform(), uiCreator);
			_text = uiCreator.CreateText();
			_text.transform.SetParent(_window.GetRectTransform(), false);
			_text.alignment = TextAnchor.UpperLeft;
			_text.SetFontSize(24);
		}

		public void Destroy()
		{
			if (_animObject != null) {
				_animObject.Destroy();
				_animObject = null;
			}
		}

		public void Update()
		{
		}

		public void UpdateAnimation()
		{
		}

		/// <summary>
		/// Fills the panel. Normal: level (of the maximum), attack, cost and explanation. LevelUp:
		/// the level now and after the level-up, or that the maximum is reached.
		/// </summary>
		public void SetSkillData(InfoType infoType, UISkillListData skillData, MasterDatas masterDatas, Inventory inventory)
		{
			Message message = _message.skillMenuMessage;
			SkillData data = skillData.masterData;
			// skillData.uniqueData must not be null here, because an empty deck slot has no level
			// to show.
			int level = skillData.uniqueData.level;
			int levelMax = data.GetLevelMax(masterDatas.masterSkillLevelUpData);
			_window.SetTitle(data.name);
			string text;
			if (infoType == InfoType.LevelUp) {
				// For example, level 3 of a maximum of 5 puts 3, 4 and 5 into message 762, while
				// level 5 of 5 puts only 5 into message 763.
				text = level < levelMax
					? TextUtil.Replace(message.GetMessage(762), level.ToString(), (level + 1).ToString(), levelMax.ToString())
					: TextUtil.Replace(message.GetMessage(763), level.ToString());
			} else {
				text = TextUtil.Replace(message.GetMessage(761), level.ToString(), levelMax.ToString(), skillData.attack.ToString(), skillData.cost.ToString());
			}
			// In both modes the explanation follows on its own line.
			_text.text = text + "\n" + data.explanation;
		}

		public void StartLevelUpAnimation()
		{
			_levelUpTime = LevelUpAnimationTime;
			_text.color = UIGlobal.SELECT_COLOR;
		}

		//! 成長の強調を時間で戻す.
		public void UpdateLevelUpAnimation()
		{
			// This early return stops the colour from being reset every frame once the tint is
			// over.
			if (_levelUpTime <= 0f) {
				return;
			}
			// Starting from 1.0, the colour goes back on the first frame at which the summed frame
			// times reach one second.
			_levelUpTime -= Time.deltaTime;
			if (_levelUpTime <= 0f) {
				_text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			}
		}

		public void SetSize(float width, float height)
		{
			_animObject.SetSize(width, height);
			_window.SetSize(width, height);
			// The text is inset 48 in width and 96 in height, so a 480 x 400 panel gives a 432 x
			// 304 text box.
			_text.rectTransform.sizeDelta = new Vector2(width - 48f, height - 96f);
		}

		public Vector2 GetSize()
		{
			return _animObject.GetSize();
		}

		public void SetPosition(float x, float y)
		{
			_animObject.SetPosition(x, y);
		}

		public void SetActive(bool b)
		{
			_animObject.SetActive(b);
		}

		public bool IsActive()
		{
			return _animObject.IsActive();
		}

		public bool IsAnimation()
		{
			return _animObject.IsAnimation();
		}

		public void SetEnableControl(bool b)
		{
			_window.SetEnableControl(b);
		}

		public void StartOpenAnimation()
		{
			_animObject.StartOpenAnimation();
		}

		public void StartCloseAnimation()
		{
			_animObject.StartCloseAnimation();
		}
	}
}
