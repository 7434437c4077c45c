/*
 * Builds a left-anchored side panel under the canvas: a title button, its frame and a back icon
 * sit above a scrolling table of menu buttons, with up and down scroll arrows. Menu entries live
 * in a data list of tag, name and state, while only a small pool of button objects exists. The
 * table view calls UpdateItem through the listener interface to copy an entry into a pooled
 * button. Callers add entries and then call ReCreateMenu, and a released press on a button reports
 * its tag through pointerUpCallBack. Open and close slide the panel sideways by Width, driven by
 * UpdateAnimation each frame, with input turned off during the slide.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Briletro
{
	public class LegacyUISideMenu : LegacyUITableViewListener
	{
		/// <summary>
		/// Width is also the slide distance for the open and close animations.
		/// </summary>
		public const int Width = 152;
		public const int Height = 306;
		public const int ItemWidth = 152;
		public const int ItemHeight = 68;
		public const int ButtonImageWidth = 160;
		public const int ButtonImageHeight = 72;
		public const int PositionOffsetY = 540;

		public delegate void OnPointerUpCallBack(int index);
		/// <summary>
		/// Called from OnPointerUp with the pressed button's tag; while it is null, presses are
		/// ignored.
		/// </summary>
		public OnPointerUpCallBack pointerUpCallBack = null;

		private UICanvas _uiCanvas = null;
		private GameObject _gameObject = null;
		private RectTransform _rectTransform = null;

		private LegacyUIRawImageButton _titleButton = null;
		private LegacyUIRawImage _titleFrame = null;
		private LegacyUIRawImage _backIcon = null;
		private LegacyUITableView _scrollArea = null;
		private LegacyUIRawImage[] _scrollArrow = null;

		private LegacyUICreator _uiCreator = null;

		private enum AnimationType
		{
			None = 0,
			Open = 1,
			Close = 2,
		}
		
		private AnimationType _animType = AnimationType.None;
		private Vector2 _animOffset = Vector2.zero;
		/// <summary>
		/// Resting position set by SetPosition; both slides start or end here.
		/// </summary>
		private Vector2 _rootPosition = Vector2.zero;
		private float _currentAnimTime = 0f;
		/// <summary>
		/// Length of the current slide in seconds; each Start method sets it.
		/// </summary>
		private float _animDuration = 0f;

		private class UISideMenuData
		{
			public int tag;
			public string name;
			public LegacyUIMenuButtonType type = LegacyUIMenuButtonType.Normal;

			public UISideMenuData(int tag, string name, LegacyUIMenuButtonType type)
			{
				this.tag = tag;
				this.name = name;
				this.type = type;
			}
		}
		
		/// <summary>
		/// Number of pooled buttons; the constructor replaces this initial 8 with 6.
		/// </summary>
		private int showMenuNum = 8;
		/// <summary>
		/// Holds every entry, however many buttons exist. Entry state is stored here too, so it
		/// survives a button being reused for another entry.
		/// </summary>
		private List<UISideMenuData> _menuDataList = new List<UISideMenuData>();
		private List<LegacyUIMenuButton> _buttonList = new List<LegacyUIMenuButton>();

		private bool _enableControl = true;

		public LegacyUISideMenu(UICanvas uiCanvas, LegacyUICreator uiCreator)
		{
			_uiCanvas = uiCanvas;
			_uiCreator = uiCreator;

			_gameObject = new GameObject("SideMenu");
			_rectTransform = _gameObject.AddComponent<RectTransform>();

			// Passing false keeps the new object's local values rather than preserving its world
			// position.
			_gameObject.transform.SetParent(uiCanvas.canvasTransform, false);

			this.SetAnchor(RectTransformAnchor.LeftCenter);
			
			// The table view must exist before CreateMenuItems, because the buttons are parented
			// to its content.
			GameObject tableView = uiCreator.CreateTableView();
			tableView.transform.SetParent(_gameObject.transform, false);
			_scrollArea = tableView.GetComponent<LegacyUITableView>();
			_scrollArea.SetItemSize(ItemWidth, ItemHeight);
			_scrollArea.SetTableViewListener(this);

			Object uiResource = UIResource.getResource(UIResource.NUM.LOGO_RES_START);

			_titleButton = new LegacyUIRawImageButton(uiCreator);
			_titleButton.SetParent(_gameObject.transform);
			_titleButton.baseImage.SetImage(uiResource);
			_titleButton.baseImage.SetUVPixel(512, 88, 56, 56);
			_titleButton.baseImage.SetNinePatchBorder(24f, 24f, 24f, 24f);
			_titleButton.SetSize(ButtonImageWidth, ButtonImageHeight);
			_titleButton.SetColliderSize(ButtonImageWidth, ButtonImageHeight);

			_titleFrame = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			_titleFrame.SetParent(_gameObject.transform);
			_titleFrame.SetImage(uiResource);
			_titleFrame.SetUVPixel(968, 536, 56, 56);
			_titleFrame.SetNinePatchBorder(24f, 24f, 24f, 24f);
			_titleFrame.SetSize(ButtonImageWidth, ButtonImageHeight);
			
			_backIcon = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
			_backIcon.SetParent(_gameObject.transform);
			_backIcon.SetImage(uiResource);
			_backIcon.SetUVPixel(648, 776, 40, 40);
			_backIcon.SetSize(40f, 40f);

			this.CreateMenuItems(6);

			_scrollArrow = uiCreator.CreateScrollArrows(_gameObject.transform, true);
			
			// Size must be set before LocateObjects, which places everything from the table's
			// height.
			this.SetSize(Width, Height);
			this.LocateObjects();
		}
		
		public void Destroy()
		{
			_scrollArea.ClearItems();
			GameObject.DestroyImmediate(_gameObject);
		}
		
		public void Update()
		{
			// スクロールできるかどうか、表示するかどうか
			if(_scrollArea.GetContentSize().y > _scrollArea.GetSize().y)
			{
				// 上側
				if(_scrollArea.GetScrollPosition().y >= 1f)
				{
					// A vertical scroll value of 1 or more hides the first arrow, and 0 or less
					// hides the second; between those values both show.
					_scrollArrow[0].SetActive(false);
				}
				else
				{
					_scrollArrow[0].SetActive(true);
				}
				
				// 下側
				if(_scrollArea.GetScrollPosition().y <= 0f)
				{
					_scrollArrow[1].SetActive(false);
				}
				else
				{
					_scrollArrow[1].SetActive(true);
				}
			}
			else
			{
				// スクロールさせる必要がないので表示しない設定に
				_scrollArrow[0].SetActive(false);
				_scrollArrow[1].SetActive(false);
			}
		}

		/// <summary>
		/// Replaces the pool with num buttons. Index 0 is built and sized, and each later button is
		/// cloned from it, so every clone inherits its size settings.
		/// </summary>
		private void CreateMenuItems(int num)
		{
			showMenuNum = num;
			_scrollArea.ClearItems();
			_buttonList.Clear();

			RectTransform content = _scrollArea.GetContentRectTransform();

			for(int i=0; i < showMenuNum; i++)
			{
				LegacyUIMenuButton uiMenu;

				if(i < 1)
				{
					uiMenu = new LegacyUIMenuButton(_uiCanvas, content, _uiCreator);
					uiMenu.SetSize(ItemWidth, ItemHeight);
					uiMenu.SetImageSize(ButtonImageWidth, ButtonImageHeight);
				}
				else
				{
					GameObject newCell = Object.Instantiate(_buttonList[0].gameObject);
					uiMenu = new LegacyUIMenuButton();
					uiMenu.Duplicate(content, newCell);
				}

				_scrollArea.AddItem(uiMenu);
				_buttonList.Add(uiMenu);
			}
		}

		public void SetAnchor(RectTransformAnchor anchor)
		{
			_rectTransform.SetAnchor(anchor);
		}

		public void SetSize(int width, int height)
		{
			_scrollArea.SetSize(width, height);
		}

		public Vector2 GetSize()
		{
			return _scrollArea.GetSize();
		}

		public void SetPosition(float x, float y)
		{
			_rootPosition = new Vector2(x, y);
			// Writing anchoredPosition directly jumps the panel; during a slide, UpdateAnimation
			// overwrites it each frame using the new rest position.
			_rectTransform.anchoredPosition = new Vector2(x, y);
		}

		private void LocateObjects()
		{
			// With the 306 height the half is 153, so the 72-high title button and frame sit at
			// 153 + 36 + 4 = 193. The 40-high back icon sits at 153 + 20 + 4 = 177, 56 to the
			// right, and the arrows sit just outside the top and bottom edges.
			_titleButton.SetPosition(0f, (_scrollArea.GetSize().y / 2) + (_titleButton.GetSize().y / 2) + 4f);
			_titleFrame.SetPosition(0f, (_scrollArea.GetSize().y / 2) + (_titleButton.GetSize().y / 2) + 4f);
			_scrollArrow[0].SetPosition(0f, (_scrollArea.GetSize().y / 2) + (_scrollArrow[0].GetSize().y / 2));
			_scrollArrow[1].SetPosition(0f, -((_scrollArea.GetSize().y / 2) + (_scrollArrow[1].GetSize().y / 2)));
			_backIcon.SetPosition(56f, (_scrollArea.GetSize().y / 2) + (_backIcon.GetSize().y / 2) + 4f);
		}

		/// <summary>
		/// スクロール位置を取得
		/// </summary>
		/// <returns>スクロール位置</returns>
		public Vector2 GetPosition()
		{
			return _scrollArea.GetPosition();
		}
		
		/// <summary>
		/// ボタンを取得
		/// </summary>
		/// <returns>ボタン</returns>
		public LegacyUIMenuButton GetButton(int index)
		{
			return _buttonList[index];
		}
		
		/// <summary>
		/// ボタンの数
		/// </summary>
		/// <returns>ボタンの数</returns>
		public int GetButtonCount()
		{
			return _buttonList.Count;
		}
		
		public void SetEnableControl(bool b)
		{
			_enableControl = b;

			this.SetEnableControlInternal(b);
		}
		
		public bool GetEnableControl()
		{
			return _enableControl;
		}
		
		/// <summary>
		/// The effective state is enable AND the stored _enableControl, so a true from outside
		/// still leaves the menu off if SetEnableControl(false) was called.
		/// </summary>
		public void TotalizedEnableStatedChanged(bool enable)
		{
			if (enable)
			{
				enable = _enableControl;
			}
			this.SetEnableControlInternal(enable);
		}

		//ボタンを押せるかを設定
		private void SetEnableControlInternal(bool b)
		{
			// Menu buttons only get their tint here; their input is blocked by disabling the
			// scroll area, which OnPointerUp checks.
			_titleButton.SetEnableControl(b);
			_scrollArea.SetEnableControl(b);
			_titleButton.SetEnableControlColor(b);

			for(int i = 0; i < _buttonList.Count; ++i)
			{
				LegacyUIMenuButton uiMenu = _buttonList[i];
				uiMenu.SetEnableControlColor(b);
			}
		}

		/// <summary>
		/// メニューを全て消去
		/// </summary>
		public void ClearMenu()
		{
			_menuDataList.Clear();
		}

		/// <summary>
		/// メニューを追加
		/// </summary>
		/// <param name="name">メニュー名</param>
		public void AddMenu(int tag, string name)
		{
			_menuDataList.Add(new UISideMenuData(tag, name, LegacyUIMenuButtonType.Normal));
		}

		/// <summary>
		/// メニューを追加
		/// </summary>
		/// <param name="name">メニュー名</param>
		public void AddMenu(int tag, string name, LegacyUIMenuButtonType type)
		{
			_menuDataList.Add(new UISideMenuData(tag, name, type));
		}

		/// <summary>
		/// メニューを選択
		/// </summary>
		/// <param name="tag">タグ</param>
		public void SelectMenu(int tag)
		{
			// MenuDataの方も書き換える
			for(int i=0; i<_menuDataList.Count; i++)
			{
				// Only the first entry with the tag is changed in the data, but every pooled
				// button with that tag is updated.
				if(_menuDataList[i].tag == tag)
				{
					_menuDataList[i].type = LegacyUIMenuButtonType.Selected;
					break;
				}
			}
			
			// buttonListの方も書き換える
			for(int i=0; i<_buttonList.Count; i++)
			{
				LegacyUIMenuButton uiMenu = _buttonList[i];
				
				if(uiMenu.tag == tag)
				{
					// The button changes at once, while the data change keeps the state when
					// UpdateItem later refills a reused button.
					uiMenu.SetButtonType(LegacyUIMenuButtonType.Selected);
				}
			}
		}
		
		/// <summary>
		/// 無効
		/// </summary>
		/// <param name="tag">タグ</param>
		public void InvalidMenu(int tag)
		{

			// MenuDataの方も書き換える
			for(int i=0; i<_menuDataList.Count; i++)
			{
				if(_menuDataList[i].tag == tag)
				{
					_menuDataList[i].type = LegacyUIMenuButtonType.Invalid;
					break;
				}
			}
			
			// buttonListの方も書き換える
			for(int i=0; i<_buttonList.Count; i++)
			{
				LegacyUIMenuButton uiMenu = _buttonList[i];
				
				if(uiMenu.tag == tag)
				{
					uiMenu.SetButtonType(LegacyUIMenuButtonType.Invalid);
				}
			}
		}
		
		/// <summary>
		/// 選択を通常に戻す
		/// </summary>
		/// <param name="tag">タグ</param>
		public void DeSelectionMenu(int tag)
		{
			
			// MenuDataの方も書き換える
			for(int i=0; i<_menuDataList.Count; i++)
			{
				if(_menuDataList[i].tag == tag)
				{
					_menuDataList[i].type = LegacyUIMenuButtonType.Normal;
					break;
				}
			}
			
			// buttonListの方も書き換える
			for(int i=0; i<_buttonList.Count; i++)
			{
				LegacyUIMenuButton uiMenu = _buttonList[i];
				
				if(uiMenu.tag == tag)
				{
					uiMenu.SetButtonType(LegacyUIMenuButtonType.Normal);
				}
			}
		}
		
		/// <summary>
		/// オプションメニューを追加しなおす
		/// </summary>
		public void ReCreateMenu()
		{
			// Init receives the entry count; the loop fills at most showMenuNum buttons and stops
			// early when there are fewer entries.
			_scrollArea.Init(1, _menuDataList.Count);
			
			for(int i=0; i<showMenuNum; i++)
			{
				if(i >= _menuDataList.Count)
				{
					break;
				}
				
				// simulate FBVerticalScrollViewDelegate#scrollView:updateCell:atIndex:
				int itemIndex = (_scrollArea.GetStartIndex()+i)%showMenuNum;
				this.UpdateItem(itemIndex, i);
			}
			
			// Arrows are only hidden here; Update recomputes both each frame.
			if(_scrollArea.GetSize().y >= _scrollArea.GetContentSize().y)
			{
				_scrollArrow[0].SetActive(false);
				_scrollArrow[1].SetActive(false);
			}
		}
		
		public void SetActive(bool b)
		{
			_gameObject.SetActive(b);
		}

		public bool IsActive()
		{
			return _gameObject.activeSelf;
		}
		
		/// <summary>
		/// タイトルボタンの情報をセットする
		/// </summary>
		/// <param name="text">テキスト</param>
		/// <param name="type">ボタンの種類</param>
		public void SetTitleButton(string text, LegacyUIMenuButtonType type)
		{
			_titleButton.SetText(text);
			// Types outside these four cases keep whatever region was set before.
			switch(type)
			{
			case LegacyUIMenuButtonType.Normal: // from UIMenuButtonTypeNormal
				_titleButton.baseImage.SetUVPixel(512, 88, 56, 56);
				break;
			case LegacyUIMenuButtonType.Selected: // from UIMenuButtonTypeSelected
				_titleButton.baseImage.SetUVPixel(568, 88, 56, 56);
				break;
			case LegacyUIMenuButtonType.Cansel: // from UIMenuButtonTypeCansel
				_titleButton.baseImage.SetUVPixel(624, 88, 56, 56);
				break;
			case LegacyUIMenuButtonType.Invalid: // from UIMenuButtonTypeInvalid
				_titleButton.baseImage.SetUVPixel(680, 88, 56, 56);
				break;
			}
		}

		/// <summary>
		/// 現在の位置を保存
		/// </summary>
		public void SetPrevScrollPosition()
		{
			_scrollArea.SetPrevScrollPosition();
		}
		
		/// <summary>
		/// 現在の位置に戻る
		/// </summary>
		public void UpdatePrevScrollPosition()
		{
			_scrollArea.UpdatePrevPosition();
		}

		/// <summary>
		/// タイトルボタンが押された時
		/// </summary>
		/// <returns>trueが押された時</returns>
		public bool GetTitleButtonPushedFlag()
		{
			// A disabled title button reports false even for the back key; when it is enabled,
			// either a click or the back action counts.
			if (_titleButton.GetEnableControl())
			{
				return _titleButton.GetPushedFlag() || KeyConfig.ActionBackDown();
			}
			return false;
		}

		/// <summary>
		/// タイトルボタンを取得
		/// </summary>
		/// <returns>ボタン</returns>
		public LegacyUIRawImageButton GetTitleButton()
		{
			return _titleButton;
		}

		/// <summary>
		/// showIndex picks the pooled button and allIndex the data entry; both must be in range of
		/// their lists.
		/// </summary>
		public void UpdateItem(int showIndex, int allIndex)
		{
			_buttonList[showIndex].tag = _menuDataList[allIndex].tag;
			_buttonList[showIndex].SetText(_menuDataList[allIndex].name);
			_buttonList[showIndex].SetButtonType(_menuDataList[allIndex].type);
		}

		/// <summary>
		/// Nothing happens on press; the selection is decided on release.
		/// </summary>
		public void OnPointerDown(PointerEventData e, int viewIndex)
		{

		}

		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
			// Presses are ignored while input is off, which covers both slides because the Start
			// methods disable the scroll area.
			if(!_scrollArea.GetEnableControl())
			{
				return;
			}

			for(int i=0; i < _buttonList.Count; i++)
			{
				LegacyUIMenuButton uiMenu = _buttonList[i];
				
				// Inactive pooled buttons are skipped, and only the first pushed one fires before
				// the loop stops.
				if(!(uiMenu.gameObject.activeSelf))
				{
					continue;
				}
				
				if(uiMenu.GetPushedFlag(e))
				{
					if(pointerUpCallBack != null)
					{
						pointerUpCallBack(uiMenu.tag);
					}
					break;
				}
			}
		}

		/// <summary>
		/// 開くアニメーションを開始
		/// </summary>
		public void StartOpenAnimation()
		{
			_animType = AnimationType.Open;
			_currentAnimTime = 0f;
			_animDuration = 0.2f;
			_animOffset = new Vector2(-Width, 0f);
			// The panel starts Width to the left of rest, so with rest at (0, 0) it begins at
			// (-152, 0).
			_rectTransform.anchoredPosition = _rootPosition + _animOffset;
			this.SetEnableControlInternal(false);
			this.SetActive(true);
		}

		/// <summary>
		/// 閉じるアニメーションを開始
		/// </summary>
		public void StartCloseAnimation()
		{
			_animType = AnimationType.Close;
			_currentAnimTime = 0f;
			_animDuration = 0.15f;
			_animOffset = new Vector2(-Width, 0f);
			// Closing starts from rest and moves to the same offset, so the panel slides back out
			// the way it came.
			_rectTransform.anchoredPosition = _rootPosition;
			this.SetEnableControlInternal(false);
		}
		
		/// <summary>
		/// アニメーション中かどうか？
		/// </summary>
		/// <returns>trueならアニメーション中</returns>
		public bool IsAnimation()
		{
			return (_animType != AnimationType.None);
		}

		public void UpdateAnimation()
		{
			// アニメーションしていない
			if(_animType == AnimationType.None)
			{
				return;
			}
			
			// 経過時間から、アニメーション終了したか判定して終わり
			_currentAnimTime += Time.deltaTime;
			// Progress is not clamped, so it can pass 1 on the final frame before the snap below.
			float current = _currentAnimTime / _animDuration;
			switch(_animType)
			{
			case AnimationType.Open: // Tween.TRANSITION_QUAD
				_rectTransform.anchoredPosition = MathHelper.Lerp(_rootPosition + _animOffset, _rootPosition, (float)EaseHelper.QuadEaseOut(current));
				break;
			case AnimationType.Close: // Tween.TRANSITION_QUAD
				_rectTransform.anchoredPosition = MathHelper.Lerp(_rootPosition, _rootPosition + _animOffset, (float)EaseHelper.QuadEaseOut(current));
				break;
			}

			if(_currentAnimTime >= _animDuration)
			{
				if(_animType == AnimationType.Open)
				{
					// Input returns to the state last set by SetEnableControl.
					this.SetEnableControlInternal(_enableControl);
				}
				else
				{
					this.SetActive(false);
				}
				
				// Ends every slide exactly at the rest position, whatever the eased value was on
				// the last frame.
				_rectTransform.anchoredPosition = _rootPosition;
				_animType = AnimationType.None;
			}
		}
	}
}
