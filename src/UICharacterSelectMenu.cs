/*
 * Builds a column of party-member buttons under a root that starts inactive and appears only after
 * StartOpenAnimation. SetPartyMemberCount rebuilds every button from the save data each time it is
 * called. The enable state is the AND of two separately kept flags, and ApplyEnable pushes it to
 * every button whenever either flag or the button list changes. GetPushedIndex polls the buttons'
 * pushed flags and reports the first one set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// キャラクタ選択メニュー: the status menu's column of buttons, one for each party member (player
	/// first), named after the member. The screen reads the member pushed this frame with
	/// GetPushedIndex. A button takes a push only while both the screen's enable
	/// (SetEnableControl) and the global one (TotalizedEnableStatedChanged) are on.
	/// </summary>
	public class UICharacterSelectMenu
	{
		private const float BUTTON_WIDTH = 200f;
		private const float BUTTON_HEIGHT = 54f;
		private const float BUTTON_SPACE = 8f;

		private GameObject _root;
		private RectTransform _rootTransform;
		private StatusMenuContext _menuContext;
		private LegacyUICreator _uiCreator;
		private List<LegacyUIRawImageButton> _buttons = new List<LegacyUIRawImageButton>();
		private bool _enableControl = true;
		private bool _totalizedEnable = true;

		public UICharacterSelectMenu(Transform parent, StatusMenuContext menuContext, LegacyUICreator uiCreator)
		{
			_menuContext = menuContext;
			_uiCreator = uiCreator;
			_root = new GameObject("UICharacterSelectMenu");
			_rootTransform = _root.AddComponent<RectTransform>();
			_rootTransform.SetParent(parent, false);
			_root.SetActive(false);
		}

		//! パーティメンバーの数だけボタンを作る(名前はセーブデータのキャラクタ).
		public void SetPartyMemberCount(SaveData saveData)
		{
			// The old buttons are destroyed first, so repeated calls never stack buttons.
			DestroyButtons();
			int count = saveData.GetPartyMemberCount();
			Object texture = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);
			for (int i = 0; i < count; i++)
			{
				LegacyUIRawImageButton button = new LegacyUIRawImageButton(_uiCreator);
				button.gameObject.name = "Member" + i;
				button.SetParent(_rootTransform);
				button.baseImage.SetImage(texture);
				// A 40x40 pixel region of the texture with 19-pixel borders is stretched as a
				// nine-patch over the 200x54 button.
				button.baseImage.SetUVPixel(270, 252, 40, 40);
				button.baseImage.SetNinePatchBorder(19f, 19f, 19f, 19f);
				button.baseImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK);
				button.baseImage.SetAlphaColor(0.75f);
				button.SetSizeAndColliderSize(BUTTON_WIDTH, BUTTON_HEIGHT);
				// Each row steps down by BUTTON_HEIGHT + BUTTON_SPACE = 62, so member 2 sits at y
				// = -124.
				button.SetPosition(0f, -i * (BUTTON_HEIGHT + BUTTON_SPACE));
				button.SetFontSize(22);
				button.SetTextColor(UIGlobal.IMAGE_COLOR_WHITE);
				CharacterData data = saveData.GetCharacterData(saveData.GetPartyMemberId(i));
				// A member with no character data gets a blank label rather than null.
				button.SetText(data != null ? data.name : string.Empty);
				_buttons.Add(button);
			}
			// New buttons take the current enable state, so a rebuild made while disabled keeps
			// them disabled.
			ApplyEnable();
		}

		//! 開く(出す).
		public void StartOpenAnimation()
		{
			_root.SetActive(true);
		}

		public void SetPosition(float x, float y)
		{
			_rootTransform.anchoredPosition = new Vector2(x, y);
		}

		public void SetEnableControl(bool enable)
		{
			_enableControl = enable;
			ApplyEnable();
		}

		public void TotalizedEnableStatedChanged(bool enable)
		{
			_totalizedEnable = enable;
			ApplyEnable();
		}

		//! このフレームに押されたメンバーの番号(パーティの並び). 無ければ-1.
		public int GetPushedIndex()
		{
			for (int i = 0; i < _buttons.Count; i++)
			{
				// The lowest index wins if more than one button reports a push in the same frame.
				if (_buttons[i].GetPushedFlag())
				{
					return i;
				}
			}
			return -1;
		}

		public void Destroy()
		{
			DestroyButtons();
			if (_root != null)
			{
				Object.Destroy(_root);
				_root = null;
			}
		}

		private void DestroyButtons()
		{
			foreach (LegacyUIRawImageButton button in _buttons)
			{
				button.Destroy();
			}
			_buttons.Clear();
		}

		private void ApplyEnable()
		{
			foreach (LegacyUIRawImageButton button in _buttons)
			{
				// Both flags must be true; either one turning false disables every button.
				button.SetEnableControl(_enableControl && _totalizedEnable);
			}
		}
	}
}
