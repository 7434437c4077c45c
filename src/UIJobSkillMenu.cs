/*
 * Builds and drives a scrolling list of the skills a job learns, with a selection highlight, a
 * details button and sort and filter buttons. Open stores the job and rebuilds the data list from
 * master data: each level's skill ids are looked up, filtered, wrapped in item data, sorted and
 * numbered by position. A fixed pool of row objects is reused by the scroll area, which calls
 * UpdateItem to bind a data entry to a row. Taps arrive through OnPointerUp and SelectItem, and
 * the per-frame Update turns button presses into opening the detail menu or firing the sort and
 * filter callbacks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Briletro
{
	public class UIJobSkillMenu : LegacyUITableViewListener
	{
		public delegate void OnPointerUpButtonCallBack(UISKillListMenuItem.ButtonType buttonType, UISkillListData skillData);
		public delegate void OnPointerUpSelectCallBack(UIJobSkillMenuItemData skillData);
		public delegate void OnPointerUpSortFilterButtonCallBack();
		public OnPointerUpButtonCallBack pointerUpButtonCallBack = null;
		/// <summary>
		/// Invoked from SelectItem with the newly selected entry, after the highlight moves and
		/// before _selectedIndex is updated.
		/// </summary>
		public OnPointerUpSelectCallBack pointerUpSelectCallBack = null;
		/// <summary>
		/// These two fire from Update when the sort/filter button reports a press, and only when
		/// they are non-null.
		/// </summary>
		public OnPointerUpSortFilterButtonCallBack pointerUpFilterButtonCallBack = null;
		public OnPointerUpSortFilterButtonCallBack pointerUpSortButtonCallBack = null;
		public const int Width = 550;
		public const int Height = 600;
		public const int ScrollAreaWidth = 510;
		public const int ScrollAreaHeight = 450;
		private const int ScrollItemNum = 12;
		private const int ScrollColumn = 1;
		private const float ScrollFrameWidth = 510;
		private const float TabHeight = 76f;
		private const int DecideSeId = 1004;
		private UITabWindow _tabWindow = null;
		private LegacyUIRawImage _baseImage = null;
		private UISortFilterButton _sortFilterButton = null;
		private LegacyUIRawImageButton _detailsButton = null;		// 詳細ボタン
		private UISkillDetailMenu _detailsMenu = null;				// 詳細ボタンで表示するメニュー
		private UISkillJobMenuItemData _jobListData = null;			// 表示中のジョブのデータ
		private LegacyUIListBase<UIJobSkillMenuItemData, UIJobSkillMenuItem> _scrollArea = null;// スクロールエリア
		/// <summary>
		/// A value of -1 means nothing is selected. Otherwise it is an index into the scroll area's
		/// sorted data list and equals that entry's allIndex.
		/// </summary>
		private int _selectedIndex = -1;		// 選択された詳細データのインデックス
		private SortFilterTypeData[] _filterList = new SortFilterTypeData[0];
		/// <summary>
		/// Holds the enum default until SetSortData is called.
		/// </summary>
		private JobSkillSortType _sortType;
		
		private FieldContext _context = null;
		private LegacyUICreator _uiCreator;
		private MasterDatas _masterDatas = null;
		
		
		public UIJobSkillMenu(RectTransform parent, FieldContext context, Inventory inventory, LegacyUICreator uiCreator, MasterDatas masterDatas)
		{
			_context = context;
			_uiCreator = uiCreator;
			_masterDatas = masterDatas;

			Object image = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);

			// タブ
			_tabWindow = new UITabWindow(parent, uiCreator);
			_tabWindow.InitTab(1);
			// Placeholder title; UpdateList replaces it with the job name when a job is given.
			_tabWindow.SetTab(0, "スキル一覧");
			
			// 下地
			_baseImage = LegacyUIUtil.CreateBaseImage(LegacyUIRawImage.ImageType.NinePatch, image, uiCreator);
			_baseImage.SetAnchor(RectTransformAnchor.Top);
			_baseImage.SetParent(_tabWindow.GetRectTransform());
			_baseImage.SetSize(ScrollFrameWidth, Height);

			// スクロールエリア
			_scrollArea = new LegacyUIListBase<UIJobSkillMenuItemData, UIJobSkillMenuItem>(_baseImage.GetRectTransform(), "ScrollArea");
	        _scrollArea.SetScrollBarOffset(-12f);
			_scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, ScrollAreaWidth, UIJobSkillMenuItem.Height, ScrollAreaWidth, ScrollAreaHeight, this, uiCreator);
			_scrollArea.SetScrollBarImproveImage();
			// The scroll area calls back into UpdateItem to bind data to a reused row.
			_scrollArea.updateItemCallBack = this.UpdateItem;
			_scrollArea.SetReuse(true);
			_scrollArea.SetVisibleArrow(false);
			_scrollArea.SetActive(false);

			_sortFilterButton = new UISortFilterButton(_tabWindow.GetRectTransform(), _uiCreator);
			_sortFilterButton.SetPosition(-118.0f, 40);

			// 詳細ボタン
			_detailsButton = LegacyUIUtil.CreateGeneralButton(image, uiCreator);
			_detailsButton.SetParent(_tabWindow.GetRectTransform());
			_detailsButton.SetAnchor(RectTransformAnchor.Bottom);
			_detailsButton.baseImage.SetColor(UIGlobal.IMAGE_COLOR_RED);
			_detailsButton.baseImage.SetAlphaColor(0.75f);
			_detailsButton.baseImage.AddShadowComponent();
			_detailsButton.baseImage.SetShadowColor(UIGlobal.SHADOW_COLOR);
			_detailsButton.baseImage.SetShadowOffset(UIGlobal.SHADOW_OFFSET);
			_detailsButton.SetText("詳細");
			_detailsButton.SetSize(130, 56);
			_detailsButton.SetColliderSize(160, 80);
			_detailsButton.SetPosition(180, 40);
			_detailsButton.SetAlphaColor(0.25f);
			// The button starts dimmed and disabled because nothing is selected yet; SelectItem
			// enables it.
			_detailsButton.SetEnableControlReserve(false);
			// 表示クラス生成
			CreateMenuItems(ScrollItemNum);
			SetSize(Width, Height);
		}

		private void InitTab()
		{
		}
		
		// 表示に必要なだけのクラスを生成
		public void CreateMenuItems(int num)
		{
			_scrollArea.CreateMenuItems (num);

			RectTransform parent = _scrollArea.GetContentRectTransform ();
			// With ScrollColumn at 1, only row 0 builds its child objects. Rows 1 to num-1 clone
			// row 0's GameObject and rebind its children by position in Duplicate, so row 0 must
			// be added before the loop reaches index 1. For ScrollItemNum 12 that gives one built
			// row and 11 clones.
			for (int index = 0; index < num; ++index) {
				UIJobSkillMenuItem item;
				if (index < ScrollColumn) {
					item = new UIJobSkillMenuItem(parent, _context.messageResource);
					item.CreateObjects(_uiCreator);
				}
				else {
					GameObject obj = GameObject.Instantiate(_scrollArea.GetItem(0).gameObject);
					item = new UIJobSkillMenuItem(_context.messageResource);
					item.Duplicate(parent, obj);
				}
				
				_scrollArea.AddScrollItem(item);
			}
		}
		
		public void Destroy()
		{
			if (_tabWindow != null) {
				_tabWindow.Destroy();
				_tabWindow = null;
			}
		}
		
		public void SetDetailsMenu(UISkillDetailMenu detailsMenu)
		{
			_detailsMenu = detailsMenu;
		}

		public void Update()
		{
			_scrollArea.Update ();
			for (int i = 0; i < _scrollArea.GetItemCount(); ++i)
			{
				if (!_scrollArea.GetItem(i).gameObject.activeSelf)
					continue;

				_scrollArea.GetItem(i).Update();
			}
			// 詳細ボタン
			if(_detailsButton.GetPushedFlag() && _selectedIndex >= 0) {
				SoundManager.PlaySE(DecideSeId);
				SkillData data = _scrollArea.GetData(_selectedIndex).skillData;
				UISkillListData skillData = new UISkillListData(null, data);
				_detailsMenu.Open(UISkillDetailMenu.MenuType.JobSkill, skillData);
			}

			// The filter press takes priority: if both buttons report a press in the same frame,
			// only the filter callback runs. The sound plays even when no callback is set.
			if (_sortFilterButton.GetPushedFlagFilterButton())
			{
				SoundManager.PlaySE(DecideSeId);
				if (pointerUpFilterButtonCallBack != null) {
					pointerUpFilterButtonCallBack();
				}
			}
			else if (_sortFilterButton.GetPushedFlagSortButton())
			{
				SoundManager.PlaySE(DecideSeId);
				if (pointerUpSortButtonCallBack != null) {
					pointerUpSortButtonCallBack();
				}
			}
		}

		public void SetSize(float width, float height)
		{
			_tabWindow.SetSize(width, height);

			// The frame below the tab takes the height minus the tab and an 80-unit margin, and is
			// centred under the tab. For height 600, baseH is 600 - 76 - 80 = 444, y is -76 - 222
			// = -298, and the scrollbar is 428 long.
			float baseH = height - TabHeight - 80f;
			_baseImage.SetSize(ScrollFrameWidth, baseH);
			_baseImage.SetPosition(0, - TabHeight - (baseH * 0.5f));
			
			_scrollArea.SetScrollAreaSize(ScrollFrameWidth, baseH);
			_scrollArea.SetScrollbarSize(baseH - 16.0f);
			_scrollArea.InitScrollBar();
		}
		
		public Vector2 GetSize()
		{
			return _tabWindow.GetSize();
		}
		
		public void SetPosition(float x, float y)
		{
			_tabWindow.SetPosition(x, y);
		}
		
		public bool IsActive()
		{
			return _tabWindow.IsActive();
		}
		
		public void TotalizedEnableStatedChanged(bool enable)
		{
			_scrollArea.SetEnableControlTableView (enable);
			_scrollArea.SetScrollAreaEnabled (enable);
			// Unlike SetEnableControl, this sets the details button directly rather than through
			// the reserve call, and it uses the totalized variant on the sort/filter button.
			_detailsButton.SetEnableControl (enable);
			_sortFilterButton.TotalizedEnableStatedChanged (enable);
		}
		
		public void SetEnableControl(bool b)
		{
			_scrollArea.SetEnableControlTableView(b);
			_scrollArea.SetScrollAreaEnabled(b);
			_detailsButton.SetEnableControlReserve(b);
			_sortFilterButton.SetEnableControl(b);
		}

		public void Open(UISkillJobMenuItemData jobListData)
		{
			_jobListData = jobListData;
			UpdateList (jobListData);
		}

		/// <summary>
		/// Rebuilds the list for the job last passed to Open. Before any Open, this yields an empty
		/// but visible list.
		/// </summary>
		public void UpdateList()
		{
			UpdateList (_jobListData);
		}

		private void UpdateList(UISkillJobMenuItemData jobListData)
		{
			// Any rebuild drops the selection and dims the details button, because the old indices
			// no longer refer to the same entries.
			_detailsButton.SetAlphaColor (0.25f);
			_detailsButton.SetEnableControlReserve (false);
			_selectedIndex = -1;

			_scrollArea.ClearData ();

			if (jobListData != null) {
				_tabWindow.SetTab(0, jobListData.masterData.jobName);
				// Skill ids are taken level by level in master order, and each id becomes one
				// entry unless the filter excludes it. For example, a level with three ids, one of
				// them filtered out, gives two entries.
				JobSkillData jobSkillData = _masterDatas.masterJobSkillData.GetById(jobListData.masterData.id);
				for(int levelIdx = 0; levelIdx < jobSkillData.levels.Length; ++levelIdx)
				{
					var  levelData = jobSkillData.levels[levelIdx];
					for(int skillIdx = 0; skillIdx < levelData.skillIds.Length; ++skillIdx)
					{
						int skillId               = levelData.skillIds[skillIdx];
						SkillData skillMasterData = _masterDatas.masterSkillData.GetById(skillId);
						if (UISortFilterJobSkill.IsSkipSkillFilter(skillMasterData, _filterList))
						{
							continue;
						}
						UIJobSkillMenuItemData data = new UIJobSkillMenuItemData();
						data.skillData = skillMasterData;
						data.levelData = levelData;
						data.masterData = jobListData.masterData;
						// The job's current level is copied into every entry, so each row can
						// compare it with the level at which the skill is learned.
						data.jobLevel = jobListData.level;
						_scrollArea.AddData(data);
					}
				}
			}
			// allIndex must be assigned after sorting, because SelectItem stores it as
			// _selectedIndex and Update reads data back by that index. For example, an entry moved
			// to position 2 by the sort gets allIndex 2.
			Sort();
			for (int index = 0; index < _scrollArea.GetDataCount (); ++index)
			{
				_scrollArea.GetData (index).allIndex = index;
			}
			_scrollArea.InitList ();
			_scrollArea.SetActive (true);
		}

		// （操作詳細）アイテム選択
		private void SelectItem(UIJobSkillMenuItem item)
		{
			int newSelectIndex = 0;
			UIJobSkillMenuItemData itemData = item.GetData ();

			// もとの選択項目を解除
			if (_selectedIndex >= 0)
			{
				UIJobSkillMenuItemData oldData = _scrollArea.GetData (_selectedIndex);
				oldData.selected = false;
				for (int index = 0; index < _scrollArea.GetItemCount(); ++index)
				{
					UIJobSkillMenuItem oldItem = _scrollArea.GetItem(index);
					if (!oldItem.IsActive ())
						continue;
					if (oldItem.GetData () == oldData)
					{
						oldItem.SetSelected(false);
						break;
					}
				}
			}
			itemData.selected = true;
			item.SetSelected (true);
			
			newSelectIndex = itemData.allIndex;

			if (pointerUpSelectCallBack != null)
			{
				pointerUpSelectCallBack(itemData);
			}
			
			_selectedIndex = newSelectIndex;
			if (_selectedIndex >= 0)
			{
				_detailsButton.SetAlphaColor (0.75f);
				_detailsButton.SetEnableControlReserve (true);
			}
			else 
			{
				_detailsButton.SetAlphaColor (0.25f);
				_detailsButton.SetEnableControlReserve (false);
			}
		}
		
		// LegacyUITableViewItemBase に 項目の更新を通知する
		public void UpdateItem(int startIndex, int allIndex)
		{
			// startIndex picks the reused row and allIndex picks the data entry. The row index is
			// stored on the entry, so the entry records which row shows it.
			UIJobSkillMenuItem item = _scrollArea.GetItem(startIndex);
			UIJobSkillMenuItemData itemData = _scrollArea.GetData(allIndex);
			itemData.itemIndex = startIndex;
			item.SetData(itemData);
		}
		
		// LegacyUITableView側から押した通知(物が押されたかは曖昧、OnPointerUp通知前には必ず呼ぶ)
		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}
		
		// LegacyUITableView側から 押した通知(フォーカスが当たり、なおかつボタンを離したときに呼ばれる)
		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
			// The first active row whose hit test passes is selected. Rows for skills with an
			// activeEffect of 0 never pass, so tapping them changes nothing.
			for (int i = 0; i < _scrollArea.GetItemCount(); ++i)
			{
				UIJobSkillMenuItem item = _scrollArea.GetItem(i);
				if (!item.IsActive())
					continue;
				if (item.GetPushedFlag(e))
				{
					SelectItem(item);
					break;
				}
			}
		}

		public void SetFilterList(SortFilterTypeData[] filterList)
		{
			// A new filter takes effect only at the next UpdateList.
			_filterList = filterList;
			_sortFilterButton.SetFilterList (filterList);
		}
		
		public void SetSortData(SortFilterTypeData sortData)
		{
			// The type field is cast straight to JobSkillSortType. The new order applies at the
			// next UpdateList, not immediately.
			_sortType = (JobSkillSortType)sortData.type;
			_sortFilterButton.SetSortData (sortData);
		}

		public JobSkillSortType GetSortType()
		{
			return _sortType;
		}

		private void Sort()
		{
			// Any sort type other than LvAsc or LvDesc leaves entries in insertion order: by level
			// array first, then by skill id order within each level.
			switch (GetSortType()) {
			case JobSkillSortType.LvAsc:
				_scrollArea.SortData (UIJobSkillListSort.CompareByLvAsc);
				break;
			case JobSkillSortType.LvDesc:
				_scrollArea.SortData (UIJobSkillListSort.CompareByLvDesc);
				break;
			}
		}
	}
	
	public class UIJobSkillMenuItemData
	{
		/// <summary>
		/// Position in the sorted data list, assigned by UpdateList.
		/// </summary>
		public int allIndex = 0;
		public int itemIndex = 0;
		/// <summary>
		/// The flag is kept on the data so that a reused row restores the highlight in SetData.
		/// </summary>
		public bool selected = false;
		public int jobLevel = 0;

		public JobData masterData = null;

		public SkillData      skillData  = null;
		public JobSkillLevelData levelData = null;
	}
	
	public class UIJobSkillMenuItem : LegacyUITableViewItemBase
	{
		/// <summary>
		/// The row size is also used as the scroll area's item height, the highlight image's size
		/// and therefore the tap area.
		/// </summary>
		public const int Width  = 510;
		public const int Height = 64;
		
		private UIJobSkillMenuItemData _data = null;
		
		private LegacyUIRawImage _baseImage = null;
		private CustomText _selectText = null;	// 「選択中」

		private CustomText _levelTitleText = null;
		private CustomText _levelText = null;
		private CustomText _skillNameText = null;
		private LegacyUIRawImage _typeBaseImage = null;
		private CustomText _typeText = null;
		
		public UIJobSkillMenuItem(FieldMessageResource message) : base()
		{
		}
		
		public UIJobSkillMenuItem(RectTransform parent, FieldMessageResource message) : base(parent)
		{
			rectTransform.SetAnchor (RectTransformAnchor.MiddleLeft);
		}
		
		public void CreateObjects(LegacyUICreator uiCreator)
		{
			Object image = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);
			
			// 下地
			_typeBaseImage = new LegacyUIRawImage (LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_typeBaseImage.SetParent(rectTransform);
			_typeBaseImage.SetAnchor(RectTransformAnchor.Left);
			_typeBaseImage.SetImage(image);
			_typeBaseImage.SetUVPixel(45, 199, 34, 34);
			_typeBaseImage.SetNinePatchBorder(16, 16, 16, 16);
			_typeBaseImage.SetColor(Color.black);
			_typeBaseImage.SetAlphaColor(0.5f);
			_typeBaseImage.SetSize(80, 34);
			_typeBaseImage.SetPosition(Width - 56, 0);

			// 「Lv.」
			_levelTitleText = CreateText(uiCreator);
			_levelTitleText.alignment = TextAnchor.MiddleLeft;
			_levelTitleText.rectTransform.anchoredPosition = new Vector2(21, 0);
			_levelTitleText.text = "Lv.";

			// 習得レベル
			_levelText = CreateText(uiCreator);
			_levelText.alignment = TextAnchor.MiddleRight;
			_levelText.rectTransform.anchoredPosition = new Vector2(66, 0);

			// スキル名
			_skillNameText = CreateText(uiCreator);
			_skillNameText.alignment = TextAnchor.MiddleLeft;
			_skillNameText.rectTransform.anchoredPosition = new Vector2(84, 0);

			// スキル種別
			_typeText = CreateText(uiCreator);
			_typeText.alignment = TextAnchor.MiddleCenter;
			_typeText.rectTransform.anchoredPosition = new Vector2(Width - 56, 0);
			
			// Highlight image, hidden until SetSelected(true). Its rect is also the tap area in
			// GetPushedFlag.
			_baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_baseImage.SetParent(rectTransform);
			_baseImage.SetColor(Color.black);
			_baseImage.SetAlphaColor(0.75f);
			_baseImage.SetSize(Width, Height);
			_baseImage.SetActive(false);

			// 「選択中」
			_selectText = uiCreator.CreateClipRectText();
			_selectText.transform.SetParent(rectTransform, false);
			_selectText.alignment = TextAnchor.MiddleCenter;
			_selectText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_selectText.SetFontSize(20);
			_selectText.rectTransform.sizeDelta = new Vector2(0, 20);
			_selectText.rectTransform.anchoredPosition = new Vector2(4, 0);
			_selectText.text = "選択中";
			
			SetSize(Width, Height);
		}
		
		private CustomText CreateText(LegacyUICreator uiCreator)
		{
			CustomText text = uiCreator.CreateClipRectText();
			text.rectTransform.SetAnchor(RectTransformAnchor.Left);
			text.transform.SetParent(rectTransform, false);
			text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			text.SetFontSize(16);
			text.SetShadowEnabled (true);
			text.SetShadowOffset (UIGlobal.SHADOW_OFFSET);
			text.SetShadowColor (UIGlobal.SHADOW_COLOR);
			text.rectTransform.sizeDelta = new Vector2(0, 16);
			
			return text;
		}
		
		public void Duplicate(RectTransform parent, GameObject res)
		{
			_parent = parent;
			
			gameObject = res;
			rectTransform = res.GetComponent<RectTransform>();
			rectTransform.SetParent(parent, false);

			// These GetChild positions must match the creation order in CreateObjects. Adding or
			// reordering a child there would bind the wrong components here.
			int index = 0;
			Transform obj = res.transform;

			_typeBaseImage = new LegacyUIRawImage(obj.GetChild(index++).GetComponent<RawImage>());
			_levelTitleText = obj.GetChild(index++).GetComponent<CustomText>();
			_levelText = obj.GetChild(index++).GetComponent<CustomText>();
			_skillNameText = obj.GetChild(index++).GetComponent<CustomText>();
			_typeText = obj.GetChild(index++).GetComponent<CustomText>();
			_baseImage = new LegacyUIRawImage(obj.GetChild(index++).GetComponent<RawImage>());
			_selectText = obj.GetChild(index++).GetComponent<CustomText>();
		}
		
		public RectTransform GetTransform()
		{
			return rectTransform;
		}
		
		public UIJobSkillMenuItemData GetData()
		{
			return _data;
		}
		
		public void SetData(UIJobSkillMenuItemData data)
		{
			_data = data;

			// 習得レベル
			_levelText.text = data.levelData.level.ToString();

			// スキル名
			_skillNameText.text = data.skillData.name;

			if (data.skillData.jobId != 0) {
				_typeText.text = "ジョブ";
			}
			else {
				_typeText.text = "キャラ";
			}

			Color color = _skillNameText.color;
			// Skills the job has not yet reached are faded. For example, with jobLevel 3 and a
			// learning level of 5, the name drops to alpha 0.25; at level 5 or higher it is shown
			// fully.
			if (data.jobLevel >= data.levelData.level) {
				color.a = 1.0f;
			}
			else {
				color.a = 0.25f;
			}
			_skillNameText.color = color;

			SetSelected (data.selected);
		}

		public void SetSelected(bool b)
		{
			_baseImage.SetActive (b);
			_selectText.SetActive (b);
		}

		public bool GetPushedFlag(PointerEventData e)
		{
			// パッシブは選択不可
			if (_data.skillData.activeEffect == 0) return false;

			// Skills with an activeEffect of 0 were already rejected above. Otherwise, the press
			// counts when the pointer position, in the press camera's screen space, lies inside
			// the highlight image's rect.
			bool pushFlag = false;
			if (RectTransformExtension.RectangleContainsScreenPoint(_baseImage.GetRectTransform(), e.position, e.pressEventCamera)) {
				pushFlag = true;
			}
			return pushFlag;
		}
		
		public void Update()
		{
		}
	}
}
