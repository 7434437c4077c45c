/*
 * Builds a full-screen menu window with three tabs (status values, passive skills, jobs), each
 * backed by its own scrolling list under the same parent, of which only the selected one is
 * active. ChangeTab restyles the tab buttons, clears the filter, shows the matching list and
 * rebuilds its rows from the current character and the status stored by SetCurrentCharacterStatus.
 * Update is driven once per frame: it ticks the lists, switches tabs when an unselected tab is
 * pushed, and only raises a callback for the filter button. SetFilterList followed by
 * UpdateCurrentList rebuilds the current tab with new filter entries. A separate slide animation
 * moves the window in from, or out to, the left by its own width, relative to the position last
 * given to SetPosition.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

namespace Briletro
{
	// 一覧画面（共通部分）.
	public class LegacyUIStatusDetailWindow : LegacyUIObjectBase, LegacyUITableViewListener
	{
		// 各タブ.
		public enum TabType
		{
			/// <summary>
			/// Tab values double as indices into _tabButtons: Update casts the loop index to
			/// TabType and CreateTabs labels buttons 0..2 in this order, so the order here, the
			/// button order and the label order must stay aligned.
			/// </summary>
			Status = 0,
			Passive,
			Job,

			/// <summary>
			/// Max equals the tab count (3), which matches the length of _tabButtons, although that
			/// array is sized with its own literal.
			/// </summary>
			Max
		}

		/// <summary>
		/// Applied by SetSize in the constructor; the slide animation uses the resulting width as
		/// its horizontal offset.
		/// </summary>
		private const int Width = 552;
		private const int Height = 636;
		private const int DefaultSyncButtonIndex = -1;

		/// <summary>
		/// The window gets exactly one button, and slot 0 of it is the filter button.
		/// </summary>
		private const int WindowButtonMax = 1;
		private const int WindowButtonFilter = 0;

		private const int ColumnMax = 2;
		private const int ColumnIndex1 = 0;
		private const int ColumnIndex2 = 1;

		private StatusMenuContext _context;
		private LegacyUICreator _uiCreator;
		private LegacyUIMenuWindow _window;
		/// <summary>
		/// All three lists are created under the same rect transform at the same position;
		/// ChangeTab keeps exactly one of them active.
		/// </summary>
		private LegacyUIListBase<UIStatusItemListData, LegacyUIStatusItem> _statusTable;
		private LegacyUIListBase<UIPassiveSkillData, LegacyUIPassiveSkillItem> _passiveTable;
		private LegacyUIListBase<UIJobListData, LegacyUIJobButton> _jobTable;

		private LegacyUIRawImageButton[] _tabButtons = new LegacyUIRawImageButton[3];
		/// <summary>
		/// Starts at Status without ChangeTab having run, so no tab shows the selected style until
		/// the first ChangeTab; ChangeTab also reads this field as the previously selected tab
		/// before overwriting it.
		/// </summary>
		private TabType _tabType;

		/// <summary>
		/// An empty array means no filtering. The list builders read Length directly, so this must
		/// never be null.
		/// </summary>
		private SortFilterTypeData[] _filterList = new SortFilterTypeData[0];
		/// <summary>
		/// Every Create* builder and the job row binding dereference this, so it must be set
		/// through SetCurrentCharacterStatus before the first ChangeTab or UpdateCurrentList.
		/// </summary>
		private CharacterStatus _currentCharacterStatus;

		/// <summary>
		/// Handed to each job row in UpdateItem and released all at once in Destroy.
		/// </summary>
		private UIResourceManager _uiResourceManager = new UIResourceManager(10);

		private AnimationType _animType = AnimationType.None;
		private Vector2 _animOffset;
		/// <summary>
		/// Resting position of the window, updated only by SetPosition; both animations start or
		/// end here.
		/// </summary>
		private Vector2 _rootPosition;
		private float _currentAnimTime;
		private float _animDuration;

		public delegate void OnPointerUpFilterButtonCallBack();
		/// <summary>
		/// Raised by Update when the filter button is pushed; it may be left null.
		/// </summary>
		public OnPointerUpFilterButtonCallBack pointerUpFilterButtonCallBack;

		//--------------------------------------------------------------
		//! @brief 画面遷移の状態.
		//--------------------------------------------------------------
		private enum AnimationType
		{
			None = 0,
			Open,
			Close,
		}

		//--------------------------------------------------------------
		//! コンストラクタ.
		//--------------------------------------------------------------
		public LegacyUIStatusDetailWindow(
			UICanvas uiCanvas,
			StatusMenuContext context,
			LegacyUICreator uiCreator
		) : base(uiCanvas.canvasTransform, "StatusDetailWindow")
		{
			// Construction order matters: the window and the three lists come first, then the
			// window button and the tabs, and LocateObjects runs last because it positions the tab
			// buttons that CreateTabs has just created.
			this._context = context;
			this._uiCreator = uiCreator;

			// 表示領域のアンカー設定.
			SetAnchor(RectTransformAnchor.STRETCH_STRETCH);

			// メニューウィンドウ.
			this._window = new LegacyUIMenuWindow(this._rectTransform, uiCreator);
			this._window.SetTitle(this._context.message.statusMenuMessage.GetMessage(7));

			// ステータス一覧.
			this._statusTable = new LegacyUIListBase<UIStatusItemListData, LegacyUIStatusItem>(this._rectTransform, "StatusTable");
			this._statusTable.CreateScrollAreaObject(
				265,
				54,
				512,
				450,
				this,
				uiCreator);
			// All three lists share UpdateItem as their refresh callback; it switches on _tabType
			// to decide which list and data type to read.
			this._statusTable.updateItemCallBack = UpdateItem;
			// Because reuse is off, the status list is rebuilt item by item in
			// CreateStatusScrollList instead of being fed through a pool of prebuilt rows like the
			// other two lists.
			this._statusTable.SetReuse(false); // 外部のファイルから持ってくるタイプだとコンテンツがくっついて表示されてしまうので使わない.
			this._statusTable.SetPosition(0, -30f);

			// 特技一覧.
			this._passiveTable = new LegacyUIListBase<UIPassiveSkillData, LegacyUIPassiveSkillItem>(this._rectTransform, "PassiveTable");
			this._passiveTable.CreateScrollAreaObject(
				512,
				32,
				512,
				450,
				this,
				uiCreator);
			this._passiveTable.updateItemCallBack = UpdateItem;
			this._passiveTable.SetPosition(0, -30f);
			// 特技ボタン作成.
			CreatePassiveItems(20, uiCreator);

			// 役職一覧.
			this._jobTable = new LegacyUIListBase<UIJobListData, LegacyUIJobButton>(this._rectTransform, "JobTable");
			this._jobTable.CreateScrollAreaObject(
				512,
				136,
				512,
				450,
				this,
				uiCreator);
			this._jobTable.updateItemCallBack = UpdateItem;
			this._jobTable.SetPosition(0, -30f);
			// 役職リストボタン作成.
			CreateJobItems(10, uiCreator);

			// ウィンドウボタン作成.
			this.CreateWidnowButtons();

			this.CreateTabs(uiCreator);

			// ウィンドウサイズ.
			SetSize(Width, Height);

			LocateObjects();
		}


		//----------------------------------------------------------
		//! @brief	削除.
		//----------------------------------------------------------
		public override void Destroy()
		{
			// Frees every resource loaded for the job rows after the base object is torn down.
			base.Destroy();

			_uiResourceManager.deleteAll();
		}


		//----------------------------------------------------------
		//! @brief	特技ボタン作成.
		//----------------------------------------------------------
		private void CreatePassiveItems(int num, LegacyUICreator uiCreator)
		{
			// Reserves room for num items before any are added.
			this._passiveTable.CreateMenuItems(num);

			RectTransform contentRectTransform = this._passiveTable.GetContentRectTransform();

			// リストアイテム作成.
			for(int i = 0 ; i < num ; i++)
			{
				LegacyUIPassiveSkillItem item = null;

				// Only the first row is built from scratch; every later row is a clone of row 0's
				// GameObject, so row 0 must already have been added by AddScrollItem before the
				// loop reaches i = 1.
				if(i < 1)
				{
					item = new LegacyUIPassiveSkillItem(contentRectTransform, this._context.message, uiCreator);
				}
				else
				{
					// 1.未使用のリストアイテムを複製.
					GameObject obj = GameObject.Instantiate(this._passiveTable.GetItem(0).gameObject) as GameObject;

					// 2.複製したオブジェクトからリストアイテムを生成.
					item = new LegacyUIPassiveSkillItem(this._context.message);
					// Duplicate attaches the cloned object under the list's content so it scrolls
					// with the other rows.
					item.Duplicate(contentRectTransform, obj);
				}

				this._passiveTable.AddScrollItem(item);
			}
		}


		//----------------------------------------------------------
		//! @brief	役職ボタン作成.
		//----------------------------------------------------------
		private void CreateJobItems(int num, LegacyUICreator uiCreator)
		{
			this._jobTable.CreateMenuItems(num);

			RectTransform contentRectTransform = this._jobTable.GetContentRectTransform();

			// リストアイテム作成.
			for(int i = 0 ; i < num ; i++)
			{
				LegacyUIJobButton item = null;

				if(i < 1)
				{
					item = new LegacyUIJobButton(contentRectTransform, this._context.message);
					// Only the first job button builds its child objects; the clones made below
					// copy them through Instantiate.
					item.CreateObjects(uiCreator);
				}
				else
				{
					// 1.未使用のリストアイテムを複製.
					GameObject obj = GameObject.Instantiate(this._jobTable.GetItem(0).gameObject) as GameObject;

					// 2.複製したオブジェクトからリストアイテムを生成.
					item = new LegacyUIJobButton(this._context.message);
					item.Duplicate(contentRectTransform, obj);
				}

				this._jobTable.AddScrollItem(item);
			}
		}


		private void CreateWidnowButtons()
		{
			// ボタン作成.
			this._window.CreateButtons(WindowButtonMax);

			// フィルター.
			this._window.SetButton(
				WindowButtonFilter,
				LegacyUIMenuWindow.ButtonType.Normal,
				this._context.message.fieldMessage.GetMessage(604));
			// Hidden from the start because the default tab is Status; ChangeTab shows it again
			// for the Passive and Job tabs.
			this._window.GetButton(WindowButtonFilter).gameObject.SetActive(false);
			this._window.SetButtonSize(WindowButtonFilter, 152);
			this._window.SetButtonPosition(WindowButtonFilter, 168);
		}


		private void CreateTabs(LegacyUICreator uiCreator)
		{
			// One texture is shared by all tab buttons; each button shows a different pixel region
			// of it depending on whether it is selected.
			UnityEngine.Object texture = UIResource.getResource(UIResource.NUM.LOGO_RES_START);

			for(int i = 0 ; i < this._tabButtons.Length ; i++)
			{
				LegacyUIRawImageButton button = new LegacyUIRawImageButton(uiCreator);
				this._tabButtons[i] = button;
				button.SetParent(this.gameObject.transform);
				button.baseImage.SetImage(texture);
				// Same region that ChangeTab restores on a tab that loses the selection, so every
				// tab starts out in the unselected style.
				button.baseImage.SetUVPixel(672, 224, 56, 64);
				button.baseImage.SetNinePatchBorder(24, 0, 24, 0);
				button.SetSize(168, 64);
				button.SetColliderSize(168, 64);

				// テキスト設定.
				button.SetTextOutlineEnabled(true);
				button.SetTextColor(UIGlobal.NORMAL_TEXT_COLOR_WHITE);
				button.SetTextOutlineColor(UIGlobal.NORMAL_TEXT_COLOR_BLACK);
			}

			// Labels are assigned by index in TabType order (Status, Passive, Job).
			this._tabButtons[0].SetText(_context.message.statusMenuMessage.GetMessage(4001));
			this._tabButtons[1].SetText(_context.message.statusMenuMessage.GetMessage(4002));
			this._tabButtons[2].SetText(_context.message.statusMenuMessage.GetMessage(4003));
		}


		//--------------------------------------------------------------
		//! @brief GameObject更新処理
		//--------------------------------------------------------------
		public void Update()
		{
			// ステータス.
			this._statusTable.Update();
			// All three lists are ticked every frame, including the two that are hidden.
			this._passiveTable.Update();
			this._jobTable.Update();

			if(this._tabType == TabType.Job)
			{
				// Job icons are refreshed only while the Job tab is shown, and only for rows that
				// are currently active.
				for(int i = 0 ; i < this._jobTable.GetItemCount() ; i++)
				{
					if(this._jobTable.GetItem(i).IsActive())
					{
						this._jobTable.GetItem(i).UpdateJobIcon();
					}
				}
			}

			// タブボタン.
			for(int i = 0 ; i < this._tabButtons.Length ; i++)
			{
				// Pushing the tab that is already selected does nothing; the break keeps it to at
				// most one tab change per frame.
				if(this._tabType != (TabType)i)
				{
					if(this._tabButtons[i].GetPushedFlag())
					{
						SoundManager.PlaySE(1004);
						ChangeTab((TabType)i);
						break;
					}
				}
			}

			// フィルター.
			if(this._window.GetButton(WindowButtonFilter).GetPushedFlag())
			{
				// The window does not rebuild anything itself when the filter button is pushed; it
				// only plays the sound and hands control to the callback if one is set.
				SoundManager.PlaySE(1004);
				if(this.pointerUpFilterButtonCallBack != null)
				{
					this.pointerUpFilterButtonCallBack();
				}
				return;
			}
		}
		
		
		//--------------------------------------------------------------
		//! @brief ウィンドウのサイズ設定
		//--------------------------------------------------------------
		public void SetSize(int width, int height)
		{
			// Keeps this object's rect and the inner menu window at the same size.
			this._rectTransform.sizeDelta = new Vector2(width, height);
			this._window.SetSize(width, height);
		}

		//--------------------------------------------------------------
		//! @brief 座標の設定
		//--------------------------------------------------------------
		public override void SetPosition(float x, float y)
		{
			base.SetPosition(x, y);

			// Stored so that both slide animations begin from, or return to, this point.
			_rootPosition = new Vector2(x, y);

			LocateObjects();
		}

		//--------------------------------------------------------------
		//! @brief オブジェクトの座標に反映
		//--------------------------------------------------------------
		private void LocateObjects()
		{
			// タブボタン.
			for(int i = 0 ; i < this._tabButtons.Length ; i++)
			{
				// x = 168 * i - 168 yields -168, 0 and 168 for tabs 0 to 2, which places three
				// 168-wide buttons edge to edge around the center; y is fixed at 224 for all
				// three.
				this._tabButtons[i].SetPosition(((168 * i) - 168), 224);
			}
		}
		
		//--------------------------------------------------------------
		//! @brief 有効,無効設定.
		//--------------------------------------------------------------
		public override void SetEnableControl(bool b)
		{
			// ウィンドウ.
			this._window.SetEnableControl(b);

			// ステータステーブル.
			this._statusTable.SetEnableControl(b);

			// 特技テーブル.
			this._passiveTable.SetEnableControl(b);

			// 役職テーブル.
			this._jobTable.SetEnableControl(b);

			// 各タブ.
			for(int i = 0 ; i < this._tabButtons.Length ; i++)
			{
				// Covers the window, all three lists and every tab; the Reserve variant below
				// touches only the window and the tabs.
				this._tabButtons[i].SetEnableControl(b);
			}
		}

		//--------------------------------------------------------------
		//! @brief 有効,無効設定.
		//--------------------------------------------------------------
		public void SetEnableControlReserve(bool b)
		{
			// ウィンドウ.
			this._window.SetEnableControlReserve(b);

			// 各タブ.
			for(int i = 0 ; i < this._tabButtons.Length ; i++)
			{
				this._tabButtons[i].SetEnableControlReserve(b);
			}
		}

		//--------------------------------------------------------------
		//! @brief 現在表示しているキャラの情報を設定.
		//--------------------------------------------------------------
		public void SetCurrentCharacterStatus(CharacterStatus status)
		{
			// Only a reference is stored here; nothing is rebuilt until UpdateCurrentList or
			// ChangeTab runs.
			this._currentCharacterStatus = status;
		}

		//--------------------------------------------------------------
		//! @brief 現在のタブを再表示.
		//--------------------------------------------------------------
		public void UpdateCurrentList()
		{
			// Rebuilds the current tab while keeping the current filter, unlike ChangeTab, which
			// always clears it.
			switch(this._tabType)
			{
			case TabType.Status:
				CreateStatus();
				break;
			case TabType.Passive:
				CreatePassiveSkill();
				break;
			case TabType.Job:
				CreateJob();
				break;
			}
		}

		//--------------------------------------------------------------
		//! @brief ステータスを一覧に追加
		//--------------------------------------------------------------
		public void CreateStatus()
		{
			Character curChar = this._context.GetCurrentCharacter();
			// The save entry is looked up by network id; in this method it is read only for a
			// partner's favorability.
			CharacterData curCharData = this._context.saveData.GetCharacterData(curChar.NetworkId);

			// Old rows are dropped, so every call rebuilds the whole status list from scratch.
			this._statusTable.ClearData();

			// 秘匿パラメータ一覧.
			LegacyUIStatusWindow.StatusType[] showStatusList =
			{
				// 経験値は秘匿しない.
				LegacyUIStatusWindow.StatusType.Exp,
				LegacyUIStatusWindow.StatusType.NextExp,

				// 他キャラの現在能力.
				LegacyUIStatusWindow.StatusType.TotalPower,
				LegacyUIStatusWindow.StatusType.HitPoint,
				LegacyUIStatusWindow.StatusType.Attack,
				LegacyUIStatusWindow.StatusType.Defense,
				LegacyUIStatusWindow.StatusType.MagicAttack,
				LegacyUIStatusWindow.StatusType.MagicDefense,
				LegacyUIStatusWindow.StatusType.AttackFire,
				LegacyUIStatusWindow.StatusType.AttackWater,
				LegacyUIStatusWindow.StatusType.AttackEarth,
				LegacyUIStatusWindow.StatusType.AttackWind,
				LegacyUIStatusWindow.StatusType.DefenseFire,
				LegacyUIStatusWindow.StatusType.DefenseWater,
				LegacyUIStatusWindow.StatusType.DefenseEarth,
				LegacyUIStatusWindow.StatusType.DefenseWind,

				// ダメージ上限.
				LegacyUIStatusWindow.StatusType.DamageLimit,
				// 攻撃回数上限.
				LegacyUIStatusWindow.StatusType.AttackCountLimit,
			};

			// ステータス設定.
			{
				// キャラ番号.
				UIStatusItemListData statusData = new UIStatusItemListData();
				this._statusTable.AddData(statusData);
				statusData.title = this._context.message.statusMenuMessage.GetMessage(3119);
				statusData.values = new string[] {
					curChar.NetworkId.ToString()
				};
				// A posIndexX of 0 makes CreateStatusScrollList start a new row with this entry.
				statusData.posIndexX = 0;
			}
			// 自キャラクターのみ.
			if(curChar.IsMy)
			{
				// プロフィール.
				UIStatusItemListData statusData = new UIStatusItemListData();
				this._statusTable.AddData(statusData);
				statusData.title = this._context.message.statusMenuMessage.GetMessage(3127);
				statusData.values = new string[] {
					_context.saveData.profile
				};
				statusData.posIndexX = 0;
			}
			{
				// 2列で作現在のパラメータ.
				for(int i = 0 ; i < showStatusList.Length ; i++)
				{
					// Passes i % 2, which alternates 0 and 1 across the 18 listed statuses.
					this._statusTable.AddData(
						LegacyUIStatusWindow.AddStatus(
							this._currentCharacterStatus,
							this._context.fieldContext.messageResource,
							showStatusList[i],
							i % 2
							)
						);
				}
			}
			// パートナーのみ.
			if(curChar.IsPartner)
			{
				// 好感度.
				UIStatusItemListData statusData = new UIStatusItemListData();
				// Favorability is shown only for a partner and is read from the save data entry
				// looked up above.
				this._statusTable.AddData(statusData);
				statusData.title = this._context.message.statusMenuMessage.GetMessage(3120);
				statusData.values = new string[] {
					curCharData.favorability.ToString()
				};
				statusData.posIndexX = 0;
			}
			// 自キャラクターのみ.
			if(curChar.IsMy)
			{
				// T-ポイント.
				UIStatusItemListData statusData = new UIStatusItemListData();
				// Points are shown only for the player's own character and come from the user
				// inventory rather than from the character.
				this._statusTable.AddData(statusData);
				statusData.title = this._context.message.statusMenuMessage.GetMessage(3128);
				statusData.values = new string[] {
					_context.userData.inventory.likePoint.money.ToString()
				};
				statusData.posIndexX = 0;
			}

			// The scroll items are built only after all the data above has been added, because the
			// layout walks the full data list in a single pass.
			CreateStatusScrollList(_uiCreator);

			LocateObjects();
		}


		/// <summary>
		/// Lays out rows by hand: y is the top of the current row and addY is the tallest item seen
		/// in that row. For example, with items of heights 40 (posIndexX 0) and 60 (posIndexX 1),
		/// the next posIndexX 0 item moves y to 60. An item's x is half its width plus posIndexX
		/// times its width, so a second-column item sits one item width to the right.
		/// </summary>
		private void CreateStatusScrollList(LegacyUICreator uiCreator)
		{
			// 前のステータス項目削除.
			this._statusTable.ClearMenuItem();

			// リストアイテムの登録と値設定.
			float y = 0.0f;
			float addY = 0.0f;

			for(int i = 0 ; i < this._statusTable.GetDataCount() ; i++)
			{
				LegacyUIStatusItem item = new LegacyUIStatusItem(
					this._statusTable.GetContentRectTransform(),
					this._context.message,
					uiCreator);
				item.SetItemData(this._statusTable.GetData(i), uiCreator);

				// サイズが直ってないので適当計算.
				UIStatusItemListData data = item.itemData;

				// 段落ち判定.
				if(data.posIndexX == 0)
				{
					// Closing the previous row: advance by its tallest item and start measuring
					// the new row from zero.
					y += addY;
					addY = 0;
				}

				// 座標決定.
				item.SetPosition(
					((item.GetSize().x / 2) + (data.posIndexX * item.GetSize().x)),
					((item.GetSize().y / 2) + y)
					);

				this._statusTable.AddScrollItem(item);

				// スクロールバー範囲確保.
				if(item.GetSize().y > addY)
				{
					addY = item.GetSize ().y;
				}
			}

			// Adds the height of the last row, which no following posIndexX 0 item would close.
			y += addY;

			// The scroll area is 530 wide and exactly as tall as the laid-out rows, and the scroll
			// bar is initialized only after that size is known.
			this._statusTable.SetScrollAreaSize(530, y);
			this._statusTable.InitScrollBar();
		}


		//--------------------------------------------------------------
		//! @brief 特技を一覧に追加
		//--------------------------------------------------------------
		public void CreatePassiveSkill()
		{
			// キャラクターデータ取得.
			CharacterStatus charaStatus = this._currentCharacterStatus;

			this._passiveTable.ClearData();
			// A single counter numbers every row in order, learned skills first and then equipment
			// passives.
			int index = 0;

			// 共通スキル一覧.
			UniqueSkillData[] commonSkills = charaStatus.statusSkill.haveSkills;
			// Only the first haveSkillNum entries of haveSkills are read.
			int haveSkillNum = charaStatus.statusSkill.haveSkillNum;

			// 所持スキル.
			for(int i = 0 ; i < haveSkillNum ; i++)
			{
				UniqueSkillData currentSkill = commonSkills[i];
				// A skill is dropped if it has no passive effect of this type, if the job
				// conditions for it fail, or if no learning job can be found for it.
				SkillData skill = currentSkill.GetSkillData(GlobalData.masterDatas);

				// パッシブでなければスルー.
				if(!skill.IsHaveEffectPassiveType(EffectPassiveType.Have, GlobalData.masterDatas.masterAbilityEffectData))
				{
					continue;
				}
				
				// 職業条件満たしてない場合スルー.
				if(charaStatus.CheckJobPassive(skill) == false)
				{
					continue;
				}

				// どの職業のスキルか.
				int learnJobId, learnJobLevel;
				bool visibleIf = LegacyUIStatusWindow.GetLearnSkillJobIdAndLevel(
					skill.id,
					GlobalData.masterDatas.masterJobSkillData,
					out learnJobId,
					out learnJobLevel
					);
				if(visibleIf == false)
				{
					continue;
				}

				JobData jobData = GlobalData.masterDatas.masterJobData.GetById(learnJobId);

				// フィルター判定.
				if(this._filterList.Length > 0)
				{
					// Filters are combined with OR: a skill is kept as soon as one filter matches.
					// A Character filter keeps skills whose jobId is 0, a Job filter keeps those
					// with a non-zero jobId, and any other filter type never matches a skill. So a
					// list holding only an Ability filter hides every learned skill.
					bool skipIf = true;
					for(int filterIndex = 0 ; filterIndex < this._filterList.Length ; filterIndex++)
					{
						// フィルター条件.
						PassiveSkillFilterType filter = (PassiveSkillFilterType)this._filterList[filterIndex].type;
						if(filter == PassiveSkillFilterType.Character)
						{
							// キャラ.
							if(skill.jobId == 0)
							{
								skipIf = false;
							}
						}
						else if(filter == PassiveSkillFilterType.Job)
						{
							// 職業.
							if(skill.jobId != 0)
							{
								skipIf = false;
							}
						}
						
						if(!skipIf)
						{
							break;
						}
					}
					
					// 条件を1つも満たさない場合弾く.
					if(skipIf)
					{
						continue;
					}
				}

				// ビューに反映.
				UIPassiveSkillData data = new UIPassiveSkillData();
				// A non-zero jobId marks a job skill and is given the job label text; jobId 0 gets
				// the common label.
				data.allIndex = index++;
				if(skill.jobId != 0)
				{
					// 職業スキル.
					data.type = UIPassiveSkillData.SkillType.Job;
					data.typeText = this._context.message.statusMenuMessage.GetMessage(3124);
				}
				else
				{
					// 共通スキル.
					data.type = UIPassiveSkillData.SkillType.Common;
					data.typeText = this._context.message.statusMenuMessage.GetMessage(3125);
				}
				data.passiveName = skill.name;
				data.jobName = jobData.jobName;
				this._passiveTable.AddData(data);
			}

			// アビリティ.
			bool abilityVisibleIf = false;
			// abilityVisibleIf ends up false, which means the equipment passives are listed, when
			// there are no filters at all or when an Ability filter is among them; any other
			// non-empty filter set hides them.
			if(this._filterList.Length > 0)
			{
				abilityVisibleIf = true;
				for(int filterIndex = 0 ; filterIndex < this._filterList.Length ; filterIndex++)
				{
					if(this._filterList[filterIndex].type == (int)PassiveSkillFilterType.Ability)
					{
						abilityVisibleIf = false;
						break;
					}
				}
			}
			if(abilityVisibleIf == false)
			{
				// 装備パッシブ.
				for(int i = 0, iNum = this._currentCharacterStatus.equipAbilityIds.Count ; i < iNum ; ++i)
				{
					List<AbilityEffectData> equipAbilityIds = this._currentCharacterStatus.equipAbilityIds[i];
					// The passive master entry is found only from the first effect's id. Names are
					// matched to effects by position and capped at the smaller of the two counts,
					// so 3 effects against 2 names give at most 2 rows, and empty names are
					// skipped.
					if(0 < equipAbilityIds.Count)
					{
						EquipPassiveData passiveData = GlobalData.masterDatas.masterEquipPassiveData.GetById(equipAbilityIds[0].id);
						// 下限チェック.
						if(passiveData != null)
						{
							// 名前の数だけ表示して良い.
							for(int equipAbilityIndex = 0, equipAbilityMax = Mathf.Min(equipAbilityIds.Count, passiveData.names.Length) ; equipAbilityIndex < equipAbilityMax ; ++equipAbilityIndex)
							{
								string name = passiveData.names[equipAbilityIndex];
								if(!string.IsNullOrEmpty(name))
								{
									// ビューに反映.
									UIPassiveSkillData data = new UIPassiveSkillData();
									data.allIndex = index++;
									data.type = UIPassiveSkillData.SkillType.Equip;
									data.typeText = this._context.message.statusMenuMessage.GetMessage(3126);
									data.passiveName = name;
									this._passiveTable.AddData(data);
								}
							}
						}
						else
						{
							// 無いことは無いが、ちゃんと登録されてないので「？なんとか？」であれを表示.
							UIPassiveSkillData data = new UIPassiveSkillData();
							data.allIndex = index++;
							data.type = UIPassiveSkillData.SkillType.Equip;
							data.typeText = this._context.message.statusMenuMessage.GetMessage(3126);
							data.passiveName = this._context.message.statusMenuMessage.GetMessage(3122);
							this._passiveTable.AddData(data);
						}
					}
				}

				// サブ装備パッシブ.
				for(int i = 0, iNum = this._currentCharacterStatus.subEquipAbilityIds.Count ; i < iNum ; ++i)
				{
					List<AbilityEffectData> subEquipAbilityIds = this._currentCharacterStatus.subEquipAbilityIds[i];
					if(0 < subEquipAbilityIds.Count)
					{
						EquipPassiveData passiveData = GlobalData.masterDatas.masterEquipPassiveData.GetById(subEquipAbilityIds[0].id);
						if(passiveData != null)
						{
							// 有効なものだけ名前の数まで表示.
							for(int equipAbilityIndex = 0, equipAbilityMax = Mathf.Min(subEquipAbilityIds.Count, passiveData.names.Length) ; equipAbilityIndex < equipAbilityMax ; ++equipAbilityIndex)
							{
								AbilityEffectData abilityEffect = subEquipAbilityIds[equipAbilityIndex];
								// Unlike main equipment, a sub-equipment effect is listed only if
								// IsSubEquipEnabled reports it as enabled.
								if(abilityEffect.IsSubEquipEnabled())
								{
									string name = passiveData.names[equipAbilityIndex];
									if(!string.IsNullOrEmpty(name))
									{
										// ビューに反映.
										UIPassiveSkillData data = new UIPassiveSkillData();
										data.allIndex = index++;
										data.type = UIPassiveSkillData.SkillType.Equip;
										data.typeText = this._context.message.statusMenuMessage.GetMessage(3126);
										data.passiveName = name;
										this._passiveTable.AddData(data);
									}
								}
							}
						}
						else
						{
							// 有効なものがあれば名前未登録として1つだけ表示.
							for(int j = 0, jNum = subEquipAbilityIds.Count ; j < jNum ; ++j)
							{
								AbilityEffectData abilityEffect = subEquipAbilityIds[j];
								if(abilityEffect.IsSubEquipEnabled())
								{
									UIPassiveSkillData data = new UIPassiveSkillData();
									data.allIndex = index++;
									data.type = UIPassiveSkillData.SkillType.Equip;
									data.typeText = this._context.message.statusMenuMessage.GetMessage(3126);
									data.passiveName = this._context.message.statusMenuMessage.GetMessage(3122);
									this._passiveTable.AddData(data);
									break;
								}
							}
						}
					}
				}
			}

			// The list is initialized only after all rows are added, so it can size itself from
			// the final data count.
			this._passiveTable.InitList();
		}

		//--------------------------------------------------------------
		//! @brief 役職を一覧に追加
		//--------------------------------------------------------------
		public void CreateJob()
		{
			Character curChar = this._context.GetCurrentCharacter();
			this._jobTable.ClearData();
			int index = 0;
			// The player's own character lists every job in its job list that has master data and
			// passes the filter; a partner shows only its current job; any other character gets an
			// empty list.
			if(curChar.IsMy)
			{
				// 自キャラの場合はjobListから表示.
				for(int i = 0 ; i < this._currentCharacterStatus.jobData.jobList.Length ; i++)
				{
					CharacterJobStatus currentJob = this._currentCharacterStatus.jobData.jobList[i];
					JobData jobData = GlobalData.masterDatas.masterJobData.GetById(currentJob.jobId);

					// 取得できない場合スルー.
					if(jobData == null)
					{
						continue;
					}

					// フィルター判定.
					if(LegacyUISortFilterJob.IsSkipFilter(
						jobData,
						GlobalData.masterDatas.masterJobFamilyRelationData,
						this._filterList
						))
					{
						continue;
					}

					UIJobListData data = new UIJobListData(currentJob.jobLv, jobData);
					data.allIndex = index++;
					this._jobTable.AddData(data);
				}
			}
			else if(curChar.IsPartner)
			{
				// 他キャラの場合はJobDataから表示
				CharacterStatus status = this._currentCharacterStatus;
				JobData jobData = GlobalData.masterDatas.masterJobData.GetById(status.growth.jobId);

				// visibleIf holds the IsSkipFilter result, so true means skip. When jobData is
				// null it stays true and no row is added.
				bool visibleIf = true;
				// 取得できない場合スルー.
				if(jobData != null)
				{
					// フィルター判定.
					visibleIf = LegacyUISortFilterJob.IsSkipFilter(
						jobData,
						GlobalData.masterDatas.masterJobFamilyRelationData,
						this._filterList
						);
				}

				if(visibleIf == false)
				{
					// A partner's row uses the growth base level as its job level rather than a
					// per-job level.
					UIJobListData data = new UIJobListData(status.growth.baseLevel, jobData);
					data.allIndex = index++;
					this._jobTable.AddData(data);
				}
			}
			
			this._jobTable.InitList();
		}

		//--------------------------------------------------------------
		//! @brief タブの切り替え.
		//--------------------------------------------------------------
		public void ChangeTab(TabType tabType)
		{
			// The old tab is read before _tabType is overwritten. If the same tab is passed in,
			// both variables refer to one button and the selected style, applied second, is what
			// remains.
			LegacyUIRawImageButton beforeTab = this._tabButtons[(int)this._tabType];
			LegacyUIRawImageButton afterTab = this._tabButtons[(int)tabType];

			// 前のタブ有効化.
			beforeTab.baseImage.SetUVPixel(672, 224, 56, 64);
			beforeTab.SetTextColor(UIGlobal.NORMAL_TEXT_COLOR_WHITE);
			beforeTab.SetTextOutlineColor(UIGlobal.NORMAL_TEXT_COLOR_BLACK);

			// 次のタブ無効化.
			afterTab.baseImage.SetUVPixel(616, 224, 56, 64);
			afterTab.SetTextColor(new Color32(0xFF, 0xFF, 0xCC, 0xFF));
			afterTab.SetTextOutlineColor(new Color32(0xB4, 0x4D, 0x06, 0xFF));

			this._tabType = tabType;

			// フィルター消す.
			this._filterList = new SortFilterTypeData[0];

			switch(this._tabType)
			{
			case TabType.Status:
				this._statusTable.SetActive(true);
				this._passiveTable.SetActive(false);
				this._jobTable.SetActive(false);

				// フィルターボタン無効化.
				this._window.GetButton(WindowButtonFilter).SetActive(false);

				// ステータスのリスト再表示.
				CreateStatus();
				break;
			case TabType.Passive:
				this._statusTable.SetActive(false);
				this._passiveTable.SetActive(true);
				this._jobTable.SetActive(false);

				// フィルターボタン有効化.
				this._window.GetButton(WindowButtonFilter).SetActive(true);

				// パッシブスキルのリスト再表示.
				CreatePassiveSkill();
				break;
			case TabType.Job:
				this._statusTable.SetActive(false);
				this._passiveTable.SetActive(false);
				this._jobTable.SetActive(true);

				// フィルターボタン有効化.
				this._window.GetButton(WindowButtonFilter).SetActive(true);

				// 役職のリスト再表示.
				CreateJob();
				break;
			}
		}

		//--------------------------------------------------------------
		//! @brief アイテムを更新する.
		//--------------------------------------------------------------
		public void UpdateItem(int startIndex, int allIndex)
		{
			// startIndex picks the pooled view slot and allIndex picks the data row to show in it;
			// the branch must match the tab whose list issued the callback.
			switch(this._tabType)
			{
			case TabType.Status:
				{
					// 各アイテム取得.
					LegacyUIStatusItem item = this._statusTable.GetItem(startIndex);
					UIStatusItemListData itemData = this._statusTable.GetData(allIndex);

					item.SetItemData(itemData, this._uiCreator);
				}
				break;
			case TabType.Passive:
				{
					// 各アイテム取得.
					LegacyUIPassiveSkillItem item = this._passiveTable.GetItem(startIndex);
					UIPassiveSkillData itemData = this._passiveTable.GetData(allIndex);

					// 表示更新.
					item.SetData(itemData);
				}
				break;
			case TabType.Job:
				{
					// 各アイテム取得.
					LegacyUIJobButton item = this._jobTable.GetItem(startIndex);
					UIJobListData itemData = this._jobTable.GetData(allIndex);

					// ボタン生成.
					item.SetJobData(
						itemData,
						LegacyUIJobList.ListType.JobSkillList,
						this._uiResourceManager);

					// 全ボタンの表示を置き換える.
					item.SetButtonType(LegacyUIJobButton.ButtonType.None);

					// 装備しているかどうか.
					if(this._currentCharacterStatus.growth.jobId == itemData.masterData.id)
					{
						item.SetEquipType(UIJobListData.EquipType.My);
					}
					else
					{
						item.SetEquipType(UIJobListData.EquipType.None);
					}
				}
				break;
			}
		}

		//--------------------------------------------------------------
		//! 指がUIに触れた時.
		//--------------------------------------------------------------
		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}
		//--------------------------------------------------------------
		//! 指がUIから離れた時.
		//--------------------------------------------------------------
		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
		}

		//--------------------------------------------------------------
		//! フィルターセット.
		//--------------------------------------------------------------
		public void SetFilterList(SortFilterTypeData[] filterList)
		{
			// Only the reference is stored; it takes effect on the next UpdateCurrentList or
			// Create* call, and the next ChangeTab discards it.
			this._filterList = filterList;
		}
		//--------------------------------------------------------------
		//! フィルターゲット.
		//--------------------------------------------------------------
		public SortFilterTypeData[] GetFilterList()
		{
			return this._filterList;
		}


		//--------------------------------------------------------------
		//! タブの状態取得.
		//--------------------------------------------------------------
		public TabType GetTabType()
		{
			return this._tabType;
		}


		//--------------------------------------------------------------
		//! 遷移のアニメーション開始.
		//--------------------------------------------------------------
		public void StartOpenAnimation()
		{
			// Opening starts one window width to the left of the resting position and slides right
			// over 0.2 seconds; input stays disabled until UpdateAnimation finishes the slide.
			this._animType = AnimationType.Open;
			this._currentAnimTime = 0.0f;
			this._animDuration = 0.2f;
			this._animOffset = new Vector2(-this.GetSize().x, 0f);
			this._rectTransform.anchoredPosition = this._rootPosition + this._animOffset;

			this.SetEnableControl(false);
			this.SetActive(true);
		}
		//--------------------------------------------------------------
		//! 遷移のアニメーション開始.
		//--------------------------------------------------------------
		public void StartCloseAnimation()
		{
			// Closing starts at the resting position and slides left over 0.15 seconds; the window
			// is deactivated when the slide ends.
			this._animType = AnimationType.Close;
			this._currentAnimTime = 0.0f;
			this._animDuration = 0.15f;
			this._animOffset = new Vector2(-this.GetSize().x, 0f);
			this._rectTransform.anchoredPosition = this._rootPosition;

			this.SetEnableControl(false);
		}
		//--------------------------------------------------------------
		//! アニメーション中かどうか.
		//--------------------------------------------------------------
		public bool IsAnimation()
		{
			// True from StartOpenAnimation or StartCloseAnimation until UpdateAnimation completes
			// the slide.
			return !(this._animType == AnimationType.None);
		}
		//--------------------------------------------------------------
		//! 画面遷移中のアップデート.
		//--------------------------------------------------------------
		public void UpdateAnimation()
		{
			if(this._animType == AnimationType.None)
			{
				return;
			}

			// amount can pass 1 on the last frame; for example, with frames of 0.016 seconds and a
			// 0.2 second duration, the 13th frame gives 0.208 / 0.2 = 1.04, and the snap below
			// then fixes the final position.
			this._currentAnimTime += Time.deltaTime;

			float amount = this._currentAnimTime / this._animDuration;

			switch (this._animType)
			{
			case AnimationType.Open:
				{
					this._rectTransform.anchoredPosition = MathHelper.Lerp(this._rootPosition + this._animOffset, this._rootPosition, EaseHelper.QuadEaseOut(amount));
				}
				break;
			case AnimationType.Close:
				{
					this._rectTransform.anchoredPosition = MathHelper.Lerp(this._rootPosition, this._rootPosition + this._animOffset, EaseHelper.QuadEaseOut(amount));
				}
				break;
			}

			// On completion an open slide re-enables input and a close slide hides the window.
			if(this._currentAnimTime >= _animDuration)
			{
				// 子のUpdateAnimationで_animType書き換わるかもしれないので保険.
				if(this._animType == AnimationType.Open)
				{
					this.SetEnableControl(true);
				}
				else
				{
					this.SetActive(false);
				}

				// Snaps back to the resting position even after a close, so the hidden window
				// waits at its own place rather than at the offset.
				this._rectTransform.anchoredPosition = this._rootPosition;
				this._animType = AnimationType.None;
			}
		}
	}
}
