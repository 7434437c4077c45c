/*
 * Builds a slide-in window that lists job weapon abilities in a recycled vertical scroll list. It
 * holds one row type and the list controller that drives it. The controller's constructor builds
 * the animated container, the menu window with its Back button, the scroll area and five row
 * objects. The first row is built from scratch and the rest are cloned from it. Each UpdateList
 * overload records the list type, replaces the scroll area's data and reinitialises it, and the
 * scroll area then calls UpdateItem for each shown row, which passes that type into the row's
 * SetData. In Enchanted lists each row shows a button, and a pointer release over it plays a sound
 * and hands that row's data to pointerUpCallBack.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Briletro;

namespace Briletro
{
	/// <summary>
	/// One row of the ability list: a nine-patch background, a divider line, a corner button and
	/// three texts, laid out in a Width x Height box anchored at the parent's top-left.
	/// </summary>
	public class LegacyUIJobWeaponAbilityItem : LegacyUITableViewItemBase
	{
		/// <summary>
		/// Width is also passed as the U pixel coordinate of the background in CreateObjects, so
		/// changing it moves the sampled texture region as well as the row width.
		/// </summary>
		public const int Width = 512;
		/// <summary>
		/// Row height handed to the scroll area as its item pitch; the background image itself is
		/// sized 140 high.
		/// </summary>
		public const int Height = 136;

		/// <summary>
		/// Data from the last SetData call; the list's OnPointerUp reads it to report which row's
		/// button was pressed.
		/// </summary>
		public UIJobWeaponAbilityData data;

		LegacyUIRawImage _baseImage;
		LegacyUIRawImage _lineImage;
		LegacyUIRawImage _buttonImage;

		CustomText _nameText;
		CustomText _explanationText;
		CustomText _enableText;

		/// <summary>
		/// Builds no objects and does not call base(parent); Duplicate must be called afterward to
		/// attach a cloned GameObject and its children.
		/// </summary>
		public LegacyUIJobWeaponAbilityItem(FieldMessageResource message)
		{
		}

		// コンストラクタ
		public LegacyUIJobWeaponAbilityItem(RectTransform parent, FieldMessageResource message)
			:base(parent)
		{
			rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
		}

		// 表示物生成
		public void CreateObjects(LegacyUICreator uiCreator)
		{
			// All three images sample regions of this one texture, chosen by the pixel rectangles
			// given to SetUVPixel.
			Object res = UIResource.getResource(UIPreset.GetCommonTexture());		// badge

			Color textColor = UIPreset.GetNormalTextColor();

			// 基本ウィンドウ
			_baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			// The base image becomes the row's first child; with the five objects created after
			// it, this fixes the child order that Duplicate reads by index, so reordering or
			// inserting children here breaks every cloned row.
			_baseImage.SetParent(rectTransform);
			_baseImage.SetAnchor(RectTransformAnchor.Center);
			_baseImage.SetImage(res);
			_baseImage.SetUVPixel(Width, 88, 56, 56);
			// The 56x56 source region is stretched as a nine-patch with 24-pixel borders to
			// 512x140, so only its middle scales.
			_baseImage.SetNinePatchBorder(24, 24, 24, 24);
			_baseImage.SetSize(512, 140);

			// ライン
			_lineImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_lineImage.SetParent(rectTransform);
			_lineImage.SetAnchor(RectTransformAnchor.Center);
			_lineImage.SetImage(res);
			_lineImage.SetUVPixel(512 + 24, 512 - 16, 24, 8);
			_lineImage.SetNinePatchBorder(8, 0, 8, 0);
			_lineImage.SetSize(392, 8);
			_lineImage.SetPosition(48, 17);

			// ボタン画像
			_buttonImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_buttonImage.SetParent(rectTransform);
			_buttonImage.SetAnchor(RectTransformAnchor.BottomRight);
			_buttonImage.SetImage(res);
			_buttonImage.SetUVPixel(512 + 72, 512 - 112, 56, 48);
			_buttonImage.SetNinePatchBorder(24, 0, 24, 0);
			_buttonImage.SetSize(104, 48);
			_buttonImage.SetPosition(-76, 56);

			// 名前
			_nameText = uiCreator.CreateClipRectText();
			_nameText.transform.SetParent(rectTransform, false);
			_nameText.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			_nameText.alignment = TextAnchor.UpperLeft;
			_nameText.color = textColor;
			_nameText.SetFontSize(22);
			Vector2 size;
			size = new Vector2(264, 22);
			_nameText.rectTransform.sizeDelta = size;
			// The half-size terms shift the box by half its size: x = 108 + 132 = 240 and y = -(25
			// + 11) = -36, so with a centered pivot the 264x22 name box starts 108 right of and 25
			// below the top-left corner.
			_nameText.rectTransform.anchoredPosition = new Vector2(108 + size.x * 0.5f, -(25 + size.y * 0.5f));

			// 説明
			_explanationText = uiCreator.CreateClipRectText();
			_explanationText.transform.SetParent(rectTransform, false);
			_explanationText.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			_explanationText.alignment = TextAnchor.UpperLeft;
			_explanationText.color = textColor;
			_explanationText.SetFontSize(22);
			size = new Vector2(286, 66);
			_explanationText.rectTransform.sizeDelta = size;
			// Same scheme: 19 + 143 = 162 and -(55 + 33) = -88 put the 286x66 box's top-left 19
			// right and 55 down.
			_explanationText.rectTransform.anchoredPosition = new Vector2( 19 + size.x * 0.5f, -(55 + size.y * 0.5f));

			// 付与状態
			_enableText = uiCreator.CreateClipRectText();
			_enableText.transform.SetParent(rectTransform, false);
			_enableText.rectTransform.SetAnchor(RectTransformAnchor.BottomRight);
			_enableText.alignment = TextAnchor.MiddleCenter;
			_enableText.color = textColor;
			_enableText.SetFontSize(22);
			size = new Vector2(66, 22);
			_enableText.rectTransform.sizeDelta = size;
			// Bottom-right anchor, so signs flip: x = -(44 + 33) = -77 and y = 47 + 11 = 58, which
			// places the 66x22 label over the button image set at (-76, 56).
			_enableText.rectTransform.anchoredPosition = new Vector2(-(44 + size.x * 0.5f), 47 + size.y * 0.5f);

			// サイズ変更
			SetSize(Width, Height);
		}

		// 複製
		public void Duplicate(RectTransform parent, GameObject res)
		{
			// Rebinds this row to a clone of another row: it adopts the clone as its GameObject,
			// reparents it under parent keeping local layout, then wraps each child by position.
			this._parent = parent;
			gameObject = res;
			rectTransform = res.GetComponent<RectTransform>();
			rectTransform.SetParent(parent, false);
			int index = 0;
			Transform children = res.transform;
			// Indices 0 to 5 must match the order CreateObjects created the children in.
			_baseImage = new LegacyUIRawImage(children.GetChild(index++).GetComponent<RawImage>());
			_lineImage = new LegacyUIRawImage(children.GetChild(index++).GetComponent<RawImage>());
			_buttonImage = new LegacyUIRawImage(children.GetChild(index++).GetComponent<RawImage>());
			_nameText = children.GetChild(index++).GetComponent<CustomText>();
			_explanationText = children.GetChild(index++).GetComponent<CustomText>();
			_enableText = children.GetChild(index++).GetComponent<CustomText>();
		}

		// データセット
		public void SetData(UIJobWeaponAbilityData inData, MasterDatas masterData, LegacyUIJobWeaponAbilityItemList.ListType type)
		{
			// Called through the list's UpdateItem whenever a recycled row is shown for a data
			// index, so the row may still carry the previous item's button, colour and labels; a
			// group outside the four inner cases leaves the name, explanation and enable text as
			// they were.
			data = inData;

			switch (type)
			{
				case LegacyUIJobWeaponAbilityItemList.ListType.Group:
				{
					// Group lists hide the button, so GetIsPushedButtonFlag returns false for
					// every row.
					_buttonImage.SetActive(false);

					switch (data.group)
					{
						case JobWeaponAbilityGroup.C:
						case JobWeaponAbilityGroup.A:
						case JobWeaponAbilityGroup.B:
							{
								_nameText.text = data.name;
								_enableText.SetActive(true);
								_enableText.SetOutlineEnabled(false);
								_enableText.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
								// A learningLevel of 0 gets the first label on a white background;
								// any other value gets the second label and a grayed background.
								if (data.learningLevel == 0)
								{
									_enableText.text = "TODO:付与可";
									SetColor(Color.white);
								}
								else
								{
									_enableText.text = "TODO:付与済";
									SetColor(UIGlobal.GRAYOUT_COLOR);
								}
								_explanationText.text = "<x0>\u3000～\u3000<x1>";
							}
							break;
						// Job-only abilities show their own explanation and no enable label.
						case JobWeaponAbilityGroup.JobOnly:
							{
								_nameText.text = data.name;
								_enableText.SetActive(false);
								SetColor(Color.white);
								_explanationText.text = data.explanation;
							}
							break;
					} // switch (data.group)

				} break; // case ListType.Group

				// Enchanted rows show the learning level in the name slot and data.name in the
				// explanation, show the button, and switch the enable text to white with a black
				// outline over it.
				case LegacyUIJobWeaponAbilityItemList.ListType.Enchanted:
				{
					SetColor(Color.white);
					_buttonImage.SetActive(true);
					_nameText.text = TextUtil.Replace("TODO:★<x0>", data.learningLevel.ToString());
					_explanationText.text = TextUtil.Replace("TODO:グループID\n<x0>", data.name);
					_enableText.SetActive(true);
					_enableText.SetOutlineEnabled(true);
					_enableText.SetOutlineColor(UIGlobal.NORMAL_TEXT_COLOR_BLACK);
					_enableText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
					_enableText.text = "TODO:選択";
				} break; // case ListType.Enchanted
			}
		}

		/// <summary>
		/// Tints only the background image; the texts keep their colours.
		/// </summary>
		public void SetColor(Color color)
		{
			_baseImage.SetColor(color);
		}

		/// <summary>
		/// True only when the button is showing and the event's position lies inside its rect as
		/// seen from the press camera; with the button hidden it is always false.
		/// </summary>
		public bool GetIsPushedButtonFlag(PointerEventData e)
		{
			bool isPushed = false;
			if (_buttonImage.IsActive() == true && RectTransformExtension.RectangleContainsScreenPoint(_buttonImage.GetRectTransform(), e.position, e.pressEventCamera))
			{
				isPushed = true;
			}
			return isPushed;
		}
	}

	/// <summary>
	/// Controller for the ability window and the listener the scroll area reports row refreshes and
	/// pointer events to.
	/// </summary>
	public class LegacyUIJobWeaponAbilityItemList : LegacyUITableViewListener
	{
		public delegate void PointerUpCallBack(UIJobWeaponAbilityData abilityData);

		public const int Width = 552;
		public const int Height = 636;
		/// <summary>
		/// The 512-wide viewport matches the row width, inside a 552x636 window.
		/// </summary>
		public const int ScrollAreaWidth = 512;
		public const int ScrollAreaHeight = 412;
		/// <summary>
		/// Five row objects are built and recycled for a 412-high viewport of 136-high rows, about
		/// three rows visible at once.
		/// </summary>
		const int ItemNum = 5;
		/// <summary>
		/// Back is the only button: CreateButtons gets ButtonIndexMax (1) and Back sits at index 0.
		/// </summary>
		const int ButtonIndexBack = 0;
		const int ButtonIndexMax = 1;

		public enum ListType
		{
			Group,
			Enchanted,
		}

		/// <summary>
		/// Set by each UpdateList overload before data is loaded and read in UpdateItem, so every
		/// row is laid out in the mode of the latest call.
		/// </summary>
		ListType _type;
		JobWeaponMenuContext _context;
		LegacyUIAnimationObjectNew _animObject;
		LegacyUIMenuWindow _window;
		LegacyUIRawImage _windowTopUnder;
		CustomText _description;
		LegacyUIListBase<UIJobWeaponAbilityData, LegacyUIJobWeaponAbilityItem> _scrollArea;
		LegacyUICreator _uiCreator;
		UICanvas _uiCanvas;
		/// <summary>
		/// Called from OnPointerUp with the pressed row's data; when null, a press only plays the
		/// sound.
		/// </summary>
		public PointerUpCallBack pointerUpCallBack;

		/// <summary>
		/// The animated container must exist before CreateWindow and the scroll area are parented
		/// to its transform, the window before CreateButton, and the scroll area before
		/// CreateMenuItem adds rows; SetSize runs last because it sizes both container and window.
		/// </summary>
		public LegacyUIJobWeaponAbilityItemList(UICanvas uiCanvas, LegacyUICreator uiCreator, JobWeaponMenuContext inContext)
		{
			_uiCanvas = uiCanvas;
			_context = inContext;
			_uiCreator = uiCreator;

			// アニメーション
			_animObject = new LegacyUIAnimationObjectNew(_uiCanvas.canvasTransform, "JobAbility");
			_animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromLeft);
			_animObject.SetAnchor(RectTransformAnchor.LeftCenter);
			_animObject.SetActive(false);

			// ウィンドウ作成
			CreateWindow();

			// ボタン作成
			CreateButton();

			// スクロールエリア
			_scrollArea = new LegacyUIListBase<UIJobWeaponAbilityData,LegacyUIJobWeaponAbilityItem>(_animObject.GetTransform()	, "ScrollArea");
			_scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, ScrollAreaWidth, LegacyUIJobWeaponAbilityItem.Height, ScrollAreaWidth, ScrollAreaHeight, this, _uiCreator);
			_scrollArea.updateItemCallBack = UpdateItem;
			_scrollArea.SetReuse(true);
			_scrollArea.SetPosition(0, -50);

			// メニューアイテム生成
			CreateMenuItem(ItemNum);

			SetSize(Width, Height);
		}

		// 破棄
		public void Destroy()
		{
			// Only the animated container is destroyed here; the window and scroll area were
			// created under its transform. The null check makes a second call do nothing.
			if (_animObject != null)
			{
				_animObject.Destroy();
				_animObject = null;
			}
		}

		// 更新
		public void Update()
		{
			_scrollArea.Update();
		}

		// サイズ変更
		public void SetSize(float width, float height)
		{
			_animObject.SetSize(width, height);
			_window.SetSize(width, height);
		}

		// コントロール関連を有効化に設定する
		// 有効＝入力可能／無効＝入力不可
		public void SetEnableControl(bool b)
		{
			_window.SetEnableControl(b);
		}

		//! 戻るボタンが押されたかどうか
		public bool GetIsBackButtonPushedFlag()
		{
			// The caller polls this flag; Back is not reported through a callback.
			return _window.GetButton(ButtonIndexBack).GetPushedFlag();
		}

		// ウィンドウ作成
		void CreateWindow()
		{
			RectTransform parent = _animObject.GetTransform();
			_window = new LegacyUIMenuWindow(parent, _uiCreator);
			// Each UpdateList overload replaces this title.
			_window.SetTitle("TODO:ability");

			// ウィンドウ上部
			Object res = UIResource.getResource(UIPreset.GetCommonTexture());	//　badge_8
			_windowTopUnder = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, _uiCreator);
			_windowTopUnder.SetParent(_window.GetRectTransform());
			_windowTopUnder.SetAnchor(RectTransformAnchor.Top);
			_windowTopUnder.SetImage(res);
			_windowTopUnder.SetUVPixel(ScrollAreaWidth, 216, 104, 64);
			_windowTopUnder.SetNinePatchBorder(48, 32, 48, 30);
			_windowTopUnder.SetPosition(0, -110);
			_windowTopUnder.SetSize(Width, 100);

			// 説明
			_description = _uiCreator.CreateText();
			_description.transform.SetParent(_window.GetRectTransform(), false);
			_description.rectTransform.SetAnchor(RectTransformAnchor.Center);
			_description.alignment = TextAnchor.MiddleLeft;
			_description.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_description.SetFontSize(20);
			_description.SetPosition(-240, 210);
			_description.text = "TODO:進化時に「付与可」の中から抽選で\n※１つアビリティが付与されます";
		}

		// ボタン作成
		void CreateButton()
		{
			//戻る（キャンセルボタン）
			_window.CreateButtons(ButtonIndexMax);
			_window.SetButton(ButtonIndexBack, LegacyUIMenuWindow.ButtonType.Cancel, "TODO:戻る");
			_window.SetButtonSize(ButtonIndexBack, 152);
			_window.SetButtonPosition(ButtonIndexBack, 160);
			_window.GetButton(ButtonIndexBack).SetAnchor(RectTransformAnchor.Bottom);
			_window.GetButton(ButtonIndexBack).SetPosition(-160, 32);
		}

		// メニューアイテム生成
		void CreateMenuItem(int num)
		{
			_scrollArea.CreateMenuItems(num);
			RectTransform itemParent = _scrollArea.GetContentRectTransform();
			for (int i = 0; i < num; i++)
			{
				LegacyUIJobWeaponAbilityItem item;
				// Row 0 is added to the scroll area before the loop moves on, so GetItem(0)
				// already returns it when rows 1 to num-1 clone its GameObject; each clone gets a
				// fresh row object that Duplicate binds to the copied children.
				if (i < 1)
				{
					item = new LegacyUIJobWeaponAbilityItem(itemParent, _context.messageResource);
					item.CreateObjects(_uiCreator);
				}
				else
				{
					GameObject obj = Object.Instantiate(_scrollArea.GetItem(0).gameObject);
					item = new LegacyUIJobWeaponAbilityItem(_context.messageResource);
					item.Duplicate(itemParent, obj);
				}
				_scrollArea.AddScrollItem(item);
			}
		}

		// 一覧更新(グループ指定)
		public void UpdateList(List<UIJobWeaponAbilityData> list, JobWeaponAbilityGroup group)
		{
			// The switch sets a title only for A, B and C; any other group keeps the previous
			// title.
			_type = ListType.Group;
			_scrollArea.ClearData();
			switch (group)
			{
				case JobWeaponAbilityGroup.A: _window.SetTitle("TODO:グループA"); break;
				case JobWeaponAbilityGroup.B: _window.SetTitle("TODO:グループB"); break;
				case JobWeaponAbilityGroup.C: _window.SetTitle("TODO:グループC"); break;
			}
			_description.text = "TODO:進化時に「付与可」の中から抽選で\n※１つアビリティが付与されます";
			_scrollArea.SetData(list);
			this.InitList();
		}

		// 一覧更新(JobOnly指定)
		public void UpdateList(UIJobWeaponAbilityData data)
		{
			// JobOnly以外は何もしない
			if (data.group != JobWeaponAbilityGroup.JobOnly)
			{
				return;
			}

			_type = ListType.Group;
			_scrollArea.ClearData();
			List<UIJobWeaponAbilityData> list = new List<UIJobWeaponAbilityData>();
			list.Add(data);
			// The title uses the job name looked up by data.jobId in the master job data.
			string TEXT_TEST = "TODO:JobName:" + _context.masterDatas.masterJobData.GetById(data.jobId).jobName;
			_window.SetTitle(TEXT_TEST);
			_description.text = "TODO:進化時に以下のジョブ専用アビリティが付与されます";
			_scrollArea.SetData(list);
			this.InitList();
		}

		// 一覧更新(Enchanted指定)
		public void UpdateList(List<UIJobWeaponAbilityData> list)
		{
			_type = ListType.Enchanted;
			_scrollArea.ClearData();
			_window.SetTitle(string.Empty);
			_description.text = "TODO:再抽選を行うアビリティを選択してください";
			_scrollArea.SetData(list);
			this.InitList();
		}

		// 一覧初期化
		void InitList()
		{
			// Runs after SetData so the scroll area initialises with the new data; ShowEmptyText
			// is given the empty-list message.
			_scrollArea.InitList();
			_scrollArea.ShowEmptyText("TODO:データがありません", _uiCreator);
		}

		// 表示物配置
		public void LocateObjects()
		{
			float xMin = _uiCanvas.getCoords().getLeftX();
			float bottomY = _uiCanvas.getCoords().getBottomY();

			// With the canvas left edge at xMin: posX = xMin + 144, and the container's x = xMin +
			// 144 + 276 = xMin + 420; y = bottomY + 318 - 2 = bottomY + 316.
			float aX = xMin + 160f;
			float posX = aX - 16;
			_animObject.SetPosition(
				posX + (Width >> 1),		// アンカー左中央起点なので1/2ズラす
				bottomY + (Height >> 1) - 2		// アンカー左中央起点なので1/2ズラす
			);
		}

		////
		//	リストアイテムコールバック系
		////

		// 表示更新
		public void UpdateItem(int showIndex, int allIndex)
		{
			// showIndex picks the recycled row object and allIndex the data entry it now shows;
			// _type chooses the layout.
			LegacyUIJobWeaponAbilityItem item = _scrollArea.GetItem(showIndex);
			UIJobWeaponAbilityData data = _scrollArea.GetData(allIndex);
			item.SetData(data,_context.masterDatas, _type);
		}

		public void OnPointerDown(PointerEventData e, int viewIndex){}

		/// <summary>
		/// viewIndex is not used: each row is tested against the release position, and the loop
		/// stops at the first active row whose button contains it, so at most one callback fires
		/// per release.
		/// </summary>
		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
			int num = _scrollArea.GetItemCount();
			for (int i = 0; i < num; ++i)
			{
				LegacyUIJobWeaponAbilityItem item = _scrollArea.GetItem(i);
				if (item.IsActive() && item.GetIsPushedButtonFlag(e))
				{
					SoundManager.PlaySE(1004);
					if (pointerUpCallBack != null)
					{
						pointerUpCallBack(item.data);
					}
					break;
				}
			}
		}

		//////////////////////////////
		// アニメーション関連
		//////////////////////////////

		public bool IsAnimation() { return _animObject.IsAnimation(); }
		public bool IsOpen() { return _animObject.IsOpen(); }
		public void StartOpenAnimation() { _animObject.StartOpenAnimation(); }
		public void StartCloseAnimation() { _animObject.StartCloseAnimation(); }
	}
}
