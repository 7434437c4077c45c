/*
 * Builds one centred nine-patch button per choice string under a new root object, then polls the
 * buttons each frame. The first pushed button in index order sets the result.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The choices a script offers the player: one button a choice, stacked in the middle of the
	/// screen. A press records the choice (getResult, from 0; -1 until then) and suspends the window,
	/// which ends ScriptChoicesMenuMain.
	/// </summary>
	public class UIScriptChoices : UIBase
	{
		private const float BUTTON_WIDTH = 480f;
		private const float BUTTON_HEIGHT = 64f;
		private const float BUTTON_SPACE = 16f;

		private string[] choices;
		private GameObject root;
		private List<LegacyUIRawImageButton> buttons = new List<LegacyUIRawImageButton>();
		/// <summary>
		/// Stays -1 until updateNormal sees a press.
		/// </summary>
		private int result = -1;

		public UIScriptChoices(UICanvas _uiCanvas, string[] _choices) : base(_uiCanvas)
		{
			choices = _choices;
		}

		//! 選んだ番号 (0から). 選ぶまでは-1.
		public int getResult()
		{
			return result;
		}

		protected override void createObjects()
		{
			root = new GameObject("ScriptChoices");
			RectTransform rootTransform = root.AddComponent<RectTransform>();
			rootTransform.SetParent(uiCanvas.canvasTransform, false);
			UnityEngine.Object uiResource = UIResource.getResource(UIPreset.GetCommonTexture());
			// Offset of the first button so that the stack is centred on 0. Three choices give 80,
			// with rows at 80, 0 and -80; one choice gives 0.
			float top = (choices.Length - 1) * (BUTTON_HEIGHT + BUTTON_SPACE) / 2f;
			for (int i = 0; i < choices.Length; i++)
			{
				LegacyUIRawImageButton button = new LegacyUIRawImageButton(LegacyUIRawImage.ImageType.NinePatch, null);
				button.gameObject.name = "Choice" + i;
				button.SetParent(rootTransform);
				button.SetAnchor(RectTransformAnchor.Center);
				button.baseImage.SetImage(uiResource);
				button.baseImage.SetUVPixel(584, 400, 56, 48);
				button.baseImage.SetNinePatchBorder(24.0f, 0.0f, 24.0f, 0.0f);
				button.SetSizeAndColliderSize(BUTTON_WIDTH, BUTTON_HEIGHT);
				button.SetFontSize(28);
				button.SetText(choices[i]);
				// Each row sits one button height plus the gap, 80 units, from the previous row.
				button.SetPosition(0f, top - i * (BUTTON_HEIGHT + BUTTON_SPACE));
				buttons.Add(button);
			}
		}

		/// <summary>
		/// The buttons are destroyed before their shared root, and the list is cleared so that a
		/// later createObjects starts empty.
		/// </summary>
		protected override void destroyObjects()
		{
			for (int i = 0; i < buttons.Count; i++)
			{
				buttons[i].Destroy();
			}
			buttons.Clear();
			UnityEngine.Object.DestroyImmediate(root);
			root = null;
		}

		protected override void showObjects(bool visible)
		{
			if (root != null)
			{
				root.SetActive(visible);
			}
		}

		protected override void updateNormal()
		{
			for (int i = 0; i < buttons.Count; i++)
			{
				if (buttons[i].GetPushedFlag())
				{
					SoundManager.PlaySE(1004);
					result = i;
					// Returning at once ignores any other button pushed in the same frame.
					setSuspend();
					return;
				}
			}
		}
	}
}
