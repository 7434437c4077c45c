/*
 * Builds a framed window inside an animation object that slides in from the right, then stacks
 * text lines and buttons downward, starting 60 units below its top. Each line takes 30 units and
 * each button 34, both 40 narrower than the panel and inset 20 from its left edge. Opening turns
 * input on for the window and every button; closing turns it off and ends the close at once. Clear
 * removes all the contents and resets the stacking, so subclasses can rebuild them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The status menu's plain panels (status, parts, lists): a framed window that slides in and
	/// out, with text lines and named buttons stacked from its top. Input follows the open state:
	/// on when the panel opens, off when it closes.
	/// </summary>
	public class StatusMenuPanel
	{
		/// <summary>
		/// Height of one text line and of one button; buttons add a 4-unit gap below.
		/// </summary>
		public const float LineHeight = 30f;

		protected LegacyUICreator _uiCreator;
		protected LegacyUIAnimationObjectNew _animObject;
		protected LegacyUIMenuWindow _window;

		private List<CustomText> _lines = new List<CustomText>();
		private List<LegacyUIRawImageButton> _buttons = new List<LegacyUIRawImageButton>();
		/// <summary>
		/// Distance from the panel top where the next line or button goes; each line and button
		/// pushes it down.
		/// </summary>
		private float _top = 60f;

		public StatusMenuPanel(Transform parent, string name, string title, float width, float height, LegacyUICreator uiCreator)
		{
			_uiCreator = uiCreator;
			_animObject = new LegacyUIAnimationObjectNew(parent, name);
			_animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight);
			_animObject.SetActive(false);
			_window = new LegacyUIMenuWindow(_animObject.GetTransform(), uiCreator);
			_window.SetTitle(title);
			SetSize(width, height);
		}

		public virtual void Destroy()
		{
			if (_animObject != null)
			{
				_animObject.Destroy();
				_animObject = null;
			}
		}

		public void SetTitle(string title)
		{
			_window.SetTitle(title);
		}

		public void SetSize(float width, float height)
		{
			_animObject.SetSize(width, height);
			_window.SetSize(width, height);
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
			return _animObject != null && _animObject.IsActive();
		}

		public void SetActive(bool active)
		{
			_animObject.SetActive(active);
		}

		public bool IsAnimation()
		{
			return _animObject.IsAnimation();
		}

		public void StartOpenAnimation()
		{
			_animObject.StartOpenAnimation();
			// Input follows the open state, so a panel that is opening already takes presses.
			TotalizedEnableStatedChanged(true);
		}

		public void StartCloseAnimation()
		{
			_animObject.StartCloseAnimation();
			TotalizedEnableStatedChanged(false);
			// The close animation is started, then the panel is closed at once, so it stops being
			// active in the same call.
			_animObject.CloseImmediate();
		}

		public virtual void SetEnableControl(bool enable)
		{
			_window.SetEnableControl(enable);
			foreach (LegacyUIRawImageButton button in _buttons)
			{
				button.SetEnableControl(enable);
			}
		}

		public void TotalizedEnableStatedChanged(bool enable)
		{
			SetEnableControl(enable);
		}

		//! 文字と釦を全部消す.
		protected void Clear()
		{
			foreach (CustomText line in _lines)
			{
				// Destroyed immediately so the old lines are gone before any new ones are added on
				// the same frame.
				Object.DestroyImmediate(line.gameObject);
			}
			_lines.Clear();
			foreach (LegacyUIRawImageButton button in _buttons)
			{
				button.Destroy();
			}
			_buttons.Clear();
			// Back to the first row, matching the start value in the field.
			_top = 60f;
		}

		//! 一行足す.
		protected CustomText AddLine(string text)
		{
			CustomText line = _uiCreator.CreateClipRectText();
			line.rectTransform.SetParent(_window.GetRectTransform(), false);
			line.rectTransform.SetAnchor(RectTransformAnchor.TOP_LEFT);
			line.alignment = TextAnchor.MiddleLeft;
			line.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			line.SetFontSize(22);
			line.rectTransform.sizeDelta = new Vector2(GetSize().x - 40f, LineHeight);
			// x is 20 plus half the inner width: for a 400-wide panel, the width is 360 and x is
			// 200; y is negative because it counts down from the top anchor.
			line.rectTransform.anchoredPosition = new Vector2(20f + (GetSize().x - 40f) * 0.5f, -_top);
			line.text = text;
			_lines.Add(line);
			_top += LineHeight;
			return line;
		}

		//! 名前つきの釦を一つ足す (入力スクリプトは名前で押す).
		protected LegacyUIRawImageButton AddButton(string name, string text)
		{
			LegacyUIRawImageButton button = new LegacyUIRawImageButton(_uiCreator);
			button.gameObject.name = name;
			button.SetParent(_window.GetRectTransform());
			button.SetAnchor(RectTransformAnchor.TOP_LEFT);
			button.SetSize(GetSize().x - 40f, LineHeight);
			button.SetColliderSize(GetSize().x - 40f, LineHeight);
			button.SetFontSize(20);
			button.SetText(text);
			button.SetPosition(20f + (GetSize().x - 40f) * 0.5f, -_top);
			_buttons.Add(button);
			// Example: from a top of 60, a button sits at 60 and the next item at 94.
			_top += LineHeight + 4f;
			return button;
		}

		protected int GetButtonCount()
		{
			return _buttons.Count;
		}

		protected LegacyUIRawImageButton GetButton(int index)
		{
			return _buttons[index];
		}

		//! このフレームに押された釦の番号 (無ければ -1).
		protected int GetPushedButtonIndex()
		{
			// If several buttons were pushed in one frame, the first in adding order wins.
			for (int i = 0; i < _buttons.Count; i++)
			{
				if (_buttons[i].GetPushedFlag())
				{
					return i;
				}
			}
			return -1;
		}
	}
}
