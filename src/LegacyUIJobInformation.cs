/*
 * Shows the selected job's rank, level, level cap and explanation in a window titled with the
 * job's name. The window and its text sit inside an animation object that slides in from the right
 * and starts inactive. The caller sizes and positions the panel, fills it with SetJobData, and
 * shows or hides it with the open and close animations. Destroy releases the animation object.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 役職詳細: the panel of the skill menu's job tab (SkillMenuMain) that shows the selected job:
	/// its rank, level and explanation.
	/// </summary>
	public class LegacyUIJobInformation
	{
		private FieldMessageResource _message;
		private LegacyUIAnimationObjectNew _animObject;
		private LegacyUIMenuWindow _window;
		private CustomText _text;

		public LegacyUIJobInformation(UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator)
		{
			_message = message;
			_animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "JobInformation");
			_animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight);
			_animObject.SetAnchor(RectTransformAnchor.TopRight);
			// Starts inactive, so nothing shows until the caller opens it.
			_animObject.SetActive(false);
			_window = new LegacyUIMenuWindow(_animObject.GetTransform(), uiCreator);
			_text = uiCreator.CreateText();
			_text.transform.SetParent(_window.GetRectTransform(), false);
			_text.alignment = TextAnchor.UpperLeft;
			_text.SetFontSize(24);
		}

		public void Destroy()
		{
			// Nulling the field makes a second Destroy call do nothing.
			if (_animObject != null) {
				_animObject.Destroy();
				_animObject = null;
			}
		}

		public void Update()
		{
		}

		//! 役職の名前, ランク, レベル, 説明.
		public void SetJobData(UIJobListData jobData, MasterDatas masterDatas)
		{
			_window.SetTitle(jobData.masterData.jobName);
			// TextUtil.Replace gets rank, current level and level cap, in that order, with the cap
			// taken from masterJobStatusData; the explanation follows on a new line.
			_text.text = TextUtil.Replace(_message.skillMenuMessage.GetMessage(771), jobData.masterData.rank.ToString(), jobData.level.ToString(), jobData.masterData.GetLevelMax(masterDatas.masterJobStatusData).ToString())
				+ "\n" + jobData.masterData.jobExplanation;
		}

		public void SetSize(float width, float height)
		{
			_animObject.SetSize(width, height);
			_window.SetSize(width, height);
			// The text is inset 48 across and 96 down from the panel size, so a 400x300 panel
			// gives a 352x204 text area.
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
