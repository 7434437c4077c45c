/*
 * Shows the box's prize list in a sliding window. UpdateItemList grows a pool of text lines on
 * demand, reuses them on later calls and hides the surplus, so the pool never shrinks. Update
 * polls the window's reset button and invokes the callback. Enable control follows the same
 * two-layer rule as the information window, applied here to the whole menu window.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ボックスガチャの景品一覧: one line per prize of the box ("name xN  left/max"), the box's title
	/// and explanation, and the reset button, slid in from the left.
	/// </summary>
	public class LegacyUIBoxGachaRewardItemList
	{
		public const int Width = 488;
		public const int Height = 636;
		const float LineHeight = 30f;
		/// <summary>
		/// The window holds one button, so the reset button is index 0.
		/// </summary>
		const int ButtonIndexReset = 0;

		public delegate void OnPointerUpResetCallBack();
		public OnPointerUpResetCallBack pointerUpResetCallBack;

		LegacyUIAnimationObjectNew _animObject;
		LegacyUIMenuWindow _window;
		CustomText _explanationText;
		List<CustomText> _lines = new List<CustomText>();
		LegacyUICreator _uiCreator;
		FieldMessageResource _message;
		bool _enableControl = true;

		public LegacyUIBoxGachaRewardItemList(UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator)
		{
			_message = message;
			_uiCreator = uiCreator;
			_animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "BoxGachaRewardItemList");
			_animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromLeft);
			_animObject.SetAnchor(RectTransformAnchor.BottomLeft);
			_animObject.SetActive(false);

			_window = new LegacyUIMenuWindow(_animObject.GetTransform(), uiCreator);
			_window.SetSize(Width, Height);
			// The button must be created before SetButton and GetButton can use index 0.
			_window.CreateButtons(1);
			_window.SetButton(ButtonIndexReset, LegacyUIMenuWindow.ButtonType.Normal, message.boxGachaMenuMessage.GetMessage(112));

			// The explanation sits 80 units below the top edge: a Height of 636 gives y = 318 - 80
			// = 238.
			_explanationText = CreateLine(Height * 0.5f - 80f);
			_animObject.SetSize(Width, Height);
		}

		CustomText CreateLine(float y)
		{
			CustomText text = _uiCreator.CreateText();
			// Lines are attached to the animated root, so they slide with the window.
			text.transform.SetParent(_animObject.GetTransform(), false);
			text.alignment = TextAnchor.MiddleLeft;
			text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			text.SetFontSize(22);
			text.rectTransform.sizeDelta = new Vector2(Width - 48, LineHeight);
			text.SetPosition(0f, y);
			return text;
		}

		public void Destroy()
		{
			if (_animObject != null)
			{
				_animObject.Destroy();
				_animObject = null;
			}
		}

		public void Update()
		{
			// Fires on every frame the pushed flag reads true, and does nothing when no callback
			// is set.
			if (_window.GetButton(ButtonIndexReset).GetPushedFlag())
			{
				if (pointerUpResetCallBack != null)
				{
					pointerUpResetCallBack();
				}
			}
		}

		public void UpdateAnimation()
		{
			_animObject.UpdateAnimation(Time.deltaTime);
		}

		public void UpdateItemList(UIBoxGachaRewardItemDataList list)
		{
			for (int i = 0; i < list.items.Count; i++)
			{
				if (i >= _lines.Count)
				{
					// Line i sits at y = 318 - 120 - 30i, e.g. the third line (i = 2) at y = 138.
					_lines.Add(CreateLine(Height * 0.5f - 120f - i * LineHeight));
				}
				UIBoxGachaRewardItemDataList.Item item = list.items[i];
				// A prize without item data is treated as gold and shown as its zell amount
				// followed by " G".
				string name = item.itemData != null ? item.itemData.name + " x" + item.boxGachaItem.itemNum : TextUtil.GetNumberTextWithComma(item.boxGachaItem.zell) + " G";
				_lines[i].text = name + "  " + item.stack + "/" + item.maxStack;
				_lines[i].SetActive(true);
			}
			// Surplus lines left over from a longer earlier list are hidden, not destroyed.
			for (int i = list.items.Count; i < _lines.Count; i++)
			{
				_lines[i].SetActive(false);
			}
		}

		public void SetTitle(string title)
		{
			_window.SetTitle(title);
		}

		public void SetExplanation(string explanation)
		{
			_explanationText.text = explanation;
		}

		public void SetActiveResetButton(bool active)
		{
			_window.GetButton(ButtonIndexReset).SetActive(active);
		}

		public void SetResetButtonEnabled(bool enabled)
		{
			_window.GetButton(ButtonIndexReset).SetEnableControlReserve(enabled);
			_window.GetButton(ButtonIndexReset).SetEnableControlColor(enabled);
		}

		public void SetPosition(float x, float y)
		{
			_animObject.SetPosition(x, y);
		}

		public Vector2 GetSize()
		{
			return _animObject.GetSize();
		}

		public void SetEnableControl(bool b)
		{
			_enableControl = b;
			_window.SetEnableControl(b);
		}

		public void TotalizedEnableStatedChanged(bool enable)
		{
			if (enable)
			{
				// An outer enable only restores what SetEnableControl last recorded, while an
				// outer disable always takes effect.
				enable = _enableControl;
			}
			_window.SetEnableControl(enable);
		}

		public void StartOpenAnimation()
		{
			_animObject.StartOpenAnimation();
			SetEnableControl(true);
		}

		public void StartCloseAnimation()
		{
			_animObject.StartCloseAnimation();
			SetEnableControl(false);
		}

		public bool IsAnimation()
		{
			return _animObject.IsAnimation();
		}
	}
}
