/*
 * Builds a collapsible translucent panel from nine-patch regions of one shared texture: a body, a
 * header strip, a resize handle at the bottom right, an option button with an icon, and a title.
 * The height lives in _currentWindowHeight, between CloseHeight (header only) and _maxheight.
 * Clicking the handle toggles between those two heights, and dragging it resizes relative to the
 * height captured when the drag began. Every height change goes through SetSize, which re-lays out
 * the parts through LocateObjects and fires expandWindowCallBack. Update must run each frame for
 * the handle to respond.
 */
using System;
using UnityEngine;

namespace Briletro
{
	public class UIExpandWindow
	{
		public UIExpandWindow(Transform parent, LegacyUICreator uiCreator)
		{
			this._uiCreator = uiCreator;
			this._windowStatus = UIExpandWindow.WindowStatus.Open;
			UnityEngine.Object resource = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);
			this._baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, this._uiCreator);
			this._baseImage.SetParent(parent);
			this._baseImage.SetImage(resource);
			// The full 56x56 frame with 27-pixel borders gives four rounded corners. The header
			// below takes only the top 56x28 half with no bottom border, so it joins the body
			// flat.
			this._baseImage.SetUVPixel(0, 0, 56, 56);
			this._baseImage.SetNinePatchBorder(27f, 27f, 27f, 27f);
			this._baseImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK);
			this._baseImage.SetAlphaColor(0.75f);
			this._headerImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, this._uiCreator);
			this._headerImage.SetParent(this._baseImage.GetRectTransform());
			this._headerImage.SetAnchor(RectTransformAnchor.Top);
			this._headerImage.SetImage(resource);
			this._headerImage.SetUVPixel(0, 0, 56, 28);
			this._headerImage.SetNinePatchBorder(27f, 27f, 27f, 0f);
			this._headerImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK);
			this._headerImage.SetAlphaColor(0.75f);
			this._expandButton = new LegacyUIRawImageButton(uiCreator);
			this._expandButton.SetParent(this._baseImage.GetRectTransform());
			this._expandButton.SetAnchor(RectTransformAnchor.BottomRight);
			this._expandButton.SetEnableDrag(true);
			this._expandButton.baseImage.SetImage(resource);
			this._expandButton.baseImage.SetUVPixel(140, 282, 20, 20);
			this._expandButton.baseImage.SetColor(UIGlobal.IMAGE_COLOR_WHITE);
			this._expandButton.SetSize(20f, 20f);
			// The collider is larger than the 20x20 arrow to make the handle easier to hit.
			this._expandButton.SetColliderSize(50f, 50f);
			this._expandButton.SetPosition(-28f, -28f);
			this._optionButton = new LegacyUIRawImageButton(uiCreator);
			this._optionButton.SetParent(this._baseImage.GetRectTransform());
			this._optionButton.SetAnchor(RectTransformAnchor.TopRight);
			this._optionButton.baseImage.SetImage(resource);
			this._optionButton.baseImage.SetUVPixel(0, 0, 27, 27);
			this._optionButton.baseImage.SetNinePatchBorder(27f, 27f, 0f, 0f);
			this._optionButton.baseImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK_2);
			this._optionButton.baseImage.SetAlphaColor(0.5f);
			this._optionButton.SetTextColor(UIGlobal.IMAGE_COLOR_WHITE);
			this._optionButton.SetFontSize(20);
			// The label is shifted right to leave room for the icon, which sits 34 pixels left of
			// the button centre.
			this._optionButton.SetTextOffset(new Vector2(16f, -2f));
			this._optionButton.SetSize(126f, 54f);
			this._optionButton.SetColliderSize(156f, 84f);
			this._optionButtonIcon = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, this._uiCreator);
			this._optionButtonIcon.SetParent(this._optionButton.GetTransform());
			this._optionButtonIcon.SetAnchor(RectTransformAnchor.Center);
			this._optionButtonIcon.SetImage(resource);
			this._optionButtonIcon.SetUVPixel(459, 247, 33, 33);
			this._optionButtonIcon.SetColor(UIGlobal.IMAGE_COLOR_WHITE);
			this._optionButtonIcon.SetSize(33f, 33f);
			this._optionButtonIcon.SetPosition(-34f, 0f);
			this._titleText = LegacyUIUtil.CreateImproveText(this._uiCreator);
			this._titleText.transform.SetParent(this._baseImage.GetRectTransform(), false);
			this._titleText.rectTransform.SetAnchor(RectTransformAnchor.Top);
			this._titleText.SetFontSize(20);
			this._titleText.SetPosition(-118f, -29f);
			// Same value as MinimumHeight; a drag that would go below it collapses the window
			// instead.
			this._minHeight = 82;
			this.SetSize(524f, 600f);
			this.LocateObjects();
		}

		public void Destroy()
		{
			// Only the body is destroyed here; the header, buttons and title are all parented
			// under its transform.
			if (this._baseImage != null)
			{
				this._baseImage.Destroy();
				this._baseImage = null;
			}
		}

		public void SetAnchor(RectTransformAnchor anchor)
		{
			this._baseImage.SetAnchor(anchor);
		}

		public void SetEnableControl(bool b)
		{
		}

		public void TotalizedEnableStatedChanged(bool b)
		{
		}

		public bool IsActive()
		{
			return this._baseImage.IsActive();
		}

		public void SetActive(bool b)
		{
			this._baseImage.SetActive(b);
		}

		public void SetPosition(float x, float y)
		{
			// Stored rather than applied directly, because LocateObjects offsets the body by half
			// its current height from this point.
			this._rootPosition = new Vector2(x, y);
			this.LocateObjects();
		}

		public void SetSize(float width, float height)
		{
			this._baseImage.SetSize(width, height);
			// The header keeps a fixed 54-pixel height whatever the window height is.
			this._headerImage.SetSize(width, 54f);
			// Truncated to int; the drag and toggle logic compares whole-pixel heights.
			this._currentWindowHeight = (int)height;
			this.LocateObjects();
			// Fires on every resize, including each frame of a drag. In the constructor it is
			// still null.
			if (this.expandWindowCallBack != null)
			{
				this.expandWindowCallBack();
			}
		}

		public void SetWidth(float width)
		{
			this.SetSize(width, (float)this._currentWindowHeight);
		}

		public Vector2 GetSize()
		{
			return this._baseImage.GetSize();
		}

		public float GetAreaHeight()
		{
			// The usable content height excludes the header and footer, e.g. 600 - 54 - 22 = 524.
			return this.GetSize().y - 54f - FotterHeight;
		}

		public RectTransform GetRectTransform()
		{
			return this._baseImage.GetRectTransform();
		}

		public UIExpandWindow.WindowStatus GetStatus()
		{
			return this._windowStatus;
		}

		public void CalledChangedScreenSize()
		{
			this.LocateObjects();
		}

		public void Update()
		{
			if (this._expandLock)
			{
				return;
			}
			// A push that ends a drag is ignored, so releasing after a resize does not also
			// toggle.
			if (this._expandButton.GetPushedFlag() && !this._isDragging)
			{
				SoundManager.PlaySE(1004, -1f, -1f, -1, -1);
				// Below max expands fully and exactly at max collapses. A height above max changes
				// nothing, but it is still re-applied through SetSize.
				if (this._currentWindowHeight < this._maxheight)
				{
					this._currentWindowHeight = this._maxheight;
					this._windowStatus = UIExpandWindow.WindowStatus.Open;
				}
				else if (this._currentWindowHeight == this._maxheight)
				{
					this._currentWindowHeight = 54;
					this._windowStatus = UIExpandWindow.WindowStatus.Close;
				}
				this.SetSize(this._baseImage.GetSize().x, (float)this._currentWindowHeight);
			}
			if (this._expandButton.GetDraggingFlag())
			{
				int currentWindowHeight = this._currentWindowHeight;
				// The negated drag offset is the height change, applied to _oldWindowHeight rather
				// than to the current height.
				int num = this._expandButton.GetDragY() * -1;
				if (this._windowStatus != UIExpandWindow.WindowStatus.Close)
				{
					// Example with min 82: old 300 and a change of -250 gives 50, which is under
					// 82, so the window closes to 54.
					if (this._oldWindowHeight + num < this._minHeight)
					{
						this._windowStatus = UIExpandWindow.WindowStatus.Close;
						this._currentWindowHeight = 54;
					}
					else
					{
						this._currentWindowHeight = this._oldWindowHeight + num;
						this._currentWindowHeight = Mathf.Clamp(this._currentWindowHeight, this._minHeight, this._maxheight);
					}
				}
				else if (this._oldWindowHeight + num >= this._minHeight)
				{
					this._windowStatus = UIExpandWindow.WindowStatus.Open;
					this._currentWindowHeight = this._minHeight;
				}
				// Resizing, and marking a drag, happens only on a real height change, so a press
				// that does not move still counts as a click.
				if (currentWindowHeight != this._currentWindowHeight)
				{
					this._isDragging = true;
					this.SetSize(this._baseImage.GetSize().x, (float)this._currentWindowHeight);
				}
			}
			else
			{
				// The drag baseline is refreshed on every frame without a drag, so each drag
				// measures from the height it started at.
				this._oldWindowHeight = this._currentWindowHeight;
			}
			// Cleared only after the push check above, so the click reported on the release of a
			// drag is still suppressed.
			if (this._isDragging && !this._expandButton.GetPushingFlag())
			{
				this._isDragging = false;
			}
		}

		public bool GetPushedFlagOptionButton()
		{
			return this._optionButton.GetPushedFlag();
		}

		public void SetOptionButtonText(string text)
		{
			this._optionButton.SetText(text);
		}

		public void SetTitleText(string text)
		{
			this._titleText.text = text;
		}

		public void SetClose()
		{
			// Collapses the same way a click at max height does, without the sound.
			this._currentWindowHeight = 54;
			this._windowStatus = UIExpandWindow.WindowStatus.Close;
			this.SetSize(this._baseImage.GetSize().x, (float)this._currentWindowHeight);
		}

		public void SetExpandLock(bool b)
		{
			this._expandLock = b;
			// While locked, the handle is hidden and Update ignores it entirely.
			this._expandButton.SetActive(!b);
		}

		public void SetOptionButtonVisible(bool b)
		{
			this._optionButton.SetActive(b);
			this._optionButtonIcon.SetActive(b);
			if (b)
			{
				this._titleText.SetPosition(-118f, -29f);
				return;
			}
			// With no option button, the title shifts a further 118 pixels left into the freed
			// space.
			this._titleText.SetPosition(-236f, -29f);
		}

		public void SetMaxHeight(int height)
		{
			// Until this is called _maxheight is 0. A lower maximum shrinks a taller window, but a
			// higher one never grows it.
			this._maxheight = height;
			if (this._currentWindowHeight > this._maxheight)
			{
				this._currentWindowHeight = this._maxheight;
				this.SetSize(this._baseImage.GetSize().x, (float)this._currentWindowHeight);
			}
			// Re-laid out because the handle's rotation depends on whether the height equals the
			// maximum.
			this.LocateObjects();
		}

		public void SetMinHeight(int height)
		{
			// Affects only later drags; the current height is not adjusted.
			this._minHeight = height;
		}

		private void LocateObjects()
		{
			this._baseImage.SetPosition(this._rootPosition.x, this._rootPosition.y + this._baseImage.GetSize().y * 0.5f);
			this._headerImage.SetPosition(0f, -this._headerImage.GetSize().y * 0.5f);
			this._optionButton.SetPosition(this._optionButton.GetSize().x * 0.5f, -this._optionButton.GetSize().y * 0.5f);
			// Closed, the header is the whole visible window, so it takes the full frame with
			// rounded bottom corners, and the option button gains a bottom border.
			if (this._windowStatus == UIExpandWindow.WindowStatus.Close)
			{
				this._headerImage.SetUVPixel(0, 0, 56, 56);
				this._headerImage.SetNinePatchBorder(27f, 27f, 27f, 27f);
				this._optionButton.baseImage.SetUVPixel(0, 0, 27, 56);
				this._optionButton.baseImage.SetNinePatchBorder(27f, 27f, 0f, 27f);
			}
			else if (this._windowStatus == UIExpandWindow.WindowStatus.Open)
			{
				this._headerImage.SetUVPixel(0, 0, 56, 28);
				this._headerImage.SetNinePatchBorder(27f, 27f, 27f, 0f);
				this._optionButton.baseImage.SetUVPixel(0, 0, 27, 27);
				this._optionButton.baseImage.SetNinePatchBorder(27f, 27f, 0f, 0f);
			}
			// The arrow is unrotated only at full height, and flipped 180 degrees whenever a click
			// would expand the window.
			if (this._currentWindowHeight == this._maxheight)
			{
				this._expandButton.baseImage.SetRotation(0f);
				return;
			}
			this._expandButton.baseImage.SetRotation(180f);
		}

		public const int CloseHeight = 54;

		private const int MinimumHeight = 82;

		public const float HeaderHeight = 54f;

		public const float FotterHeight = 22f;

		private const float Width = 524f;

		private const float Height = 600f;

		private LegacyUICreator _uiCreator;

		private LegacyUIRawImage _baseImage;

		private LegacyUIRawImage _headerImage;

		private LegacyUIRawImageButton _expandButton;

		private LegacyUIRawImageButton _optionButton;

		private LegacyUIRawImage _optionButtonIcon;

		private CustomText _titleText;

		private UIExpandWindow.WindowStatus _windowStatus;

		private Vector2 _rootPosition;

		/// <summary>
		/// Height when the current drag began, refreshed on every frame without a drag.
		/// </summary>
		private int _oldWindowHeight;

		private int _currentWindowHeight;

		private bool _isDragging;

		private bool _expandLock;

		private int _maxheight;

		private int _minHeight;

		public UIExpandWindow.ExpandWindowCallBack expandWindowCallBack;

		public enum WindowStatus
		{
			Close,
			Open
		}

		public delegate void ExpandWindowCallBack();
	}
}
