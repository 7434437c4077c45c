using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// One panel of the side panel, built from a SidePanelData: a column of buttons, a back button
	/// when the panel is not the root, and the leader's name when the data asks for it.
	/// Update hands a released button to the data's menu (OnPointerUpMenuButton, with the button's
	/// tag) and the back button to OnPointerUpMenuBackButton.
	/// </summary>
	public class ImproveUISidePanel : LegacyUIObjectBase
	{
		private const float ButtonSpace = 8f;

		private SidePanelData _data;
		private List<ImproveUISideMenuButton> _buttons = new List<ImproveUISideMenuButton>();
		private LegacyUIRawImageButton _backButton;
		private CustomText _statusText;
		//! What the screen decided (SetEnableControl) and what the field allows (TotalizedEnableStatedChanged).
		private bool _enableControl = true;
		private bool _totalizedEnable = true;

		public ImproveUISidePanel(Transform parent, SidePanelData data, LegacyUICreator uiCreator) : base(parent, "SidePanel")
		{
			_data = data;
			SetAnchor(RectTransformAnchor.Right);
			float y = 0f;
			if (data.isShowStatus)
			{
				_statusText = uiCreator.CreateText();
				_statusText.gameObject.name = "Status";
				_statusText.transform.SetParent(_rectTransform, false);
				_statusText.alignment = TextAnchor.MiddleCenter;
				_statusText.text = GetStatusText();
				_statusText.SetPosition(0f, y);
				y -= ImproveUISideMenuButton.Height + ButtonSpace;
			}
			for (int i = 0; i < data.buttons.Count; i++)
			{
				ImproveUISideMenuButton button = new ImproveUISideMenuButton(_rectTransform, data.buttons[i], uiCreator);
				button.SetPosition(0f, y);
				y -= ImproveUISideMenuButton.Height + ButtonSpace;
				_buttons.Add(button);
			}
			if (!data.isRoot)
			{
				_backButton = new LegacyUIRawImageButton(uiCreator);
				_backButton.gameObject.name = "SideMenuBackButton";
				_backButton.SetParent(_rectTransform);
				_backButton.SetSizeAndColliderSize(ImproveUISideMenuButton.Width, ImproveUISideMenuButton.Height);
				_backButton.SetText("<");
				_backButton.SetPosition(0f, y);
			}
			SetSize(ImproveUISideMenuButton.Width, -y);
		}

		private static string GetStatusText()
		{
			CharacterData leader = GlobalData.saveData.GetLeader();
			if (leader == null)
			{
				return "";
			}
			return leader.name;
		}

		public SidePanelData GetData()
		{
			return _data;
		}

		public void Update()
		{
			if (!IsActive() || !_enableControl || !_totalizedEnable)
			{
				return;
			}
			for (int i = 0; i < _buttons.Count; i++)
			{
				if (_buttons[i].GetEnableControl() && _buttons[i].GetPushedFlag())
				{
					_data.menu.OnPointerUpMenuButton(this, _buttons[i].tag);
					return;
				}
			}
			if (_backButton != null && _backButton.GetEnableControl() && _backButton.GetPushedFlag())
			{
				_data.menu.OnPointerUpMenuBackButton(true);
			}
		}

		public ImproveUISideMenuButton GetMenuButton(int tag)
		{
			for (int i = 0; i < _buttons.Count; i++)
			{
				if (_buttons[i].tag == tag)
				{
					return _buttons[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Marks the button of the tag as the selected one (the screen's current page).
		/// </summary>
		public void SelectButton(int tag)
		{
			for (int i = 0; i < _buttons.Count; i++)
			{
				_buttons[i].SetSelected(_buttons[i].tag == tag);
			}
		}

		/// <summary>
		/// Enables or disables every button (and the back button) for the screen's own reasons.
		/// </summary>
		public override void SetEnableControl(bool enable)
		{
			_enableControl = enable;
			for (int i = 0; i < _buttons.Count; i++)
			{
				_buttons[i].SetEanbleControl(enable);
			}
			if (_backButton != null)
			{
				_backButton.SetEnableControlReserve(enable);
			}
		}

		/// <summary>
		/// Whether the field lets the panel be operated at all; kept apart from SetEnableControl.
		/// </summary>
		public void TotalizedEnableStatedChanged(bool enable)
		{
			_totalizedEnable = enable;
			for (int i = 0; i < _buttons.Count; i++)
			{
				_buttons[i].SetTotalizedEnableControl(enable);
			}
			if (_backButton != null)
			{
				_backButton.SetEnableControl(enable);
			}
		}

		public override void Destroy()
		{
			for (int i = 0; i < _buttons.Count; i++)
			{
				_buttons[i].Destroy();
			}
			_buttons.Clear();
			if (_backButton != null)
			{
				_backButton.Destroy();
				_backButton = null;
			}
			base.Destroy();
		}
	}
}
