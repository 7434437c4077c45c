/*
 * Builds and runs a scrollable, animated window of job weapon rows. One row is built from scratch
 * with CreateObjects, and the other rows are clones of it rebound by Duplicate, so both methods
 * depend on the same child order. SetListType maps the list type to a row ButtonType, relabels
 * every row, clears the selection and reloads data from the context. The scroll area then calls
 * UpdateItem, which binds data entries to recycled rows through SetData. On pointer-up the list
 * hit-tests the rows, marks one as selected and reports the row's data and the part that was hit;
 * per-frame calls poll job icon loads and fire animationEndCallBack once a requested animation has
 * finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace Briletro
{
	/// <summary>
	/// One row of the list, prepared either by CreateObjects or by Duplicate. The other methods use
	/// the child fields without null checks, so one of those two must run first.
	/// </summary>
	public class LegacyUIJobWeaponItem : LegacyUITableViewItemBase
	{
		/// <summary>
		/// Chooses which parts the row shows and what its button says. SetButtonType stores it and
		/// SetData reads it; None matches no case in either switch.
		/// </summary>
		public enum ButtonType {
			None,		///<	通常UIのイメージ
			BuildUp,	///<	強化・ジョブチェンジ
			Discard,	///<	破棄
			Receive,	///<	受け取り
			ReSelection,///<	再選択
		}
		/// <summary>
		/// Result of hit-testing a press on a row; Base is the fallback when neither the button nor
		/// the help icon contains the point.
		/// </summary>
		public enum PushedButtonType {
			Base,///< ベース部分が押された
			Button,///< ボタン部分が押された
			Help,///< ヘルプが押された
		}
		/// <summary>
		/// Row size applied at the end of CreateObjects; the list also passes Height to the scroll
		/// area as the row pitch.
		/// </summary>
		public const int Width = 512;
		public const int Height = 136;

		private FieldMessageResource _message;
		/// <summary>
		/// The entry bound by SetData. SetEnable and SetIsSelected write into it, so enable and
		/// selection state stays with the data entry when rows are recycled.
		/// </summary>
		public UIJobWeaponItemData data;

		private ButtonType _buttonType = ButtonType.None;

		private LegacyUIRawImage _baseImage;
		private LegacyUIRawImage _lineImage;
		private LegacyUIRawImage _buttonImage;
		private LegacyUIRawImage _selectedImage;
		private LegacyUIRawImage _jobIconImage;
		private IResource _jobIconResource;
		private CustomText _nameText;
		private CustomText _explanationText;
		private CustomText _buttonText;
		private CustomText _levelText;
		private NumberRawImage _levelImage;
		private LegacyUIRawImage _helpButton;

		/// <summary>
		/// Created eagerly so that both CreateObjects and Duplicate can fill it in.
		/// </summary>
		private LegacyUILimitBreakRank _rarity = new LegacyUILimitBreakRank(5);
		private LegacyUIEquipSlot _equipSlot = new LegacyUIEquipSlot();

		/// <summary>
		/// Used for the first row, which then builds its own children under parent with
		/// CreateObjects.
		/// </summary>
		public LegacyUIJobWeaponItem(RectTransform parent, FieldMessageResource message)
			:base(parent)
		{
			_message = message;
			rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
		}

		/// <summary>
		/// Used for cloned rows; rectTransform and gameObject stay unset until Duplicate assigns
		/// them.
		/// </summary>
		public LegacyUIJobWeaponItem(FieldMessageResource message){
			_message = message;
		}

		/// <summary>
		/// Creates the children in a fixed order: base, line, button, rarity, selection, help,
		/// equip slot, level number, name, explanation, level label, button label, job icon.
		/// Duplicate reads them back by sibling index in this order, so any change here must also
		/// be made there.
		/// </summary>
		public void CreateObjects(LegacyUICreator uiCreator){
			//------------------------------------------------------------
			Object commonUIResource = UIResource.getResource(UIPreset.GetCommonTexture());
			Object numberUIResource = UIResource.getResource(UIResource.NUM.TITLE_ILLUST);
			Object localuzeResource = UIResource.getResource(UIPreset.GetLocalizeTexture());
			//------------------------------------------------------------
			_baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_baseImage.SetParent(rectTransform);
			_baseImage.SetAnchor(RectTransformAnchor.Center);
			_baseImage.SetImage(commonUIResource);
			_baseImage.SetUVPixel(512, 88, 56, 56);
			_baseImage.SetNinePatchBorder(24.0f, 24.0f, 24.0f, 24.0f);
			// Temporary size; the SetSize call at the end resizes the panel to Width x Height
			// (512x136) through the override.
			_baseImage.SetSize(512, 140);
			//------------------------------------------------------------
			_lineImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_lineImage.SetParent(rectTransform);
			_lineImage.SetAnchor(RectTransformAnchor.Center);
			_lineImage.SetImage(commonUIResource);
			_lineImage.SetUVPixel(536, 496, 24, 8);
			_lineImage.SetNinePatchBorder(8.0f, 0.0f, 8.0f, 0.0f);
			_lineImage.SetSize(392, 8);
			_lineImage.SetPosition(48, 17);
			//------------------------------------------------------------
			_buttonImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_buttonImage.SetParent(rectTransform);
			_buttonImage.SetAnchor(RectTransformAnchor.BottomRight);
			_buttonImage.SetImage(commonUIResource);
			_buttonImage.SetUVPixel(584, 400, 56, 48);
			_buttonImage.SetNinePatchBorder(24.0f, 0.0f, 24.0f, 0.0f);
			_buttonImage.SetSize(104, 48);
			_buttonImage.SetPosition(-76, 56);

			_rarity.CreateObjects(rectTransform,uiCreator);
			_rarity.SetAnchor(RectTransformAnchor.TopLeft);
			_rarity.SetPosition(120,-16);
			//------------------------------------------------------------
			_selectedImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_selectedImage.SetParent(rectTransform);
			_selectedImage.SetAnchor(RectTransformAnchor.Center);
			_selectedImage.SetImage(commonUIResource);
			_selectedImage.SetUVPixel(736, 88, 56, 56);
			_selectedImage.SetNinePatchBorder(24.0f, 24.0f, 24.0f, 24.0f);
			_selectedImage.SetSize(512, 140);
			// Hidden until SetIsSelected(true) shows it.
			_selectedImage.SetActive(false);
			//------------------------------------------------------------
			_helpButton = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_helpButton.SetParent(rectTransform); 
			_helpButton.SetAnchor(RectTransformAnchor.TopLeft);
			_helpButton.SetImage(localuzeResource);
			_helpButton.SetUVPixel(112, 304, 32, 32);
			_helpButton.SetSize(32, 32);
			_helpButton.SetPosition(24,-30);
			//------------------------------------------------------------

			_equipSlot.CreateObjects(rectTransform, uiCreator);
			_equipSlot.SetAnchor(RectTransformAnchor.TopLeft);
			_equipSlot.SetPosition(190,-16);

			//------------------------------------------------------------
			_levelImage = uiCreator.CreateNumberClipRectRawImage();
			_levelImage.rectTransform.SetParent(rectTransform,false);
			_levelImage.rectTransform.SetAnchor(RectTransformAnchor.Right);
			_levelImage.texture = numberUIResource as Texture2D;
			UIResource.setGraphicAlphaSplitMaterial(_levelImage.texture, true, _levelImage);
			// SetLevel switches between this base row of the number texture and the one at y 464.
			_levelImage.SetBaseUV(new Vector2(0,432));
			_levelImage.SetBaseSize(new Vector2(24,32));
			_levelImage.SetDigit(3);
			_levelImage.SetAnchor(NumberRawImageAnchor.Center);
			_levelImage.rectTransform.sizeDelta = new Vector2(48,32);
			_levelImage.rectTransform.anchoredPosition = new Vector2(-52,-34);
			//------------------------------------------------------------
			_nameText = uiCreator.CreateClipRectText();
			_nameText.transform.SetParent(rectTransform,false);
			_nameText.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			_nameText.alignment = TextAnchor.UpperLeft;
			_nameText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_nameText.SetFontSize(22);
			Vector2 nameTextSize = new Vector2(264,22);
			_nameText.rectTransform.sizeDelta = nameTextSize;
			// Each text offset is written as corner plus half the size. For 264x22 this gives
			// (108+132, -(25+11)) = (240, -36).
			_nameText.rectTransform.anchoredPosition = new Vector2(108+nameTextSize.x*0.5f,-(25+nameTextSize.y*0.5f));
			//------------------------------------------------------------
			_explanationText = uiCreator.CreateClipRectText();
			_explanationText.transform.SetParent(rectTransform,false);
			_explanationText.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			_explanationText.alignment = TextAnchor.UpperLeft;
			_explanationText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_explanationText.SetFontSize(22);
			Vector2 expTextSize = new Vector2(286,66);
			_explanationText.rectTransform.sizeDelta = expTextSize;
			_explanationText.rectTransform.anchoredPosition = new Vector2(19+expTextSize.x*0.5f,-(55+expTextSize.y*0.5f));
			//------------------------------------------------------------
			_levelText = uiCreator.CreateClipRectText();
			_levelText.transform.SetParent(rectTransform,false);
			_levelText.rectTransform.SetAnchor(RectTransformAnchor.Right);
			_levelText.alignment = TextAnchor.MiddleLeft;
			_levelText.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			_levelText.SetFontSize(22);
			_levelText.text = _message.jobChangeMenuMessage.GetMessage(1201);
			Vector2 levelTextSize = new Vector2(22,22);
			_levelText.rectTransform.sizeDelta = levelTextSize;
			// Measured from the right anchor: (-(80+11), -(25+11)) = (-91, -36).
			_levelText.rectTransform.anchoredPosition = new Vector2(-(80+levelTextSize.x*0.5f),-(25+levelTextSize.y*0.5f));
			//------------------------------------------------------------
			_buttonText = uiCreator.CreateClipRectText();
			_buttonText.transform.SetParent(rectTransform,false);
			_buttonText.rectTransform.SetAnchor(RectTransformAnchor.BottomRight);
			_buttonText.alignment = TextAnchor.MiddleCenter;
			_buttonText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_buttonText.SetOutlineEnabled(true);
			_buttonText.SetFontSize(22);
			Vector2 buttonTextSize = new Vector2(66,22);
			_buttonText.rectTransform.sizeDelta = buttonTextSize;
			// Measured from the bottom-right anchor: (-(44+33), 47+11) = (-77, 58).
			_buttonText.rectTransform.anchoredPosition = new Vector2(-(44+buttonTextSize.x*0.5f), (47+buttonTextSize.y*0.5f));
			//------------------------------------------------------------
			_jobIconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_jobIconImage.SetParent(rectTransform);
			_jobIconImage.SetAnchor(RectTransformAnchor.TopLeft);
			_jobIconImage.SetSize(50, 50);
			_jobIconImage.SetPosition(70, -35);
			_jobIconImage.SetActive(true);

			//------------------------------------------------------------
			SetSize(Width, Height);
		}
		/// <summary>
		/// Rebinds this item to an instantiated copy of a built row. The copy is reparented without
		/// keeping its world position, and each child is wrapped by sibling index while count
		/// advances. Rarity and equip slot consume their own children through the shared ref count.
		/// </summary>
		public void Duplicate(RectTransform parent, GameObject res){
			//------------------------------------------------------------
			_parent = parent;
			gameObject = res;
			rectTransform = res.GetComponent<RectTransform>();
			rectTransform.SetParent(parent,false);

			int count = 0;
			Transform trans = res.transform;
			_baseImage = new LegacyUIRawImage(trans.GetChild(count++).GetComponent<RawImage>());
			_lineImage = new LegacyUIRawImage(trans.GetChild(count++).GetComponent<RawImage>());
			_buttonImage = new LegacyUIRawImage(trans.GetChild(count++).GetComponent<RawImage>());
			_rarity.Duplicate(trans,ref count);
			_selectedImage = new LegacyUIRawImage(trans.GetChild(count++).GetComponent<RawImage>());
			_helpButton = new LegacyUIRawImage(trans.GetChild(count++).GetComponent<RawImage>());

			_equipSlot.Duplicate(trans,ref count);

			_levelImage = trans.GetChild(count++).GetComponent<NumberRawImage>();
			_nameText = trans.GetChild(count++).GetComponent<CustomText>();
			_explanationText = trans.GetChild(count++).GetComponent<CustomText>();
			_levelText = trans.GetChild(count++).GetComponent<CustomText>();
			_buttonText = trans.GetChild(count++).GetComponent<CustomText>();
			_jobIconImage = new LegacyUIRawImage(trans.GetChild(count++).GetComponent<RawImage>());
		}
		/// <summary>
		/// Keeps the background panel the same size as the row, which also sets the hit area used
		/// by GetPushedFlag.
		/// </summary>
		public override void SetSize(float _width, float _height){
			base.SetSize(_width, _height);
			_baseImage.SetSize(_width, _height);
		}

		/// <summary>
		/// Starts the job icon load and tries to show it at once; if it is not ready, the list's
		/// Update keeps polling UpdateJobIcon. The switch depends on _buttonType, so SetButtonType
		/// must run first. Enable tint and selection are applied last from the entry, so a recycled
		/// row drops the previous entry's state.
		/// </summary>
		public void SetData(UIJobWeaponItemData inData, MasterDatas masterData, UIResourceManager uiResourceManager) {
			data = inData;

			string LanguageTexturePath = TextUtil.GetJobIconFilename(data.jobId);
			_jobIconResource = uiResourceManager.startLoading(LanguageTexturePath);
			UpdateJobIcon();

			//------------------------------------------------------------
			_nameText.text = data.masterData.name;
			_explanationText.text = TextUtil.Replace("TODO:<x0>専用武器", masterData.masterJobData.GetById(data.jobId).jobName);

			// With ButtonType.None no case matches, so only the texts, icon, tint and selection
			// are updated.
			switch (_buttonType) {
				case ButtonType.BuildUp: 
				case ButtonType.ReSelection: 
					SetLevel(data.uniqueData.buildup, masterData);
					_equipSlot.UpdateSlot(data.uniqueData.itemSlotDatas);
					_rarity.SetRareRank(data.masterData.rareRank,5);
					_buttonText.SetActive(true);
					_buttonImage.SetActive(true);
					break;
				case ButtonType.Discard:
					SetLevel(data.uniqueData.buildup, masterData);
					_equipSlot.UpdateSlot(data.uniqueData.itemSlotDatas);
					_rarity.SetRareRank(data.masterData.rareRank,5);
					// Entries with enable false get a replacement name, and their action button is
					// hidden.
					if (!data.enable) {
						_nameText.text = "TODO:未所持";
					}
					_buttonText.SetActive(data.enable);
					_buttonImage.SetActive(data.enable);
					break;
				// Level, slots and rarity are already cleared by SetButtonType for this type; only
				// the button's visibility depends on the entry here.
				case ButtonType.Receive:
					if (!data.enable) {
						_nameText.text = "TODO:取得済";
						_buttonText.SetActive(false);
						_buttonImage.SetActive(false);
					}
					_buttonText.SetActive(data.enable);
					_buttonImage.SetActive(data.enable);
					break;
			}

			// Runs after the switch so the tint also covers the parts that were just shown.
			SetEnable(data.enable);
			SetIsSelected(data.selected);

		}
		/// <summary>
		/// Stores the flag in the bound entry and tints every part. White keeps the original
		/// colours, since multiplying by white changes nothing; otherwise GRAYOUT_COLOR is used.
		/// </summary>
		public void SetEnable(bool b){
			data.enable = b;
			if (data.enable) {
				SetColor(Color.white);
			}
			else {
				SetColor(UIGlobal.GRAYOUT_COLOR);
			}
		}
		/// <summary>
		/// Reads data.masterData.rareRank, so data must already be assigned. For a maxBuildLevel of
		/// 50, levels 50 and above use the base row at y 464, while level 49 uses y 432.
		/// </summary>
		public void SetLevel(int level,MasterDatas masterData){
			_levelImage.SetValue(level);
			RarityBaseData rarityData = masterData.masterRarityBaseData.GetById(data.masterData.rareRank);
			int maxLevel = rarityData.maxBuildLevel;

			if (maxLevel <= level) {
				_levelImage.SetBaseUV(new Vector2(0,464));
			}
			else {
				_levelImage.SetBaseUV(new Vector2(0,432));
			}
		}
		/// <summary>
		/// Sets which level and help parts are visible and sets the button label. It does not show
		/// or hide the button image itself, because SetData does that per entry.
		/// </summary>
		public void SetButtonType(ButtonType type){
			_buttonType = type;
			switch (_buttonType) {
				case ButtonType.BuildUp: 
					_levelImage.SetActive(true);
					_levelText.SetActive(true);
					_helpButton.SetActive(true);
					_buttonText.text = "TODO:進化";
					break;	
				case ButtonType.Discard: 
					_levelImage.SetActive(true);
					_levelText.SetActive(true);
					_helpButton.SetActive(true);
					_buttonText.text = "TODO:破棄";
					break;	
				case ButtonType.Receive: 
					// A Receive row shows no slots and no rarity stars, and SetData does not
					// refill them for this type.
					_equipSlot.UpdateSlot(null);
					_levelImage.SetActive(false);
					_levelText.SetActive(false);
					_helpButton.SetActive(true);
					_rarity.SetRareRank(0,0);
					_buttonText.text = "TODO:受取";
					break;	
				case ButtonType.ReSelection: 
					_levelImage.SetActive(true);
					_levelText.SetActive(true);
					_helpButton.SetActive(false);
					_buttonText.text = "TODO:選択";
					break;	
			}
		}

		/// <summary>
		/// Multiplies each text's base colour by the tint component-wise. The button label starts
		/// from white, while the other texts start from the preset colour.
		/// </summary>
		public void SetColor(Color color){
			_baseImage.SetColor(color);
			_lineImage.SetColor(color);
			_buttonImage.SetColor(color);
			_jobIconImage.SetColor(color);

			_equipSlot.SetColor(color);
			_rarity.SetColor(color);

			_levelImage.color = color;
			Color textColor = UIPreset.GetNormalTextColor();
			_nameText.color = textColor*color;
			_explanationText.color = textColor*color;
			_levelText.color = textColor*color;
			_buttonText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE*color;
		}

		public void SetIsSelected(bool b){
			data.selected = b;
			_selectedImage.SetActive(b);
		}
		public bool GetIsSelected(){
			return data.selected;
		}
		public bool GetIsEnable(){
			return data.enable;
		}
		public ButtonType GetButtonType(){
			return _buttonType;
		}

		/// <summary>
		/// The action button is tested before the help icon, so if both contain the point the
		/// result is Button. Inactive parts are ignored, and pressEventCamera converts the screen
		/// point.
		/// </summary>
		public PushedButtonType GetPushedButtonType(PointerEventData e){
			PushedButtonType result = PushedButtonType.Base;
			if (_buttonImage.IsActive() && _buttonImage.GetRectTransform().RectangleContainsScreenPoint(e.position, e.pressEventCamera)) {
				result = PushedButtonType.Button;
			}else if (_helpButton.IsActive() && _helpButton.GetRectTransform().RectangleContainsScreenPoint(e.position, e.pressEventCamera)) {
				result = PushedButtonType.Help;
			}
			return result;
		}
		/// <summary>
		/// True only if the point lies inside the active background panel; the list uses this to
		/// find which row was released on.
		/// </summary>
		public bool GetPushedFlag(PointerEventData e){
			bool result = false;
			if (_baseImage.IsActive() && _baseImage.GetRectTransform().RectangleContainsScreenPoint(e.position, e.pressEventCamera)) {
				result = true;
			}
			return result;
		}

		/// <summary>
		/// ジョブアイコンの更新
		/// </summary>
		public void UpdateJobIcon(){
			// Clears the pending resource after applying it, so later per-frame calls do nothing
			// until SetData starts a new load.
			if (_jobIconResource != null && _jobIconResource.IsReady() && _jobIconImage != null) {
				_jobIconImage.SetImage(_jobIconResource.GetResource());
				_jobIconImage.SetActive(true);
				_jobIconResource = null;
			}
		}
	}
	/// <summary>
	/// Owns the animated root, the window and the scroll area. It acts as the table listener for
	/// pointer events and as the loop object for animation ticks.
	/// </summary>
	public class LegacyUIJobWeaponItemList : IUIAnimationLoop, LegacyUITableViewListener
	{
		/// <summary>
		/// BuildUp to ReSelection map one-to-one onto row ButtonTypes in SetListType; None and Num
		/// map to ButtonType.None. The value is also passed to the context to choose the data list.
		/// </summary>
		public enum ListType {
			None,
			BuildUp,
			Discard,
			Receive,
			ReSelection,

			Num,
		}
		public const int Width = 552;
		public const int Height = 636;

		public const int ScrollAreaWidth = 512;
		public const int ScrollAreaHeight = 512;

		/// <summary>
		/// A 512-pixel viewport over 136-pixel rows (512/136 ≈ 3.8) can show parts of at most five
		/// rows at once, and these rows are recycled as the list scrolls.
		/// </summary>
		private const int ItemNum = 5;

		private JobWeaponMenuContext _context;
		private ListType _listType = ListType.None;
		/// <summary>
		/// Shared by all rows for loading job icons.
		/// </summary>
		private UIResourceManager _uiResourceManager = new UIResourceManager(10);
		private LegacyUIListBase<UIJobWeaponItemData,LegacyUIJobWeaponItem> _scrollArea;
		private LegacyUIAnimationObjectNew _animObject;
		private LegacyUIMenuWindow _window;
		private LegacyUICreator _uiCreator;
		private UICanvas _uiCanvas;
		public OnPointerUpCallBack pointerUpCallBack;
		public OnAnimationEndCallBack animationEndCallBack;
		public delegate void OnPointerUpCallBack(UIJobWeaponItemData jobWeaponData,LegacyUIJobWeaponItem.PushedButtonType pushedButtonType);
		public delegate void OnAnimationEndCallBack();
		/// <summary>
		/// Set by the Start*Animation methods and cleared once UpdateLoopAnimation sees the
		/// animation finish, so the end callback fires once per request.
		/// </summary>
		private bool _isRequestAnimation;
		
		/// <summary>
		/// Builds a hidden root that slides in from the left and registers itself as its loop
		/// object. It then creates the window and a reusing scroll area with UpdateItem as the
		/// row-fill callback, creates the rows and sizes the whole window.
		/// </summary>
		public LegacyUIJobWeaponItemList(UICanvas uiCanvas, LegacyUICreator uiCreator,JobWeaponMenuContext inContext){
			_uiCanvas = uiCanvas;
			_context = inContext;
			_uiCreator = uiCreator;
			//------------------------------------------------------------------------------
			_animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform,"JobWeaponMenu");
			_animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromLeft);
			_animObject.SetAnchor(RectTransformAnchor.LeftCenter);
			_animObject.SetActive(false);
			_animObject.SetLoopObject(this);
			RectTransform parent = _animObject.GetTransform();
			//------------------------------------------------------------
			_window = new LegacyUIMenuWindow(parent,uiCreator);	
			_window.SetTitle("TODO:window");
			//------------------------------------------------------------
			_scrollArea = new LegacyUIListBase<UIJobWeaponItemData, LegacyUIJobWeaponItem>(parent,"ScrollArea");
			_scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical,
			                                   ScrollAreaWidth,
			                                   LegacyUIJobWeaponItem.Height,
			                                   ScrollAreaWidth, ScrollAreaHeight,
			                                   this, uiCreator);
			_scrollArea.updateItemCallBack = UpdateItem;
			_scrollArea.SetReuse(true);

			CreateMenuItem(ItemNum);
			SetSize(Width, Height);
		}
		/// <summary>
		/// Nulls the fields after destroying them, so a second call does nothing.
		/// </summary>
		public void Destroy(){
			if (_scrollArea != null) {
				_scrollArea.Destroy();
				_scrollArea = null;
			}
			if (_animObject != null) {
				_animObject.Destroy();
				_animObject = null;
			}
		}

		/// <summary>
		/// Called every frame; ticks the scroll area and polls icon loads, but only for active
		/// rows.
		/// </summary>
		public void Update(){
			_scrollArea.Update();
			for (int i = 0; i < _scrollArea.GetItemCount(); i++) {
				if (_scrollArea.GetItem(i).IsActive()) {
					_scrollArea.GetItem(i).UpdateJobIcon();
				}
			}

		}
		/// <summary>
		/// Fetches the data list for the current type, resets the scroll area and shows the entry
		/// count in the window title area.
		/// </summary>
		public void UpdateList(){
			List<UIJobWeaponItemData> weaponList = _context.jobWeaponDataList.GetJobWeaponDataList(_listType);

			_scrollArea.SetData(weaponList);
			InitList();
			_window.SetCount(_scrollArea.GetDataCount().ToString());
		}
		private void InitList(){
			_scrollArea.InitList();
			_scrollArea.ShowEmptyText("TODO:データがありません",_uiCreator);
		}
		
		/// <summary>
		/// Row 0 must be fully built before the loop reaches i = 1, because every later row is an
		/// Instantiate copy of row 0's game object rebound by Duplicate.
		/// </summary>
		private void CreateMenuItem(int num){
			_scrollArea.CreateMenuItems(num);
			RectTransform content = _scrollArea.GetContentRectTransform();
			for (int i = 0; i < num; i++) {
				LegacyUIJobWeaponItem item;
				if (i < 1) {
					item = new LegacyUIJobWeaponItem(content,_context.messageResource);
					item.CreateObjects(_uiCreator);
				}
				else {
					GameObject res = GameObject.Instantiate<GameObject>( _scrollArea.GetItem(0).gameObject);
					item = new LegacyUIJobWeaponItem(_context.messageResource);
					item.Duplicate(content, res);
				}
				_scrollArea.AddScrollItem(item);
			}
		}

		/// <summary>
		/// Reports the first entry to the callback as a Base press. When the list is empty it
		/// reports null, so the listener must accept null. Visible rows are then highlighted by
		/// jobId match, so every active row sharing the first entry's jobId becomes selected.
		/// </summary>
		public void SelectItemFirst(){
			UIJobWeaponItemData data = null;
			if (0 < _scrollArea.GetDataCount()) {
				data = _scrollArea.GetData(0);
			}
			if (pointerUpCallBack != null) pointerUpCallBack(data,LegacyUIJobWeaponItem.PushedButtonType.Base);

			if (data != null) {
				for (int i = 0; i < _scrollArea.GetItemCount(); i++) {
					LegacyUIJobWeaponItem item = _scrollArea.GetItem(i);
					if (item.IsActive()) {
						bool check = data.jobId == item.data.jobId;
						item.SetIsSelected(check);
					}
				}
			}
		}

		public void SetSize(float width,float height){
			_animObject.SetSize(width,height);
			_window.SetSize(width, height);
		}

		public void SetEnableControl(bool b){
			_scrollArea.SetEnableControl(b);
		}

		/// <summary>
		/// Returns early if the type is unchanged. Otherwise it relabels every row, then clears
		/// selection on the data still held by the scroll area (the previous type's list) before
		/// UpdateList loads the new one.
		/// </summary>
		public void SetListType(ListType type){
			if (_listType == type) {
				return;
			}
			_listType = type;
			LegacyUIJobWeaponItem.ButtonType buttonType = LegacyUIJobWeaponItem.ButtonType.None;
			switch (_listType) {
				case ListType.BuildUp: buttonType = LegacyUIJobWeaponItem.ButtonType.BuildUp;
					break;
				case ListType.Discard: buttonType = LegacyUIJobWeaponItem.ButtonType.Discard;
					break;
				case ListType.Receive: buttonType = LegacyUIJobWeaponItem.ButtonType.Receive;
					break;
				case ListType.ReSelection: buttonType = LegacyUIJobWeaponItem.ButtonType.ReSelection;
					break;
			}

			for (int i = 0; i < _scrollArea.GetItemCount(); i++) {
				LegacyUIJobWeaponItem item = _scrollArea.GetItem(i);
				item.SetButtonType(buttonType);
			}

			//セレクトを全て外します
			for (int i = 0; i < _scrollArea.GetDataCount(); i++) {
				UIJobWeaponItemData itemData = _scrollArea.GetData(i);
				itemData.selected = false;
			
			}
			UpdateList();
		}
		
		public ListType GetListType(){
			return _listType;
		}

		/// <summary>
		/// Position is canvas left plus 144 plus half the Width (276), and canvas bottom plus half
		/// the Height (318) minus 2.
		/// </summary>
		public void LocateObjects(){
			float fieldLeftPosition = _uiCanvas.getCoords().getLeftX();
			float bottomY = _uiCanvas.getCoords().getBottomY();
			float left = fieldLeftPosition + 160 - 16;
			_animObject.SetPosition(left+(Width*0.5f), bottomY + (Height*0.5f) - 2);
		}

		/// <summary>
		/// CallBack
		/// </summary>
		public void UpdateItem(int showIndex,int allIndex){
			LegacyUIJobWeaponItem item = _scrollArea.GetItem(showIndex);
			UIJobWeaponItemData weaponData = _scrollArea.GetData(allIndex);

			item.SetData(weaponData,_context.masterDatas,_uiResourceManager);
		}

		public void OnPointerDown(PointerEventData e, int viewIndex){
			
		}
		/// <summary>
		/// The row is found by hit-testing every active row's panel, taking the first match. If no
		/// row matches, nothing happens: no sound, and the selection is unchanged.
		/// </summary>
		public void OnPointerUp(PointerEventData e, int viewIndex){
			bool check = false;
			int itemIndex = 0;
			LegacyUIJobWeaponItem.PushedButtonType buttonType = LegacyUIJobWeaponItem.PushedButtonType.Base;
			for (int i = 0; i < _scrollArea.GetItemCount(); i++) {
				LegacyUIJobWeaponItem item2 = _scrollArea.GetItem(i);
				if (item2.IsActive() && item2.GetPushedFlag(e)) {
					buttonType = item2.GetPushedButtonType(e);
					itemIndex = i;
					check = true;
					break;
				}
			}
			if (check) {
				SoundManager.PlaySE(1004);
				// Clears selection on every entry, including those not shown, so at most the hit
				// row's entry ends up selected.
				for (int i = 0; i < _scrollArea.GetDataCount(); i++) {
					_scrollArea.GetData(i).selected = false;
				}
				for (int i = 0; i < _scrollArea.GetItemCount(); i++) {
					LegacyUIJobWeaponItem item2 = _scrollArea.GetItem(i);

					// Inactive rows are skipped; their entries were already cleared by the loop
					// above.
					bool checkSelect = i == itemIndex;
					if (item2.IsActive()) {
						item2.SetIsSelected(checkSelect);
					}
				}

				if (pointerUpCallBack != null) pointerUpCallBack(_scrollArea.GetItem(itemIndex).data,buttonType);
			}
		}

		public bool IsAnimation(){
			return _animObject.IsAnimation();
		}
		public bool IsOpen(){
			return _animObject.IsOpen();
		}
		public void StartOpenAnimation(){
			_isRequestAnimation = true;
			_animObject.StartOpenAnimation();
		}
		public void StartCloseAnimation(){
			_isRequestAnimation = true;
			_animObject.StartCloseAnimation();
		}
		/// <summary>
		/// Called on each animation tick. On the first tick after a requested open or close has
		/// stopped, it fires animationEndCallBack once. It forwards t to the scroll area on every
		/// tick.
		/// </summary>
		public void UpdateLoopAnimation(float t){
			if (_isRequestAnimation && !_animObject.IsAnimation()) {
				if (animationEndCallBack != null) animationEndCallBack();
				_isRequestAnimation = false;
			}

			_scrollArea.UpdateLoopAnimation(t);
		}
	}
}
