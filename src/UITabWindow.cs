/*
 * Creates a translucent panel under its own GameObject, with a row of up to five tab buttons along
 * its top, all cut from the same texture. InitTab sets how many tabs show and picks nine-patch
 * slices by position, so the row reads as one rounded strip. SetTab assigns labels and optional
 * tag values. Selection is shown by colour only; the caller polls GetPushedTab or GetPushedTag and
 * then calls SelectTab. InitTab does not lay out, so SetSize, SetPosition or
 * CalledChangedScreenSize must follow it for the tabs to get their width and place.
 */
using System;
using UnityEngine;

namespace Briletro
{
	public class UITabWindow
	{
		public UITabWindow(Transform parent, LegacyUICreator uiCreator)
		{
			this._uiCreator = uiCreator;
			this._gameObject = new GameObject("TabWindow");
			this._gameObject.transform.SetParent(parent, false);
			this._rectTransform = this._gameObject.AddComponent<RectTransform>();
			UnityEngine.Object resource = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);
			this._baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, this._uiCreator);
			this._baseImage.SetParent(this._rectTransform);
			this._baseImage.SetImage(resource);
			this._baseImage.SetUVPixel(0, 0, 56, 56);
			this._baseImage.SetNinePatchBorder(27f, 27f, 27f, 27f);
			this._baseImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK);
			this._baseImage.SetAlphaColor(0.75f);
			this.LocateObjects();
		}

		public void Destroy()
		{
			if (this._gameObject != null)
			{
				UnityEngine.Object.DestroyImmediate(this._gameObject);
				this._gameObject = null;
			}
		}

		public void InitTab(int num)
		{
			// Buttons are created lazily, only for slots beyond the previous count that are still
			// empty, and reused afterwards.
			if (num > this._visibleTabNum)
			{
				for (int i = this._visibleTabNum; i < num; i++)
				{
					if (this._tabButtons[i] == null)
					{
						this._tabButtons[i] = this.CreateTab();
					}
				}
			}
			for (int j = 0; j < num; j++)
			{
				LegacyUIRawImageButton legacyUIRawImageButton = this._tabButtons[j];
				legacyUIRawImageButton.SetActive(true);
				// A single tab takes the top half of the frame, with both corners rounded. The
				// first tab takes the left corner, the last the right, and middle tabs a 2-pixel
				// strip that stretches flat.
				if (num == 1)
				{
					legacyUIRawImageButton.baseImage.SetUVPixel(0, 0, 56, 28);
					legacyUIRawImageButton.baseImage.SetNinePatchBorder(27f, 26f, 27f, 1f);
				}
				else if (j == 0)
				{
					legacyUIRawImageButton.baseImage.SetUVPixel(0, 0, 28, 28);
					legacyUIRawImageButton.baseImage.SetNinePatchBorder(26f, 26f, 1f, 1f);
				}
				else if (j == num - 1)
				{
					legacyUIRawImageButton.baseImage.SetUVPixel(28, 0, 28, 28);
					legacyUIRawImageButton.baseImage.SetNinePatchBorder(1f, 26f, 26f, 1f);
				}
				else
				{
					legacyUIRawImageButton.baseImage.SetUVPixel(27, 0, 2, 28);
					legacyUIRawImageButton.baseImage.SetNinePatchBorder(1f, 26f, 1f, 1f);
				}
				// Every visible tab is reset to the unselected colour. _selectTabIndex is kept, so
				// SelectTab is needed to highlight one again.
				this.DeselectButton(j);
			}
			// Surplus buttons are hidden rather than destroyed, so a later InitTab can reuse them.
			for (int k = num; k < this._tabButtons.Length; k++)
			{
				if (this._tabButtons[k] != null)
				{
					this._tabButtons[k].SetActive(false);
				}
			}
			this._visibleTabNum = num;
		}

		public void SetTab(int index, string text)
		{
			this._tabButtons[index].SetText(text);
		}

		public void SetTab(int index, int tag, string text)
		{
			this._tabButtons[index].SetText(text);
			this._tabTags[index] = tag;
		}

		public RectTransform GetRectTransform()
		{
			return this._rectTransform;
		}

		public void SetEnableControl(bool b)
		{
		}

		public void TotalizedEnableStatedChanged(bool b)
		{
		}

		public bool IsActive()
		{
			return this._gameObject.activeSelf;
		}

		public void SetPosition(float x, float y)
		{
			this._rectTransform.anchoredPosition = new Vector2(x, y);
			this.LocateObjects();
		}

		public void SetSize(float width, float height)
		{
			this._rectTransform.sizeDelta = new Vector2(width, height);
			this._baseImage.SetSize(width, height);
			this.LocateObjects();
		}

		public Vector2 GetSize()
		{
			return this._rectTransform.sizeDelta;
		}

		public void CalledChangedScreenSize()
		{
			this.LocateObjects();
		}

		public int GetPushedTab()
		{
			int result = -1;
			// With fewer than two tabs, pushes are ignored and -1 is returned. Otherwise the
			// lowest pushed index wins.
			if (this._visibleTabNum >= 2)
			{
				for (int i = 0; i < this._visibleTabNum; i++)
				{
					if (this._tabButtons[i].GetPushedFlag())
					{
						result = i;
						break;
					}
				}
			}
			return result;
		}

		public int GetPushedTag()
		{
			// Tabs labelled through SetTab(index, text) keep the tag they already hold, which is 0
			// unless set earlier.
			int result = -1;
			if (this._visibleTabNum >= 2)
			{
				for (int i = 0; i < this._visibleTabNum; i++)
				{
					if (this._tabButtons[i].GetPushedFlag())
					{
						result = this._tabTags[i];
						break;
					}
				}
			}
			return result;
		}

		public void SelectTab(int selectIndex)
		{
			// Unhighlights the previous tab first; the index starts at 0.
			this.DeselectButton(this._selectTabIndex);
			this.SelectButton(selectIndex);
			this._selectTabIndex = selectIndex;
		}

		public void SelectTabByTag(int tag)
		{
			// Searches all five tag slots, hidden ones included, and selects the first match. With
			// no match the selection is left unchanged.
			for (int i = 0; i < this._tabTags.Length; i++)
			{
				if (this._tabTags[i] == tag)
				{
					this.SelectTab(i);
					break;
				}
			}
		}

		public int GetSelectTab()
		{
			// Returns the selected tab's tag, not its index.
			return this._tabTags[this._selectTabIndex];
		}

		private LegacyUIRawImageButton CreateTab()
		{
			UnityEngine.Object resource = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);
			LegacyUIRawImageButton legacyUIRawImageButton = new LegacyUIRawImageButton(this._uiCreator);
			legacyUIRawImageButton.SetParent(this._rectTransform);
			legacyUIRawImageButton.SetAnchor(RectTransformAnchor.Top);
			legacyUIRawImageButton.baseImage.SetImage(resource);
			legacyUIRawImageButton.baseImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK);
			legacyUIRawImageButton.baseImage.SetAlphaColor(0.75f);
			legacyUIRawImageButton.SetTextShadowEnabled(true);
			legacyUIRawImageButton.SetTextShadowColor(UIGlobal.SHADOW_COLOR);
			legacyUIRawImageButton.SetTextShadowOffset(UIGlobal.SHADOW_OFFSET);
			legacyUIRawImageButton.SetTextColor(UIGlobal.IMAGE_COLOR_WHITE);
			legacyUIRawImageButton.SetFontSize(20);
			legacyUIRawImageButton.SetPriority(-5f);
			return legacyUIRawImageButton;
		}

		private void LocateObjects()
		{
			// The width is shared equally; Max(..., 1) avoids dividing by zero before any tabs
			// exist. For example, 600 wide with 3 tabs gives 200 each.
			float width = this._rectTransform.sizeDelta.x / (float)Mathf.Max(this._visibleTabNum, 1);
			for (int i = 0; i < this._visibleTabNum; i++)
			{
				LegacyUIRawImageButton legacyUIRawImageButton = this._tabButtons[i];
				legacyUIRawImageButton.SetSize(width, 64f);
				legacyUIRawImageButton.SetColliderSize(width, 64f);
				// Tabs run left to right from the body's left edge. With 600 wide and 3 tabs,
				// centres fall at -200, 0 and 200. The y of -32 puts each tab's top on the top
				// anchor.
				legacyUIRawImageButton.SetPosition(-this._baseImage.GetSize().x * 0.5f + legacyUIRawImageButton.GetSize().x * 0.5f + (float)i * width, -legacyUIRawImageButton.GetSize().y * 0.5f);
			}
		}

		private void DeselectButton(int deselectIndex)
		{
			this._tabButtons[deselectIndex].baseImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK);
			this._tabButtons[deselectIndex].baseImage.SetAlphaColor(0.75f);
		}

		private void SelectButton(int selectIndex)
		{
			this._tabButtons[selectIndex].baseImage.SetColor(UIGlobal.IMAGE_COLOR_ORANGE);
			this._tabButtons[selectIndex].baseImage.SetAlphaColor(0.75f);
		}

		public float FotterHeight = 50f;

		private LegacyUICreator _uiCreator;

		private GameObject _gameObject;

		private RectTransform _rectTransform;

		private LegacyUIRawImage _baseImage;

		private const int TabMax = 5;

		private const float TabHeight = 64f;

		/// <summary>
		/// Sized to TabMax; _tabTags uses the same indices.
		/// </summary>
		private LegacyUIRawImageButton[] _tabButtons = new LegacyUIRawImageButton[5];

		private int[] _tabTags = new int[5];

		private int _visibleTabNum;

		/// <summary>
		/// Index into _tabButtons, not a tag.
		/// </summary>
		private int _selectTabIndex;
	}
}
