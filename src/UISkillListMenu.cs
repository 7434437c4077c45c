/*
 * Shows a character's card-type skills in a three-column scrolling grid inside a tab window, with
 * a details button and sort and filter buttons. Open chooses the mode and tabs, then calls
 * UpdateList. UpdateList rebuilds the data rows from the current skill deck, equipment and job,
 * filters and sorts them, and hands them to the scroll area. The scroll area then calls UpdateItem
 * to bind rows to a fixed pool of reused item views. Selection is kept in _selectedIndex and in a
 * selected flag on each row; pointer input, SelectSkill and SelectItem change it and report
 * through the public callbacks. Update must run every frame to poll the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro{
	public class UISkillListMenu : LegacyUITableViewListener {
		public delegate void OnPointerUpButtonCallBack(UISKillListMenuItem.ButtonType buttonType, UISkillListData skillData);
		public delegate void OnPointerUpSelectedCallBack(UISkillListData skillData);
		public delegate void OnPointerUpDeselectionCallBack(UISkillListData skillData, bool selected);
		public delegate void OnPointerUpSortFilterButtonCallBack();
	
		/// <summary>
		/// EditDeck gives a single tab, marks every row as equip mode, and lets a second tap on a
		/// selected row equip or unequip it; List gives two tabs, and a second tap does nothing.
		/// </summary>
		public enum MenuType
		{
			EditDeck,
			List,
		};

		/// <summary>
		/// The values also serve as tab tags, so Update can cast a pushed tag straight back to a
		/// ListType.
		/// </summary>
		public enum ListType
		{
			// 全てのスキル
			All,
			// スキルコンボ欄から
			SkillComboList,
			
			Max,
		};

		public const int Width = 550;
		public const int Height = 600;
		private const float HeaderHeight = 76.0f;
		private const float FooterHeight = 80.0f;
		/// <summary>
		/// Number of item views created once and reused for any number of data rows, because the
		/// constructor turns reuse on.
		/// </summary>
		private const int ScrollItemNum = 18;
		private const float ScrollFrameWidth = 510.0f;
		public const int ScrollAreaWidth = 490;
		public const int ScrollAreaHeight = 482;
		/// <summary>
		/// SelectSkill hard-codes 3 per row when it computes the scroll target, so changing this
		/// also requires changing that code.
		/// </summary>
		private const int ScrollColumn = 3;

		private MenuType                              _menuType;
		private ListType                              _listType;
		private bool                                  _isDeckMax = false;
		private CharacterStatus                       _characterStatus;
		private UIResourceManager                     _uiResourceManager = new UIResourceManager(20);
		private UITabWindow                           _tabWindow;
		private LegacyUIRawImage                      _baseImage;
		private UISortFilterButton                   _sortFilterButton;
		private LegacyUIListBase<UISkillListData, UISKillListMenuItem> _scrollArea;
		private LegacyUIRawImageButton                _detailsButton;
		private UISkillDetailMenu                    _detailsMenu;
		/// <summary>
		/// Index into the sorted data rows, not into the views; -1 means nothing is selected.
		/// UpdateList resets it.
		/// </summary>
		private int                                   _selectedIndex = -1;
		/// <summary>
		/// Empty until SetFilterList is called; UpdateList passes it to the skip check for each
		/// skill.
		/// </summary>
		private SortFilterTypeData[]				              _filterList = {};
		private HaveSkillSortType				      _sortType = HaveSkillSortType.ObtainedTimeAsc;
		private FieldContext _context;
		private Inventory _inventory;
		private LegacyUICreator _uiCreator;
		/// <summary>
		/// Cached from IsDeckMax by UpdateList and ChangeEquip, and passed to every item redraw so
		/// views can reflect a full deck.
		/// </summary>
		MasterDatas _masterDatas;

		public OnPointerUpButtonCallBack pointerUpButtonCallBack = null;
		public OnPointerUpSelectedCallBack pointerUpSelectedCallBack = null;
		public OnPointerUpDeselectionCallBack pointerUpDeselectionCallBack = null;
		public OnPointerUpSortFilterButtonCallBack pointerUpFilterButtonCallBack = null;
		public OnPointerUpSortFilterButtonCallBack pointerUpSortButtonCallBack = null;
		public UISkillDetailMenu.OnPointerUpEquipButtonCallBack pointerUpEquipButtonCallBack = null;

		public UISkillListMenu(RectTransform parent, FieldContext context, Inventory inventory,
		                       UIResourceManager uiResourceManager, LegacyUICreator uiCreator,
		                       MasterDatas masterDatas){
			_context = context;
			_inventory = inventory;
			_uiCreator = uiCreator;
			_masterDatas = masterDatas;
			// Replaces the manager built by the field initializer, so Destroy later clears the
			// manager passed in here.
			_uiResourceManager = uiResourceManager;
			UnityEngine.Object resource = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);
			_tabWindow = new UITabWindow(parent, uiCreator);
			_baseImage = LegacyUIUtil.CreateBaseImage(LegacyUIRawImage.ImageType.NinePatch, resource, uiCreator);
			_baseImage.SetAnchor(RectTransformAnchor.Top);
			_baseImage.SetParent(_tabWindow.GetRectTransform());
			_baseImage.SetSize(UISkillListMenu.ScrollFrameWidth, UISkillListMenu.Height);
			_scrollArea = new LegacyUIListBase<UISkillListData, UISKillListMenuItem>(_baseImage.GetRectTransform(), "ScrollArea");
			// SelectSkill's scroll math uses the same 144 spacing per row, so the two must stay in
			// step.
			_scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical,
				144,
				144,
				ScrollAreaWidth,
				ScrollAreaHeight,
				this,
				uiCreator);
			_scrollArea.SetScrollbarSize(ScrollAreaHeight - 16.0f);
			_scrollArea.SetScrollBarImproveImage();
			_scrollArea.updateItemCallBack = UpdateItem;
			_scrollArea.SetReuse(true);
			_scrollArea.SetVisibleArrow(false);
			_scrollArea.SetPadding(28.0f, 18.0f);
			_sortFilterButton = new UISortFilterButton(_tabWindow.GetRectTransform(), _uiCreator);
			_sortFilterButton.SetPosition(-118, 40.0f);
			_detailsButton = LegacyUIUtil.CreateGeneralButton(resource, uiCreator);
			_detailsButton.SetParent(_tabWindow.GetRectTransform());
			_detailsButton.SetAnchor(RectTransformAnchor.Bottom);
			_detailsButton.baseImage.SetColor(UIGlobal.IMAGE_COLOR_RED);
			_detailsButton.baseImage.SetAlphaColor(0.75f);
			_detailsButton.baseImage.AddShadowComponent();
			_detailsButton.baseImage.SetShadowColor(UIGlobal.SHADOW_COLOR);
			_detailsButton.baseImage.SetShadowOffset(UIGlobal.SHADOW_OFFSET);
			_detailsButton.SetText("詳細");
			_detailsButton.SetSize(130.0f, 56.0f);
			_detailsButton.SetColliderSize(160.0f,
			                                          UISkillListMenu.FooterHeight);
			_detailsButton.SetPosition(180.0f, 40.0f);
			// Views must exist before SetSize sets up the scroll bar and before any list is
			// opened.
			CreateMenuItems(ScrollItemNum);
			// The final sizing replaces the 482 scroll height above with the height derived in
			// SetSize, for example 444 for the default 600.
			SetSize(Width, Height);
		}


		private void InitTab()
		{
		}

		public void CreateMenuItems(int num){
			_scrollArea.CreateMenuItems(num);
			RectTransform contentRectTransform = _scrollArea.GetContentRectTransform();
			for(int i = 0; i < num; ++i){
				UISKillListMenuItem item;
				// Only the first view is built from scratch. Every later one clones view 0's
				// GameObject, so view 0 must be added before the loop reaches i = 1.
				if(i < 1){
					item = new UISKillListMenuItem(contentRectTransform, _uiResourceManager, _context.messageResource);
					item.CreateObjects(_uiCreator);
				}else{
					GameObject original = MonoBehaviour.Instantiate(_scrollArea.GetItem(0).gameObject);
					item = new UISKillListMenuItem(_uiResourceManager, _context.messageResource);
					item.Duplicate(contentRectTransform, original);
				}
				_scrollArea.AddScrollItem (item);
			}
		}

		public void Destroy(){
			if(_tabWindow != null){
				_tabWindow.Destroy();
				_tabWindow = null;
			}
			_uiResourceManager.deleteAll();
		}

		public void SetDetailsMenu(UISkillDetailMenu detailsMenu){
			_detailsMenu = detailsMenu;
		}

		/// <summary>
		/// Redraws the selected row after its data changed, but only when the view recorded in
		/// buttonIndex still shows that row, since views are rebound while scrolling.
		/// </summary>
		public void UpdateSelectData(){
			if (_selectedIndex >= 0) {
				UISkillListData data = _scrollArea.GetData (_selectedIndex);
				UISKillListMenuItem item = _scrollArea.GetItem (data.buttonIndex);
				if (data == item.skillData) {
					item.SetSkillData (data, _isDeckMax);
				}
			}
		}

		public void Update () {
			_scrollArea.Update();
			for (int i = 0; i < _scrollArea.GetItemCount (); i++) {
				if (_scrollArea.GetItem (i).gameObject.activeSelf) {
					_scrollArea.GetItem (i).Update ();
				}
			}
			// Switching tabs rebuilds the list and clears the selection. A push on the already
			// selected tab is ignored, and so is the details button in the same frame.
			int tag = _tabWindow.GetPushedTag();
			if(tag >= 0 && tag != _tabWindow.GetSelectTab()){
				SoundManager.PlaySE(1004);
				_tabWindow.SelectTabByTag(tag);
				UpdateList((UISkillListMenu.ListType)tag, _characterStatus, null);
			} else {
				// The details menu must have been supplied through SetDetailsMenu beforehand, or
				// this call has no menu to open.
				if(_detailsButton.GetPushedFlag() && _selectedIndex >=0){
					SoundManager.PlaySE(1004);
					UISkillDetailMenu.MenuType detailsMenuType;
					if(_menuType == MenuType.List){
						detailsMenuType = UISkillDetailMenu.MenuType.List;
					}else{
						detailsMenuType = UISkillDetailMenu.MenuType.EditDeck;
					}
					_detailsMenu.Open(detailsMenuType, _scrollArea.GetData(_selectedIndex));
				}
			}
			// The filter button takes precedence; a sort push in the same frame is not handled.
			if(_sortFilterButton.GetPushedFlagFilterButton()) {
				SoundManager.PlaySE(1004);
				if(pointerUpFilterButtonCallBack != null)
					pointerUpFilterButtonCallBack();
			} else if(_sortFilterButton.GetPushedFlagSortButton()) {
				SoundManager.PlaySE(1004);
				if(pointerUpSortButtonCallBack != null)
					pointerUpSortButtonCallBack();
			}
		}

		public void SetSize(float width, float height) {
			_tabWindow.SetSize(width, height);
			// The scroll region fills what remains between header and footer: 600 - 76 - 80 = 444.
			float scrollAreaHeight = height - HeaderHeight - FooterHeight;
			_baseImage.SetSize(ScrollFrameWidth, scrollAreaHeight);
			// The frame is placed below the header and centred on the remaining space: -76 - 444 *
			// 0.5 = -298.
			_baseImage.SetPosition(0.0f, -HeaderHeight - scrollAreaHeight * 0.5f);
			_scrollArea.SetScrollAreaSize(ScrollAreaWidth, scrollAreaHeight);
			_scrollArea.SetScrollbarSize(scrollAreaHeight - 16.0f);
			_scrollArea.InitScrollBar();
		}

		public Vector2 GetSize() {
			return _tabWindow.GetSize();
		}

		public void SetPosition(float x, float y) {
			_tabWindow.SetPosition(x, y);
		}

		public bool IsActive(){
			return _tabWindow.IsActive();
		}

		/// <summary>
		/// Differs from SetEnableControl only in how the details button and the sort/filter button
		/// are switched.
		/// </summary>
		public void TotalizedEnableStatedChanged(bool enable){
			_scrollArea.SetEnableControlTableView(enable);
			_scrollArea.SetScrollAreaEnabled(enable);
			_detailsButton.SetEnableControl(enable);
			_sortFilterButton.TotalizedEnableStatedChanged(enable);
		}

		public void SetEnableControl(bool b){
			_scrollArea.SetEnableControlTableView(b);
			_scrollArea.SetScrollAreaEnabled(b);
			_detailsButton.SetEnableControlReserve(b);
			_sortFilterButton.SetEnableControl(b);
		}

		/// <summary>
		/// characterStatus is stored and used by every later rebuild, including tab switches and
		/// ChangeEquip, so it must not be null.
		/// </summary>
		public void Open(MenuType menuType, CharacterStatus characterStatus, CharacterData characterData){
			_menuType = menuType;
			if(menuType == MenuType.EditDeck){
				_tabWindow.InitTab(1);
				_tabWindow.SetTab((int)ListType.All, (int)ListType.All, "スキル一覧");
				UpdateList(ListType.All, characterStatus, characterData);

			}else{
				_tabWindow.InitTab(2);

				_tabWindow.SetTab((int)ListType.All, (int)ListType.All, "リスト");
				_tabWindow.SetTab((int)ListType.SkillComboList, (int)ListType.SkillComboList, "協力技");
				_tabWindow.SelectTabByTag((int)ListType.All);
				UpdateList(ListType.All, characterStatus, characterData);
			}

			_tabWindow.CalledChangedScreenSize();

		}

		/// <summary>
		/// characterData is not read here, which is why tab switches can pass null.
		/// </summary>
		public void UpdateList(ListType listType, CharacterStatus characterStatus, CharacterData characterData){
			_listType = listType;
			_characterStatus = characterStatus;

			UpdateList();
		}

		public void UpdateList(){
			// Rebuilding invalidates row indices, so the selection is dropped and the details
			// button is dimmed and disabled until something is selected again.
			_detailsButton.SetAlphaColor(0.25f);
			_detailsButton.SetEnableControlReserve(false);
			_selectedIndex = -1;
			_scrollArea.ClearData();
			StatusSkill statusSkill = _characterStatus.statusSkill;
			// Equipped state is judged against the currently active deck only.
			SkillDeck skillDeck = statusSkill.skillDecks[statusSkill.currentSkillDeckIndex];
			int allCount = 0;
			_isDeckMax = IsDeckMax ();
			int cardIndex = 0;
			for(int i = 0; i < statusSkill.haveSkillNum; ++i){
				UniqueSkillData uniqueData = statusSkill.haveSkills[i];
				SkillData data = uniqueData.GetSkillData(_masterDatas);
				SkillData triggerData = null;
				bool isEquip = false;
				// Only card skills appear; every other skill type is skipped before any other
				// check.
				if(data.type != SkillData.SkillDataType.CARD){
					continue;
				}
				// In the combo tab, each row is the skill a card derives into, and the cards that
				// lead to it are collected in comboTrigger. Cards that derive into nothing are
				// left out.
				if(_listType == ListType.SkillComboList){
					if(data.matchComboDerive != 0){
						bool added = false;
						// This search covers only rows already added in this pass. If the derived
						// row was dropped by the filter, the next trigger builds a fresh one.
						for(int k = 0; k < _scrollArea.GetDataCount(); ++k){
							UISkillListData listData = _scrollArea.GetData(k);
							if(listData.masterData.id == data.matchComboDerive){
								added = true;
								ArrayExtension.Resize(ref listData.comboTrigger, listData.comboTrigger.Length + 1);
								listData.comboTrigger[listData.comboTrigger.Length - 1] = data;
								break;
							}
						}
						if(added){
							continue;
						}else {
							// Builds a level-1 placeholder whose unique id and skill id are both
							// the derived skill id. The deck and limit checks below then apply to
							// the derived skill, not the card.
							uniqueData = new UniqueSkillData ();
							uniqueData.uniqueId = data.matchComboDerive;
							uniqueData.skillId = data.matchComboDerive;
							uniqueData.level = 1;
							triggerData = data;
							data = uniqueData.GetSkillData(_masterDatas);
						}
					}else{
						continue;
					}
				}
			 	for(int j = 0; j < skillDeck.skillIds.Length; ++j){
			 		if(uniqueData.uniqueId == skillDeck.skillIds[j]){
						isEquip = true;
						break;
					}
				}
				bool cantUse = false;
				// A weapon-limited skill is unusable only when neither the main weapon nor the sub
				// weapon fits. With no main weapon, a fixed master item stands in for it; with no
				// sub weapon, a main-weapon mismatch alone makes it unusable.
				if(data.weaponLimit != 0){
				
					EquipData equipData = _characterStatus.equipData;
					UniqueItemData equipWeapon = equipData.GetItemUniqueData(EquipsIndex.MainWeapon, _inventory.bag);
					ItemData itemData;
					if(equipWeapon != null){
						itemData = equipWeapon.GetItemData(_masterDatas);
					}else{
						itemData = _masterDatas.masterItemData.GetById(21001);
					}

					if(!_masterDatas.masterWeaponFamilyRelationData.CheckUsableWeapon(data.weaponLimit, itemData.itemCategory)){
						UniqueItemData subWeapon = equipData.GetItemUniqueData(EquipsIndex.SubWeapon, _inventory.bag);
						if(subWeapon != null){
							ItemData subItemData = subWeapon.GetItemData(_masterDatas);
							if(!_masterDatas.masterWeaponFamilyRelationData.CheckUsableWeapon(data.weaponLimit, subItemData.itemCategory)){
								cantUse = true;
							}
						}else{
							cantUse = true;
						}
					}
				}
				if(cantUse == false){
					// The job limit is checked only when the weapon check passed, against the
					// character's current job.
					if(data.jobLimit != 0){
						int jobId = _characterStatus.growth.jobId;

						JobData jobData = _masterDatas.masterJobData.GetById(jobId);
						if(!_masterDatas.masterJobFamilyRelationData.CheckUsableJob(data.jobLimit, jobData.id)){
							cantUse = true;
						}
					}
				}

				int learnJobId;
				int learnJobLevel;
				int learnJobRank;
				// The learning job's id and rank feed the filter. When no learning job is found,
				// both default to 1.
				if(LegacyUIStatusWindow.GetLearnSkillJobIdAndLevel(data.id, _masterDatas.masterJobSkillData, out learnJobId, out learnJobLevel)){
					JobData learnJobData = _masterDatas.masterJobData.GetById(learnJobId);
					learnJobRank = learnJobData.rank;
				}else{
					learnJobId = 1;
					learnJobRank = 1;
				}
				
				//フィルター作業の開始
				if(LegacyUISortFilterSkill.IsSkipSkillFilter(data, learnJobId, learnJobRank, !cantUse, _masterDatas.masterJobFamilyRelationData, _filterList))
				{
					continue;
				}
				
				UISkillListData createData = new UISkillListData(uniqueData, data);
				createData.isEquip = isEquip;
				createData.cantUse = cantUse;
				createData.cardIndex = cardIndex;
				// Integer math adds 1% of the base value per level above 1. For example, base 200
				// at level 11 gives 200 + 200 * 10 / 100 = 220; at level 1 it stays 200.
				createData.attack = data.attackValue + ((data.attackValue * (uniqueData.level - 1)) / 100);
				// Cast time plus effect time is truncated and clamped to 0..99. For example, 3.7 +
				// 2.5 = 6.2 becomes 6.
				createData.cost = Mathf.Clamp((int)(data.GetCastTime() + data.GetEffectTime()), 0, 99);
				if(triggerData != null){
					createData.comboTrigger = new SkillData[1];
					createData.comboTrigger[0] = triggerData;
				}
				if(_menuType == MenuType.EditDeck){
					createData.isEquipMode = true;
				}
				_scrollArea.AddData(createData);
				cardIndex++;

				++allCount;
			}
			// allIndex is assigned after sorting, so it always equals a row's position in the
			// sorted data, which is what _selectedIndex and SelectItem compare against.
			Sort();
			for(int i = 0; i < _scrollArea.GetDataCount(); ++i)
			{
				_scrollArea.GetData(i).allIndex = i;
			}
			// Ceiling division fills the last partial row. For example, 7 rows give (7 + 2) / 3 =
			// 3 rows; an empty list gives 0.
			int row = (_scrollArea.GetDataCount() + ScrollColumn - 1) / ScrollColumn;
			_scrollArea.InitList(ScrollColumn, row, _scrollArea.GetDataCount());
		}

		/// <summary>
		/// Called by the scroll area whenever view startIndex should show data row allIndex. It
		/// records the view on the row as buttonIndex so later code can find and redraw it. Indices
		/// past the data count hide the view.
		/// </summary>
		public void UpdateItem(int startIndex, int allIndex){
			UISKillListMenuItem item = _scrollArea.GetItem(startIndex);
			UISkillListData data = null;
			if(allIndex < _scrollArea.GetDataCount()){
				
				item.SetActive(true);
					data = _scrollArea.GetData(allIndex);
					data.buttonIndex = startIndex;
					item.tag = data.uniqueData.uniqueId;
					item.SetSkillData (data, _isDeckMax);
			}else{
				item.SetActive(false);
			}
		}

		/// <summary>
		/// Counts deck slots holding a positive id; zero or negative ids count as empty.
		/// </summary>
		public int GetSkillDeckCount(SkillDeck skillDeck){
			int count = 0;
			for(int i = 0; i < skillDeck.skillIds.Length; ++i){
				if(skillDeck.skillIds[i] > 0){
					count += 1;
				}
			}
			return count;
		}
		
		/// <summary>
		/// The deck is full when every slot holds an id; a deck with zero slots also counts as
		/// full.
		/// </summary>
		public bool IsDeckMax(){
			StatusSkill statusSkill = _characterStatus.statusSkill;
			SkillDeck skillDeck = statusSkill.skillDecks[statusSkill.currentSkillDeckIndex];
			return (skillDeck.skillIds.Length == GetSkillDeckCount(skillDeck));
		}

		/// <summary>
		/// Selects by unique id even when the row is off screen, then scrolls its row to the top.
		/// For example, i = 7 gives row 2 and a target of 288; with content 1000 and view 482 the
		/// maximum is 518, so 288 is used.
		/// </summary>
		public void  SelectSkill(UISkillListData selectSkillData){
			if(selectSkillData.uniqueData == null){
				// データがないなら何もしない
				return;
			}
			int selectedIndex = -1;
			for(int i = 0; i < _scrollArea.GetDataCount(); i++){
				if(_scrollArea.GetData(i).uniqueData.uniqueId == selectSkillData.uniqueData.uniqueId){
					float maxScrollPosition = 0.0f;
					if(_scrollArea.GetContentSize().y > _scrollArea.GetSize().y){
						maxScrollPosition = _scrollArea.GetContentSize().y - _scrollArea.GetSize().y;
					}else{
						maxScrollPosition = 0.0f;
					}
					float scrollTargetPosition = (i / 3) * 144;
					scrollTargetPosition = Mathf.Clamp(scrollTargetPosition, 0.0f, maxScrollPosition);
					_scrollArea.SetScrollPosition(0.0f, scrollTargetPosition);
					_scrollArea.GetData(i).selected = true;
					selectedIndex = i;
					break;
				}
			}
			UISkillListData oldData = null;
			// The passed object is flagged as well as the matching list row, since the two may be
			// different instances.
			selectSkillData.selected = true;
			if(_selectedIndex >= 0){
				oldData = _scrollArea.GetData(_selectedIndex);
				oldData.selected = false;
			}
			// Only views currently showing the new or old row are redrawn; off-screen rows rely on
			// their selected flag when next bound.
			for(int i = 0; i < _scrollArea.GetItemCount(); ++i){
				UISKillListMenuItem item = _scrollArea.GetItem(i);
				if(item.IsActive()){
					if(item.skillData.uniqueData.uniqueId == selectSkillData.uniqueData.uniqueId){
						item.SetSelected(true, _isDeckMax);
					}else if(oldData != null && item.skillData.uniqueData.uniqueId == oldData.uniqueData.uniqueId){
						item.SetSelected(false, _isDeckMax);
					}
				}
			}
			if(pointerUpSelectedCallBack != null){
				pointerUpSelectedCallBack(selectSkillData);
			}
			// The selected callback fires before the deselected one. The flag tells whether the
			// requested skill was found in the current list.
			if(pointerUpDeselectionCallBack!= null && oldData != null){
				pointerUpDeselectionCallBack(oldData, (selectedIndex >= 0));
			}
			// If the skill is not in the list, the selection becomes -1 and the details button is
			// disabled.
			_selectedIndex = selectedIndex;
			if(_selectedIndex >= 0){
				_detailsButton.SetAlphaColor(0.75f);
				_detailsButton.SetEnableControlReserve(true);
			}else{
				_detailsButton.SetAlphaColor(0.25f);
				_detailsButton.SetEnableControlReserve(false);
			}
		}

		/// <summary>
		/// Flips the row's equipped flag and refreshes the cached full-deck state. The caller is
		/// expected to have already changed the deck, because IsDeckMax reads it before the flip.
		/// </summary>
		public void ChangeEquip(UISkillListData skillData){
			bool beforeMax = _isDeckMax;
			_isDeckMax = IsDeckMax ();
			// The item at buttonIndex is refreshed only while it still shows this data; buttonIndex
			// is stale once that view has been reused for another row.
			UISKillListMenuItem item = _scrollArea.GetItem(skillData.buttonIndex);
			if(skillData.isEquip){
				skillData.isEquip = false;
			}else{
				skillData.isEquip = true;
			}
			if(item.skillData == skillData){
				item.SetSkillData(skillData, _isDeckMax);
			}
			if(beforeMax != _isDeckMax){
				for(int i = 0; i < _scrollArea.GetItemCount(); ++i){
					UISKillListMenuItem listItem = _scrollArea.GetItem(i);
					if(!listItem.gameObject.activeSelf)
						continue;
					if(listItem.skillData.isEquip)
						continue;
				}
			}
		}


		/// <summary>
		/// Works only on visible views, so a row scrolled out of view is not selected. The row is
		/// also not selected again if it already is.
		/// </summary>
		public void SelectItem(UISkillListData skillData){
			for(int i = 0; i < _scrollArea.GetItemCount(); ++i){
				UISKillListMenuItem item = _scrollArea.GetItem(i);
				if(!item.IsActive()){
					continue;
				}
				if(item.skillData.uniqueData.uniqueId == skillData.uniqueData.uniqueId){
					if(item.skillData.allIndex != _selectedIndex){
						SelectItem (item);
						break;
					}
				}
			}
		}

		void SelectItem(UISKillListMenuItem item){
			int selectedIndex = -1;
			// Tapping the current row again leaves the selection unchanged and fires no callbacks.
			if(_selectedIndex != item.skillData.allIndex){
				item.skillData.selected = true;
				item.SetSelected(true, _isDeckMax);
				selectedIndex = item.skillData.allIndex;
				if(pointerUpSelectedCallBack != null){
					pointerUpSelectedCallBack(item.skillData);
				}
				if(_selectedIndex >= 0){
					UISkillListData listData = _scrollArea.GetData(_selectedIndex);
					listData.selected = false;
					// The old row's view is redrawn only while it still shows that row; otherwise
					// its cleared flag is picked up on the next bind.
					if(listData == _scrollArea.GetItem(listData.buttonIndex).skillData){
						_scrollArea.GetItem(listData.buttonIndex).SetSelected(false, _isDeckMax);
					}
					if(pointerUpDeselectionCallBack != null){
						// The deselection callback receives the row that lost selection.
						pointerUpDeselectionCallBack(listData, (selectedIndex >= 0));
					}
				}
			}else{
				selectedIndex = _selectedIndex;
			}
			_selectedIndex = selectedIndex;
			if(_selectedIndex >= 0){
				_detailsButton.SetAlphaColor(0.75f);
				_detailsButton.SetEnableControlReserve(true);
			}
		}

		public void  OnPointerDown(PointerEventData e, int viewIndex){
		}

		/// <summary>
		/// The first tap on a row selects it. A second tap in equip mode asks the owner to toggle
		/// equipping: unequipping is always allowed, equipping only while the deck has room. Only
		/// the first pushed view is handled.
		/// </summary>
		public void OnPointerUp (PointerEventData e, int viewIndex){

			for(int i = 0; i < _scrollArea.GetItemCount(); ++i){
				UISKillListMenuItem item = _scrollArea.GetItem(i);
				if(!item.IsActive()){
					continue;
				}
				if(item.GetPushedFlag(e)){
					if(item.skillData.selected){
						if(item.skillData.isEquipMode){
							// デッキが満タンだったら何もしない
							if(item.skillData.isEquip){
								if(pointerUpEquipButtonCallBack != null){
									pointerUpEquipButtonCallBack(item.skillData);
								}
							}else{
								if(!_isDeckMax){
									if(pointerUpEquipButtonCallBack != null){
										pointerUpEquipButtonCallBack(item.skillData);
									}
								}
							}
						}
					}else{
						SelectItem(item);
					}
					break;
				}
			}

		}

		/// <summary>
		/// Neither this nor the sort setters rebuild the list; they take effect on the next
		/// UpdateList.
		/// </summary>
		public void SetFilterList(SortFilterTypeData[] filterList){
			_filterList = filterList;
			_sortFilterButton.SetFilterList(filterList);
		}
		
		public void SetSortType(HaveSkillSortType sortType){
			_sortType = sortType;
		}
		
		/// <summary>
		/// Unlike SetSortType, this also updates the label on the sort button.
		/// </summary>
		public void SetSortData(SortFilterTypeData sortData){
			_sortType = (HaveSkillSortType)sortData.type;
			_sortFilterButton.SetSortData(sortData);
		}

		public HaveSkillSortType GetSortType(){
			return _sortType;
		}

		/// <summary>
		/// A sort type with no case here leaves rows in the order they were added.
		/// </summary>
		void Sort(){
			switch(GetSortType()){
			case HaveSkillSortType.IdAsc:
				_scrollArea.SortData(UISkillListSort.CompareByIdAsc);
				break;
			case HaveSkillSortType.IdDesc:
				_scrollArea.SortData(UISkillListSort.CompareByIdDesc);
				break;
			case HaveSkillSortType.ObtainedTimeAsc:
				_scrollArea.SortData(UISkillListSort.CompareByObtainedTimeAsc);
				break;
			case HaveSkillSortType.ObtainedTimeDesc:
				_scrollArea.SortData(UISkillListSort.CompareByObtainedTimeDesc);
				break;
			case HaveSkillSortType.RareRankAsc:
				_scrollArea.SortData(UISkillListSort.CompareByRareRankAsc);
				break;
			case HaveSkillSortType.RareRankDesc:
				_scrollArea.SortData(UISkillListSort.CompareByRareRankDesc);
				break;
			case HaveSkillSortType.LevelAsc:
				_scrollArea.SortData(UISkillListSort.CompareByLevelAsc);
				break;
			case HaveSkillSortType.LevelDesc:
				_scrollArea.SortData(UISkillListSort.CompareByLevelDesc);
				break;
			case HaveSkillSortType.AttackAsc:
				_scrollArea.SortData(UISkillListSort.CompareByAttackAsc);
				break;
			case HaveSkillSortType.AttackDesc:
				_scrollArea.SortData(UISkillListSort.CompareByAttackDesc);
				break;
			case HaveSkillSortType.CostAsc:
				_scrollArea.SortData(UISkillListSort.CompareByCostAsc);
				break;
			case HaveSkillSortType.CostDesc:
				_scrollArea.SortData(UISkillListSort.CompareByCostDesc);
				break;
			}
		}
	}
}
