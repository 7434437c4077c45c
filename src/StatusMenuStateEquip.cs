/*
 * Runs the equipment screen of the status menu as a state object that its owner drives frame by
 * frame through Update, which dispatches on a private state id. Start snapshots the data set being
 * edited, opens the parts menu, the status panel and the item list, and registers the pointer-up
 * callbacks. Those callbacks preview items by writing into the shared StatusMenuContext and
 * StatusMenuMain, and UpdateEquipItem commits them. Confirmation and sort/filter popups are polled
 * in StateUpdate. Dyeing and equip templates are handed to helper objects, and a dresser list
 * request pauses input until OnRecvDresserItemListEvent arrives.
 */
using Wizard;

namespace Briletro
{
	/// <summary>
	/// 装備扱いの更新状態クラス
	/// </summary>
	public class StatusMenuStateEquip : IStatusMenuState
	{

		// 編集可能な文字数
		private const int EditMaxLength = 20;

		/// <summary>
		/// These are the shared objects that every handler reads and writes; _menuContext carries
		/// the current character, selectPartsIndex and itemListEquipType, which the callbacks
		/// switch between and then branch on.
		/// </summary>
		private UICanvas _uiCanvas;
		private UIControllableObserver _uiObserver;
		private LegacyUICreator _uiCreator;
		private StatusMenuMain _menuMain;
		private StatusMenuContext _menuContext;
		private StatusMenuUI _menuUi;

		// ステートタイプ
		private StateType _stateType = StateType.NormalEquip;

		/// <summary>
		/// ステートID
		/// </summary>
		private enum StateId
		{
			/// <summary>
			/// Null and WaitDresserRequest have no case in Update, so nothing is polled in them;
			/// WaitDresserRequest only blocks input through IsControllable and SetState.
			/// </summary>
			Null,
			Update,
			HeadAvatarVisibleConfirm,
			UpdateDyeing,
			UpdateEquipTemplate,
			WaitDresserRequest,
		}

		// ステートタイプ
		public enum StateType
		{
			/// <summary>
			/// This is chosen through SetStateType before Start, and decides whether equipData or
			/// avatarData is snapshotted and whether the Normal or Avatar tab is preselected.
			/// </summary>
			NormalEquip,
			AvatarEquip,
		}

		// ステートID
		private StateId _stateId = StateId.Null;

		// 呼び出されたパーツID
		private UIEquipListItemData _overwriteSelectData = null;
		/// <summary>
		/// Captured when the equip button is pressed, so that UpdateOverwriteEquip, which runs
		/// frames later after the confirmation returns yes, replays the same attach or detach on
		/// the remembered item.
		/// </summary>
		private bool _overwriteIsAttach = false;

		// 選択した装備可能リストのデータ
		private UIEquipListItemData _selectItemListData = null;

		// 染色関連クラス
		private StatusMenuDyeing _dyeing = null;

		// 装備テンプレート
		private StatusMenuEquipTemplate _equipTemplate = null;

		// コンストラクタ
		public StatusMenuStateEquip(UICanvas uiCanvas, LegacyUICreator uiCreator, UIControllableObserver uiObserver, StatusMenuMain menuMain, StatusMenuContext menuContext, StatusMenuUI menuUi)
		{
			_uiCanvas = uiCanvas;
			_uiObserver = uiObserver;
			_uiCreator = uiCreator;
			_menuMain = menuMain;
			_menuContext = menuContext;
			_menuUi = menuUi;
			// Both helpers get the same shared objects as this class, so changes they make to the
			// context and UI are seen here directly.
			_equipTemplate = new StatusMenuEquipTemplate(uiCanvas, uiCreator, uiObserver, menuMain, menuContext, menuUi);
			_dyeing = new StatusMenuDyeing(uiCanvas, uiCreator, uiObserver, menuMain, menuContext, menuUi);
		}

		/// <summary>
		/// Only Start, SetItemListTab and OnPointerUpFilterButton read this value, so it must be
		/// set before Start for the chosen mode to take effect on the tabs and snapshot.
		/// </summary>
		public void SetStateType(StateType type)
		{
			_stateType = type;
		}

		/// <summary>
		/// ステータスメニューの開始
		/// </summary>
		public void Start()
		{
			// 更新処理にする
			SetState(StateId.Update);

			// Each mode takes a snapshot of the data set it edits; ChangeTab repeats the same
			// SetInfomationForPreviousEquipData and UpdatePrevEquipItemData pair whenever the
			// edited data set changes.
			if (_stateType == StateType.NormalEquip)
			{
				// 装備状態にする
				_menuContext.itemListEquipType = ItemEquipType.Equip;

				// 変更前の装備データに設定
				_menuMain.SetInfomationForPreviousEquipData();
				_menuMain.UpdatePrevEquipItemData(_menuContext.currentCharacterStatus.equipData);
			}
			else
			{
				// アバター状態にする
				_menuContext.itemListEquipType = ItemEquipType.Avatar;

				// 変更前の装備データに設定
				_menuMain.SetInfomationForPreviousEquipData();
				_menuMain.UpdatePrevEquipItemData(_menuContext.currentCharacterStatus.avatarData);
			}

			// メニュー表示
			_menuMain.OpenEquipPartsMenu();
			_menuMain.OpenEquipStatusMenu(true);
			// The item list window is created on first use and keeps its callbacks; later Starts
			// only rebuild its tabs and replay the open animation if it is closed.
			OpenEquipItemListWindow();

			_menuUi.visibleHeadButton.SetActive(true);
			// The template button appears only when the config reports a network version later
			// than 40, while End hides it unconditionally.
			if (_menuContext.gameConfigData.IsNetworkVersionLater(40))
			{
				_menuUi.equipTemplateButton.SetActive(true);
			}

			// コールバックを渡す
			_menuUi.uiEquipPartsMenu.pointerUpButtonCallBack = OnPointerUpEquipParts;
			// Parts-menu presses are routed to OnPointerUpEquipParts, which restores previews,
			// records the part index and reopens the list for that part.
			_menuUi.uiEquipPartsMenu.SelectFirstParts();

			// チュートリアルの場合、ガイド表示
			if (_menuContext.tutorialContext != null)
			{
				// The guide is attached only in avatar mode; in normal mode a tutorial context
				// still changes the callbacks, which skip dyeing and take the list index from the
				// tutorial.
				if (_stateType == StateType.AvatarEquip)
				{
					_menuUi.uiEquipPartsMenu.AttachTutorialGuide();
				}
			}
		}

		/// <summary>
		/// ステータスメニューの終了
		/// </summary>
		public void End()
		{
			// 非更新処理にする
			SetState(StateId.Null);

			// メニュー非表示
			_menuMain.CloseEquipPartsMenu();
			// Closing mirrors Start. The sub-equip menu is also closed because ChangeTab may have
			// opened it, and every close call is guarded so it is harmless when that window never
			// existed.
			_menuMain.CloseEquipStatusMenu();
			CloseEquipItemListWindow();
			CloseSubEquipMenu();

			_menuUi.visibleHeadButton.SetActive(false);
			_menuUi.equipTemplateButton.SetActive(false);
			_equipTemplate.Close();
		}

		/// <summary>
		/// キャラクター変更時の呼び出し（救済）メソッド
		/// </summary>
		public void ChangeCharacter()
		{
			// 補助装備の場合は標準装備に戻す
			if (_menuContext.itemListEquipType == ItemEquipType.SubEquip)
			{
				// ChangeTab to Normal also reopens the parts menu, resets the part index to 0 and
				// snapshots the new character's equipData.
				ChangeTab(UIEquipItemListWindow.ItemListTabType.Normal);
			}

			// ステータスメニュー
			if (_menuUi.uiEquipStatusMenu != null)
			{
				// Each panel is refreshed only if it has been created, so a character switch
				// before Start has opened anything is tolerated.
				_menuUi.uiEquipStatusMenu.CreateStatus(_menuContext.currentCharacter, _menuContext.currentCharacterStatus, _uiCreator);
			}

			// 買い物メニュー
			if (_menuUi.uiEquipItemListWindow != null)
			{
				// This rebuilds the tabs for the new character and reselects the tab that matches
				// _stateType.
				SetItemListTab();
			}

			// パーツメニュー
			_menuMain.UpdateEquipPartsMenu();
			_menuUi.uiEquipPartsMenu.SelectFirstParts();

			// テンプレートを閉じる
			_equipTemplate.Close();
		}

		// ユーザコントロール可能かどうかの判定
		public bool IsControllable()
		{
			// ユーザ操作不可にするかどうかで場合分け
			switch (_stateId)
			{
				// ドレッサーからのリスト取得の場合
				case StateId.WaitDresserRequest:
					// This is false only while a dresser list request is outstanding;
					// OnRecvDresserItemListEvent or a cached list returns the state to Update.
					return false;
			}

			return true;
		}

		// 更新処理
		public void Update()
		{
			// ステートごとに分類
			switch (_stateId)
			{
				// Only these four states do per-frame work; a state left at default stays idle
				// until a callback or packet handler calls SetState.
				case StateId.Update:
					StateUpdate();
					break;

				case StateId.HeadAvatarVisibleConfirm:
					StateHeadAvatarVisibleConfirm();
					break;

				case StateId.UpdateDyeing:
					StateUpdateDyeing();
					break;

				case StateId.UpdateEquipTemplate:
					StateUpdateEquipTemplate();
					break;

				default:
					break;
			}
		}

		// ステートのセット
		private void SetState(StateId state)
		{
			// Only Update and WaitDresserRequest change input and the connecting icon; entering
			// HeadAvatarVisibleConfirm, UpdateDyeing or UpdateEquipTemplate leaves both as they
			// were.
			_stateId = state;

			switch (state)
			{
				case StateId.Update:
					_uiObserver.setEnableControl(true);

					_menuContext.fieldContext.connectingIcon.Hide();
					break;

				case StateId.WaitDresserRequest:
					_uiObserver.setEnableControl(false);

					_menuContext.fieldContext.connectingIcon.Show();
					break;
			}
		}

		// 通常状態の時
		private void StateUpdate()
		{
			// ヘッドアバター切り替え
			if (_menuUi.visibleHeadButton.GetPushedFlag())
			{
				// The checks form one if/else chain, so at most one is handled per frame. The head
				// toggle, template and equip-confirm branches return early and skip the child
				// updates at the end, while the filter and sort branches fall through to them.
				SoundManager.PlaySE(1004);

				ChangeHeadAvatarVisibleType();
				return;
			}

			// 装備テンプレート
			else if (_menuUi.equipTemplateButton.GetPushedFlag())
			{
				SoundManager.PlaySE(1004);

				// テンプレートメニューを開く
				_equipTemplate.TransitionEquipTemplate();
				// While in the template state the item list window gets no Update calls;
				// StateUpdateEquipTemplate replays its open animation when the template finishes.
				SetState(StateId.UpdateEquipTemplate);
				return;
			}

			// 装備の確認
			else if (_menuUi.equipConfirm != null && !_menuUi.equipConfirm.getSuspendFlag())
			{
				// getResult stays -1 until a button is chosen. 1 applies the remembered overwrite
				// through UpdateOverwriteEquip; any other answer only suspends the popup, and
				// _overwriteSelectData is left unapplied.
				int result = _menuUi.equipConfirm.getResult();
				if (result != -1)
				{
					_menuUi.equipConfirm.setSuspendImmediately();

					// はい
					if (result == 1)
					{
						UpdateOverwriteEquip();
					}
				}
				return;
			}

			// 装備絞込みメニュー
			else if (_menuUi.uiItemFilterPopup != null && _menuUi.uiItemFilterPopup.IsActive())
			{
				// Decision applies the popup's filter and rebuilds the list from unchanged
				// equipment; any other non-None button restores the indices kept when the popup
				// opened. Either way the popup closes and control is re-enabled, undoing the
				// disable done in OnPointerUpFilterButton.
				LegacyUIPopupWindow.PushedButtonType pushType = _menuUi.uiItemFilterPopup.GetPushedButtonType();

				if (pushType != LegacyUIPopupWindow.PushedButtonType.None)
				{
					if (pushType == LegacyUIPopupWindow.PushedButtonType.Decision)
					{
						// フィルター情報リスト
						SortFilterTypeData[] filterTypeData = _menuUi.uiItemFilterPopup.GetFilterData();

						// どっちにせよ装備を外す
						_menuMain.RestoreEquipData();

						// フィルターリストを更新
						_menuUi.uiEquipItemListWindow.SetFilterList(filterTypeData);
						_menuUi.uiEquipItemListWindow.UpdateList(false);
					}
					else
					{
						// いいえを押したときは一時的に保存しておいたパラメータを戻す
						_menuUi.uiItemFilterPopup.RestoreSelectedIndex();
					}

					_menuUi.uiItemFilterPopup.Close();
					_uiObserver.setEnableControl(true);
				}

				// The popup is still updated on the frame it is closed.
				_menuUi.uiItemFilterPopup.Update();
			}
			// 装備並び替えメニュー
			else if (_menuUi.uiItemSortPopup != null && _menuUi.uiItemSortPopup.IsActive())
			{
				LegacyUIPopupWindow.PushedButtonType pushType = _menuUi.uiItemSortPopup.GetPushedButtonType();

				if (pushType != LegacyUIPopupWindow.PushedButtonType.None)
				{
					if (pushType == LegacyUIPopupWindow.PushedButtonType.Decision)
					{
						// The selected index is cast straight to ItemSortType, so the popup's sort
						// tags must match that enum's values.
						int selectedType = _menuUi.uiItemSortPopup.GetSelectedType();

						// どっちにせよ装備を外す
						_menuMain.RestoreEquipData();

						// ソートタイプを保存
						_menuUi.uiEquipItemListWindow.SetSortType((ItemSortType)selectedType);
						_menuUi.uiEquipItemListWindow.UpdateList(false);
					}
					else
					{
						// いいえを押したときは一時的に保存しておいたパラメータを戻す
						_menuUi.uiItemSortPopup.RestoreSelectedIndex();
					}

					_menuUi.uiItemSortPopup.Close();
					_uiObserver.setEnableControl(true);
				}

				_menuUi.uiItemSortPopup.Update();
			}

			// Child widgets are updated on every frame that reaches here, including frames handled
			// by the filter or sort branch.
			if (_menuUi.uiSubEquipMenu != null)
			{
				_menuUi.uiSubEquipMenu.Update();
			}
			if (_menuUi.uiEquipStatusMenu != null)
			{
				_menuUi.uiEquipStatusMenu.Update();
			}
			if (_menuUi.uiEquipItemListWindow != null)
			{
				_menuUi.uiEquipItemListWindow.Update();
			}
		}

		/// <summary>
		/// 染色状態時
		/// </summary>
		private void StateUpdateDyeing()
		{
			// 染色が終了したら、更新状態に戻す
			if (_dyeing.IsFinished())
			{
				// SetState runs before _dyeing.Update, so the helper still gets one update on the
				// frame it reports finished; StateUpdate takes over from the next frame.
				SetState(StateId.Update);
			}
			_dyeing.Update();
		}

		/// <summary>
		/// 装備テンプレート状態時
		/// </summary>
		private void StateUpdateEquipTemplate()
		{
			// テンプレート状態が終了したとき、更新状態に戻す
			if (_equipTemplate.IsFinished())
			{
				// The list window skipped its updates during the template state, so its open
				// animation is restarted on the way back.
				_menuUi.uiEquipItemListWindow.StartOpenAnimation();
				SetState(StateId.Update);
				return;
			}

			// ヘッドアバター切り替え
			if (_menuUi.visibleHeadButton.GetPushedFlag())
			{
				SoundManager.PlaySE(1004);

				ChangeHeadAvatarVisibleType();
				return;
			}

			// 装備テンプレートを閉じる
			if (_menuUi.equipTemplateButton.GetPushedFlag())
			{
				// Pressing the template button again only closes the helper; the state returns to
				// Update once IsFinished reports true on a later frame.
				SoundManager.PlaySE(1001);

				_equipTemplate.Close();
				return;
			}

			if (_menuUi.uiSubEquipMenu != null)
			{
				_menuUi.uiSubEquipMenu.Update();
			}
			if (_menuUi.uiEquipStatusMenu != null)
			{
				_menuUi.uiEquipStatusMenu.Update();
			}
			_equipTemplate.Update();
		}



		/// <summary>
		/// ヘッド・アバターアクセサリの常時表示等の確認状態
		/// </summary>
		private void StateHeadAvatarVisibleConfirm()
		{
			// Answer 1 stores Visible and shows the heads, and 0 stores Invisible and hides them.
			// Any other decided value changes neither but still sets the asked flag, which stops
			// OnPointerUpEquipButton from asking again while that flag stays set.
			int result = _menuUi.noYesPopup.getResult();
			if (result != -1)
			{
				_menuUi.noYesPopup.setSuspendImmediately();

				// はい
				if (result == 1)
				{
					_menuContext.saveData.configData.SetHeadAvatarVisibleType(VisibleHeadAccessoryType.Visible);
					SetHeadAvatarVisibleType(true);
				}
				else if (result == 0)
				{
					_menuContext.saveData.configData.SetHeadAvatarVisibleType(VisibleHeadAccessoryType.Invisible);
					SetHeadAvatarVisibleType(false);
				}

				_menuContext.saveData.configData.SetHeadAvatarVisibleConfirm(true);

				SetState(StateId.Update);
			}
		}

		/// <summary>
		/// ヘッド・アバターアクセサリの表示状態を切り替える
		/// </summary>
		private void ChangeHeadAvatarVisibleType()
		{
			// Each press swaps the stored type with its partner in a pair, and the pairs depend on
			// whose model is shown; confirm ends up as the visibility flag passed to
			// SetHeadAvatarVisibleType.
			ConfigData configData = _menuContext.saveData.configData;

			VisibleHeadAccessoryType type = configData.GetHeadAvatarVisibleType();
			bool confirm = false;

			// 自分のキャラクターの時は、CPとなかま（自分を含む）で2通り
			if (_menuContext.currentCharacter.IsMy) {
				// For the user's own character, Visible and VisiblePartner swap, and VisiblePlayer
				// and Invisible swap; heads are shown when the new value is Visible or
				// VisiblePlayer.
				switch (type)
				{
					case VisibleHeadAccessoryType.Visible:
						type = VisibleHeadAccessoryType.VisiblePartner;
						break;
					case VisibleHeadAccessoryType.VisiblePlayer:
						type = VisibleHeadAccessoryType.Invisible;
						break;
					case VisibleHeadAccessoryType.Invisible:
						type = VisibleHeadAccessoryType.VisiblePlayer;
						confirm = true;
						break;
					case VisibleHeadAccessoryType.VisiblePartner:
						type = VisibleHeadAccessoryType.Visible;
						confirm = true;
						break;
				}
			}
			// ヨメさんと一緒の時は、ヨメさんとCPで2通り
			else {
				// For other characters, Visible and VisiblePlayer swap, and VisiblePartner and
				// Invisible swap; heads are shown for Visible or VisiblePartner. So a stored
				// VisiblePlayer shows heads on the own character but hides them on others.
				switch (type)
				{
					case VisibleHeadAccessoryType.Visible:
						type = VisibleHeadAccessoryType.VisiblePlayer;
						break;
					case VisibleHeadAccessoryType.VisiblePartner:
						type = VisibleHeadAccessoryType.Invisible;
						break;
					case VisibleHeadAccessoryType.Invisible:
						type = VisibleHeadAccessoryType.VisiblePartner;
						confirm = true;
						break;
					case VisibleHeadAccessoryType.VisiblePlayer:
						type = VisibleHeadAccessoryType.Visible;
						confirm = true;
						break;
				}
			}

			// The value is saved here because SetHeadAvatarVisibleType only updates the button
			// label and the model, not the config.
			_menuContext.saveData.configData.SetHeadAvatarVisibleType(type);

			SetHeadAvatarVisibleType(confirm);
		}

		/// <summary>
		/// ヘッド・アバターアクセサリの表示状態をセットする
		/// </summary>
		private void SetHeadAvatarVisibleType(bool visibleFlag)
		{
			// ボタン名の設定
			if (visibleFlag)
			{
				// The button label comes from one of two status-menu messages chosen by the flag.
				_menuUi.visibleHeadButton.SetText(_menuContext.message.statusMenuMessage.GetMessage(203));
			}
			else
			{
				_menuUi.visibleHeadButton.SetText(_menuContext.message.statusMenuMessage.GetMessage(202));
			}

			// キャラクターに反映
			if (_menuContext.currentCharacter.IsModelReady())
			{
				// The model is only touched once it is ready; a model that is still loading keeps
				// its previous head state here.
				_menuContext.currentCharacter.SetHeadVisible(visibleFlag);

				// 「モーション中は表示する」状態の時
				if (visibleFlag)
				{
					// The character's own current motion-head setting is written back after
					// SetHeadVisible, so it is re-applied on top of the new visibility.
					_menuContext.currentCharacter.SetVisibleMotionHead(_menuContext.currentCharacter.IsVisibleMotionHead());
				}
			}
		}

		// 装備関連の確認ダイアログの作る
		private void CreateEquipConfirm(string title, string msg)
		{
			// The dialog is stored in _menuUi and reused: it is created and registered with the UI
			// manager once, and resumed afterwards. Title, text and position are reset on every
			// call, so the previous message never stays on screen.
			if (_menuUi.equipConfirm == null)
			{
				_menuUi.equipConfirm = UIPopupWindow.createNewPopupWindowWithNoYes(title, msg, _menuContext.message.commonMessage.GetMessage(103), _menuContext.message.commonMessage.GetMessage(102));
				_menuUi.equipConfirm.setEnableAlertBack(true);

				// UI管理に登録
				UIGlobal.uiManager.instantiateAndAdd(_menuUi.equipConfirm);
			}
			else
			{
				_menuUi.equipConfirm.resume();
			}

			_menuUi.equipConfirm.setTitle(title);
			_menuUi.equipConfirm.setText(msg);
			_menuUi.equipConfirm.setDefaultPosition();
		}

		/// <summary>
		/// 補助装備メニューの表示
		/// </summary>
		private void OpenSubEquipMenu()
		{
			// The menu is built once with its callback and layout; SetData refreshes it for the
			// current character on every call, and the open animation starts only when the menu is
			// not already active.
			if (_menuUi.uiSubEquipMenu == null)
			{
				_menuUi.uiSubEquipMenu = new UIEquipSubEquipMenu(_uiCanvas.canvasTransform, _menuContext, _uiCreator);
				_menuUi.uiSubEquipMenu.pointerUpButtonCallBack = OnPointerUpSubEquipParts;
				_menuUi.LocateObjects();
			}

			_menuUi.uiSubEquipMenu.SetData(_menuContext.currentCharacterStatus, _menuContext.currentCharacter);

			if (!_menuUi.uiSubEquipMenu.IsActive())
			{
				_menuUi.uiSubEquipMenu.StartOpenAnimation();
			}
		}

		/// <summary>
		/// 補助装備メニューの終了
		/// </summary>
		private void CloseSubEquipMenu()
		{
			if (_menuUi.uiSubEquipMenu != null && _menuUi.uiSubEquipMenu.IsActive())
			{
				_menuUi.uiSubEquipMenu.StartCloseAnimation();
			}
		}

		/// <summary>
		/// 装備可能リストの表示
		/// </summary>
		private void OpenEquipItemListWindow()
		{
			if (_menuUi.uiEquipItemListWindow == null)
			{
				// The window is placed on the canvas with index 19 rather than _uiCanvas, starts
				// empty, and sends every list interaction back to this class's handlers.
				_menuUi.uiEquipItemListWindow = new UIEquipItemListWindow(UICanvasManager.getInstance().getCanvas(19).canvasTransform, _menuContext, _uiCreator);
				_menuUi.uiEquipItemListWindow.OpenEmptyList();
				_menuUi.uiEquipItemListWindow.SetOnPointerUpSelectedCallBack(OnPointerUpSelectEquipItemList);
				_menuUi.uiEquipItemListWindow.SetOnPointerUpChangeTabCallBack(OnPointerUpChangeTab);
				_menuUi.uiEquipItemListWindow.SetOnPointerUpEquipButtonCallBack(OnPointerUpEquipButton);
				_menuUi.uiEquipItemListWindow.SetOnPointerUpOptionButtonCallBack(OnPointerUpItemDetailOptionButton);
				_menuUi.uiEquipItemListWindow.SetOnPointerUpDyeingButtonCallBack(OnPointerUpDyeingButton);
				_menuUi.uiEquipItemListWindow.SetOnPointerUpFilterButtonCallBack(OnPointerUpFilterButton);
				_menuUi.uiEquipItemListWindow.SetOnPointerUpSortButtonCallBack(OnPointerUpSortButton);

				_menuUi.LocateObjects();
			}

			// Tabs are rebuilt on every open so that they match _stateType and the current
			// character.
			SetItemListTab();

			if (!_menuUi.uiEquipItemListWindow.IsActive())
			{
				_menuUi.uiEquipItemListWindow.StartOpenAnimation();
			}
		}

		/// <summary>
		/// 装備可能リストの終了
		/// </summary>
		private void CloseEquipItemListWindow()
		{
			// The null and active checks make this a no-op when the window was never created or is
			// already closing, so End can call it unconditionally.
			if (_menuUi.uiEquipItemListWindow != null && _menuUi.uiEquipItemListWindow.IsActive())
			{
				_menuUi.uiEquipItemListWindow.StartCloseAnimation();
			}
		}

		/// <summary>
		/// タブを変更
		/// </summary>
		/// <param name="tabType">Tab type.</param>
		private void ChangeTab(UIEquipItemListWindow.ItemListTabType tabType)
		{
			// Equipment is restored before the tab switches, as in every other handler that
			// changes what the list shows.
			_menuMain.RestoreEquipData();
			_menuUi.uiEquipItemListWindow.SelectItemListTab(tabType);

			// 補助装備タブ
			if (tabType == UIEquipItemListWindow.ItemListTabType.Sub)
			{
				// Sub and Normal reset the part index to 0, swap which parts menu is visible, and
				// take a fresh snapshot of their data set. Avatar only changes the equip type and
				// keeps the index and snapshot, and Dresser changes nothing here.
				_menuContext.selectPartsIndex = 0;
				_menuContext.itemListEquipType = ItemEquipType.SubEquip;
				_menuMain.CloseEquipPartsMenu();
				OpenSubEquipMenu();
				_menuMain.SetInfomationForPreviousEquipData();
				_menuMain.UpdatePrevEquipItemData(_menuContext.currentCharacterStatus.subEquipData);
			}
			// 装備タブ
			else if (tabType == UIEquipItemListWindow.ItemListTabType.Normal)
			{
				_menuContext.selectPartsIndex = 0;
				_menuContext.itemListEquipType = ItemEquipType.Equip;
				_menuMain.OpenEquipPartsMenu();
				CloseSubEquipMenu();
				_menuMain.SetInfomationForPreviousEquipData();
				_menuMain.UpdatePrevEquipItemData(_menuContext.currentCharacterStatus.equipData);
			}
			// アバタータブ
			else if (tabType == UIEquipItemListWindow.ItemListTabType.Avatar)
			{
				_menuContext.itemListEquipType = ItemEquipType.Avatar;
			}
		}

		/// <summary>
		/// 装備可能リストのタブをセット
		/// </summary>
		private void SetItemListTab()
		{
			// The available tabs depend on the mode and the character, and one of Normal or Avatar
			// is always selected afterwards.
			_menuUi.uiEquipItemListWindow.SetItemListTab(_stateType, _menuContext.currentCharacter);

			// ステートにより選択状態を変更
			if (_stateType == StateType.NormalEquip)
			{
				_menuUi.uiEquipItemListWindow.SelectItemListTab(UIEquipItemListWindow.ItemListTabType.Normal);
			}
			else
			{
				_menuUi.uiEquipItemListWindow.SelectItemListTab(UIEquipItemListWindow.ItemListTabType.Avatar);
			}
		}

		// 装備可能リストの選択
		private void OnPointerUpSelectEquipItemList(UIEquipListItemData itemListData, bool selected)
		{
			// This is the preview path: the entry is applied with attach true, but nothing is sent
			// or snapshotted. Committing happens only in UpdateEquipItem. When itemListData is
			// null, only RestoreEquipData takes effect and the preview loads with null.
			_selectItemListData = itemListData;

			// 新規に選択したときは装備名変更
			if (selected)
			{
				_menuUi.uiEquipStatusMenu.SetEquipItemName(itemListData.masterData.name);
			}

			// 装備を元に戻す
			_menuMain.RestoreEquipData();

			if (_menuContext.itemListEquipType == ItemEquipType.Equip || _menuContext.itemListEquipType == ItemEquipType.Avatar)
			{
				if (_selectItemListData != null)
				{
					// 通常装備
					_menuMain.UpdateEquip(_menuContext.selectPartsIndex, _selectItemListData.uniqueData, _selectItemListData.masterData, _menuContext.currentCharacter.NetworkId, true);
					// アクセサリ
					_menuMain.UpdateAccessory(_menuContext.selectPartsIndex, _selectItemListData.uniqueData, _selectItemListData.masterData, _menuContext.currentCharacter.NetworkId, true);
				}
			}
			else if (_menuContext.itemListEquipType == ItemEquipType.SubEquip)
			{
				if (_selectItemListData != null)
				{
					_menuMain.UpdateSubEquip(_menuContext.selectPartsIndex, itemListData.uniqueData.uniqueId, _menuContext.currentCharacter.NetworkId);
				}
			}

			// Stats are recalculated for Equip and SubEquip but not for Avatar, while the model
			// preview reloads for Equip and Avatar but not for SubEquip.
			if (_menuContext.itemListEquipType == ItemEquipType.Equip || _menuContext.itemListEquipType == ItemEquipType.SubEquip)
			{
				_menuMain.CalculateCharacterStatus();
			}

			// プレビュー更新
			if (_menuContext.itemListEquipType == ItemEquipType.Equip || _menuContext.itemListEquipType == ItemEquipType.Avatar)
			{
				// TransitionUpdate runs as the completion callback of the preview load.
				_menuMain.CommandLoadPreview(_selectItemListData, () =>
				{
					_menuMain.TransitionUpdate();
				});
			}
		}

		// 装備ボタンの選択
		private void OnPointerUpEquipButton(UIEquipListItemData itemData)
		{
			// これから装備するアイテムの情報を保存しておく
			_overwriteSelectData = itemData;
			// An entry of type My is already on this character, so the press detaches it, and any
			// other type attaches it; attachFlag repeats the same test.
			_overwriteIsAttach = (itemData.equipType != UIEquipListItemData.EquipType.My);

			bool attachFlag = (itemData.equipType != UIEquipListItemData.EquipType.My);

			bool currentCharacterRemoveAvatarWeapon;
			// The avatar-weapon check runs only in Equip mode, so in Avatar and SubEquip modes the
			// flag is always false.
			if (_menuContext.itemListEquipType == ItemEquipType.Equip && IsRemoveAvatarWeapon(itemData.masterData, _menuContext.currentCharacter.NetworkId, _menuContext.selectPartsIndex, attachFlag))
			{
				currentCharacterRemoveAvatarWeapon = true;
			}
			else
			{
				currentCharacterRemoveAvatarWeapon = false;
			}

			// 今つかっている装備を外す場合
			if (!attachFlag)
			{
				// To detach, the code either asks first, when an avatar weapon would also come
				// off, or commits at once through UpdateEquipItem.
				SoundManager.PlaySE(1001);

				// 装備を解除するアバターがある
				if (currentCharacterRemoveAvatarWeapon)
				{
					string title = _menuContext.message.statusMenuMessage.GetMessage(4110);
					string msg = _menuContext.message.statusMenuMessage.GetMessage(4112);
					CreateEquipConfirm(title, msg);
				}
				else
				{
					UpdateEquipItem(itemData, attachFlag);
				}
				return;
			}
			// 新規で装備を付ける場合
			else
			{
				SoundManager.PlaySE(1004);

				// 他キャラが装備している装備の場合
				if (itemData.equipType != UIEquipListItemData.EquipType.None)
				{
					CreateOverWriteConfirm(itemData, currentCharacterRemoveAvatarWeapon);
				}
				else
				{
					// 装備を解除するアバターがある
					if (currentCharacterRemoveAvatarWeapon)
					{
						string title = _menuContext.message.statusMenuMessage.GetMessage(4110);
						string msg = _menuContext.message.statusMenuMessage.GetMessage(4111);
						CreateEquipConfirm(title, msg);
					}
					else
					{
						UpdateEquipItem(itemData, attachFlag);
					}

					// ヘッドアバターの表示状態を確認
					if (!_menuContext.saveData.configData.IsHeadAvatarVisibleConfirm() && itemData.masterData.itemCategory == ItemCategory.HeadAccessory)
					{
						if (_menuUi.noYesPopup == null)
						{
							_menuUi.noYesPopup = UIPopupWindow.createNewPopupWindowWithNoYes("", _menuContext.message.statusMenuMessage.GetMessage(52), _menuContext.message.commonMessage.GetMessage(103), _menuContext.message.commonMessage.GetMessage(102));
							UIGlobal.uiManager.instantiateAndAdd(_menuUi.noYesPopup);
						}
						else
						{
							_menuUi.noYesPopup.resume();
						}
						SetState(StateId.HeadAvatarVisibleConfirm);
					}
				}
			}
		}

		// 装備を更新する
		private void UpdateEquipItem(UIEquipListItemData selectData, bool isAttach)
		{
			// 装備か補助
			switch (_menuContext.itemListEquipType)
			{
				// Equip and Avatar share the commit flow: rebuild avatar data, apply equip and
				// accessory, and in Equip mode also sync the avatar weapon and motion. The
				// snapshot is then retaken from GetEquipData, so the committed state becomes the
				// new baseline before the update is sent and stats are redrawn.
				case ItemEquipType.Equip:
				case ItemEquipType.Avatar:
				{
					// クライアントで装備したものとして、装備情報の更新を行う
					_menuContext.updateAvatar.UpdateEquipDatasByCharacterId(_menuContext.currentCharacter.NetworkId, _menuContext.masterDatas, _menuContext.saveData, _menuContext.userData);

					// チュートリアルの場合、通信を省略
					if (_menuContext.tutorialContext != null)
					{
						// In a tutorial the list is locked and the tutorial advances, but the rest
						// of the commit still runs.
						_menuUi.uiEquipItemListWindow.SetEnableControl(false);
						_menuContext.tutorialContext.TransitionSuccess();
					}

					ItemData itemData = selectData.masterData;
					UniqueItemData uniqueData = selectData.uniqueData;

					// 装備を更新
					_menuMain.UpdateEquip(_menuContext.selectPartsIndex, uniqueData, itemData, _menuContext.currentCharacter.NetworkId, isAttach);

					// アクセサリを更新
					_menuMain.UpdateAccessory(_menuContext.selectPartsIndex, uniqueData, itemData, _menuContext.currentCharacter.NetworkId, isAttach);

					if (_menuContext.itemListEquipType == ItemEquipType.Equip)
					{
						int equipIndex = _menuContext.selectPartsIndex;

						// アバター武器を更新
						_menuMain.UpdateAvatarWeapon(_menuContext.currentCharacter.NetworkId, equipIndex, isAttach);
						
						// 武器モーションのカテゴリ変更
						ChangeMotionCategory(itemData, equipIndex, isAttach);

						// 2刀流の場合は、片方の武器を外した時点でもう片方の武器を振る
						if (_menuContext.currentCharacterStatus.HasDualWeaponPassive() && equipIndex == (int)EquipsIndex.MainWeapon && !isAttach)
						{
							_menuContext.updateAvatar.UpdateHumanAvatarByCharacter(_menuContext.currentCharacter, true, _menuContext.masterDatas, _menuContext.saveData, _menuContext.userData);
						}
					}

					// 装備前の情報を更新しておく
					_menuMain.UpdatePrevEquipItemData(_menuMain.GetEquipData(_menuContext.currentCharacterStatus));

					// パーツメニューを更新
					_menuMain.UpdateEquipPartsMenu();

					// 装備変更を反映させる
					_menuMain.SendEquipItemUpdate(_menuContext.currentCharacter.NetworkId);

					// ステータスを再表示
					_menuMain.UpdateStatus();
				}
				break;

				case ItemEquipType.SubEquip:
				{
					// Detaching writes id 0 into the sub slot, and attaching writes the item's
					// unique id.
					long itemId = (isAttach) ? selectData.uniqueData.uniqueId : 0;
					_menuMain.UpdateSubEquip(_menuContext.selectPartsIndex, itemId, _menuContext.currentCharacter.NetworkId);

					// 装備前の情報を更新しておく
					_menuMain.UpdatePrevEquipItemData(_menuContext.currentCharacterStatus.subEquipData);

					_menuUi.uiSubEquipMenu.SetData(_menuContext.currentCharacterStatus, _menuContext.currentCharacter);

					// 装備変更を反映させる
					_menuMain.SendEquipItemUpdate(_menuContext.currentCharacter.NetworkId);

					// ステータスを再表示
					_menuMain.UpdateStatus();
				}
				break;
			}

			// 詳細を閉じる
			_menuUi.uiEquipItemListWindow.CloseDetail();

			// リスト再表示
			_menuUi.uiEquipItemListWindow.UpdateList(true);
		}

		/// <summary>
		/// 装備変更時にモーションカテゴリを変更する
		/// </summary>
		/// <param name="itemData"></param>
		/// <param name="partsId"></param>
		/// <param name="isAttach"></param>
		private void ChangeMotionCategory(ItemData itemData, int partsId, bool isAttach)
		{
			// Only the weapon slots matter. Display ids for the main and sub weapon go to
			// GetWeaponMotionCategory, and if the resulting category differs from the character's
			// current one, the cached battle motion is destroyed.
			switch ((EquipsIndex)partsId)
			{
				case EquipsIndex.MainWeapon:
				case EquipsIndex.SubWeapon:
					{
						CharacterData characterData = _menuContext.saveData.GetCharacterData(_menuContext.currentCharacter.NetworkId);

						int mainItemId = 0;
						int subItemId = 0;

						int motionCategory = 0;
						string motionLabel = string.Empty;

						// A detach, a null item or a non-weapon avatar category leaves mainItemId
						// at 0 for the lookup.
						if (isAttach && itemData != null)
						{
							UpdateAvatar.AvatarDataCategory avatarDataCategory = UpdateAvatarUtil.GetAvatarCategory(itemData);
							if (avatarDataCategory == UpdateAvatar.AvatarDataCategory.Weapon)
							{
								mainItemId = itemData.GetEquipDisplayId(characterData.humanAvatar.gender);
							}
						}

						if (_menuContext.currentCharacterStatus.HasDualWeaponPassive())
						{
							// Without the passive, subItemId stays 0 and only the changed slot
							// counts.
							EquipsIndex targetEquipIndex = (partsId == (int)EquipsIndex.MainWeapon) ? EquipsIndex.SubWeapon : EquipsIndex.MainWeapon;
							ItemData equipItemData = _menuContext.currentCharacterStatus.equipData.GetItemData(targetEquipIndex, _menuContext.userData.inventory.bag, _menuContext.currentCharacterData.inventory, _menuContext.masterDatas);
							if (equipItemData != null)
							{
								UpdateAvatar.AvatarDataCategory avatarDataCategory = UpdateAvatarUtil.GetAvatarCategory(equipItemData);
								if (avatarDataCategory == UpdateAvatar.AvatarDataCategory.Weapon)
								{
									subItemId = equipItemData.GetEquipDisplayId(_menuContext.currentCharacterData.humanAvatar.gender);
								}
							}

							// When the changed slot is the sub weapon, the ids are swapped so the
							// first argument is always the main slot. Example: equipping display
							// id 7 in the sub slot while the main slot shows 3 first gives (7, 3),
							// which becomes (3, 7).
							if (partsId == (int)EquipsIndex.SubWeapon)
							{
								int tmp = mainItemId;
								mainItemId = subItemId;
								subItemId = tmp;
							}
						}

						GlobalData.GetWeaponMotionCategory(mainItemId, subItemId, out motionCategory, out motionLabel);
						if (_menuContext.currentCharacter.weaponMotionCategoryType != motionCategory) 
						{
							_menuContext.currentCharacter.DestroyBattleMotion();
						}
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// アイテムの詳細のオプションボタンの選択
		/// </summary>
		private void OnPointerUpItemDetailOptionButton()
		{
			// This only forwards to StatusMenuMain, with no state change here.
			_menuMain.OnPointerUpItemDetailOptionButton();
		}

		// パーツメニューから呼び出す
		private void OnPointerUpEquipParts(int equipIndex, UIEquipPartsMenuItemData itemData)
		{
			// 装備を元に戻す
			_menuMain.RestoreEquipData();

			// チュートリアルジョブ選択後は、押下不可
			if (_menuContext.tutorialContext != null && 2 <= _menuContext.tutorialContext.GetSequence())
			{
				return;
			}

			_menuUi.uiEquipStatusMenu.SetEquipItemName(string.Empty);

			// The part index is taken from the item data, not from the equipIndex argument.
			_menuContext.selectPartsIndex = itemData.equipIndex;

			// Filter choices are cleared on every part change, because OnPointerUpFilterButton
			// builds the filter options per slot.
			if (_menuUi.uiItemFilterPopup != null)
			{

				// フィルタリストを再生成
				_menuUi.uiItemFilterPopup.DeselectAll();
				SortFilterTypeData[] filterDataList = _menuUi.uiItemFilterPopup.GetFilterData();
				_menuUi.uiEquipItemListWindow.SetFilterList(filterDataList);
			}

			int selectIndex = 0;

			UIEquipItemListWindow.ItemListTabType tabType = _menuUi.uiEquipItemListWindow.GetTabType();
			// The tutorial supplies the list index, and otherwise the list opens at index 0.
			if (_menuContext.tutorialContext != null)
			{
				selectIndex = _menuContext.tutorialContext.GetArg1();
				_menuUi.uiEquipItemListWindow.Open(selectIndex);
				_menuUi.uiEquipItemListWindow.UpdateList(false);
			}
			else if (tabType == UIEquipItemListWindow.ItemListTabType.Avatar || tabType == UIEquipItemListWindow.ItemListTabType.Dresser)
			{
				// In the Avatar and Dresser tabs the tab can switch. A part whose item is in the
				// user's bag goes to Avatar, and one whose item is not found there goes to Dresser
				// and requests that list. An empty part keeps the Dresser request path or
				// refreshes the current tab.
				if (itemData.uniqueItemData != null)
				{
					ItemBag itemBag = _menuContext.userData.inventory.bag;
					if (itemBag.GetItemData(itemData.uniqueItemData.uniqueId) != null)
					{
						_menuUi.uiEquipItemListWindow.SelectItemListTab(UIEquipItemListWindow.ItemListTabType.Avatar);
						_menuUi.uiEquipItemListWindow.Open(selectIndex);
						_menuUi.uiEquipItemListWindow.UpdateList(false);
					}
					else
					{
						_menuUi.uiEquipItemListWindow.SelectItemListTab(UIEquipItemListWindow.ItemListTabType.Dresser);
						_menuUi.uiEquipItemListWindow.Open(selectIndex);

						// The dresser path plays the open animation instead of UpdateList, because
						// SendDresserItemListReq refreshes the list either at once from the cache
						// or when the reply arrives.
						_menuUi.uiEquipItemListWindow.StartOpenAnimation();

						SendDresserItemListReq();
					}
				} 
				else if (_menuUi.uiEquipItemListWindow.GetTabType() == UIEquipItemListWindow.ItemListTabType.Dresser)
				{
					_menuUi.uiEquipItemListWindow.Open(selectIndex);
					_menuUi.uiEquipItemListWindow.StartOpenAnimation();

					SendDresserItemListReq();
				}
				else
				{
					_menuUi.uiEquipItemListWindow.Open(selectIndex);
					_menuUi.uiEquipItemListWindow.UpdateList(false);
				}
			}
			else
			{
				_menuUi.uiEquipItemListWindow.Open(selectIndex);
				_menuUi.uiEquipItemListWindow.UpdateList(false);
			}

			// テンプレートを閉じる
			_equipTemplate.Close();
		}

		// 補助装備メニューから呼び出す
		private void OnPointerUpSubEquipParts(int index, UIEquipSubEquipMenuItemData itemData)
		{
			// The chosen index is stored even when it is negative; a negative index shows an empty
			// list instead of loading items.
			_menuUi.uiEquipStatusMenu.SetEquipItemName(string.Empty);

			// 装備を元に戻す
			_menuMain.RestoreEquipData();

			_menuContext.selectPartsIndex = index;

			_menuUi.uiEquipItemListWindow.Open();

			if (index >= 0)
			{
				_menuUi.uiEquipItemListWindow.UpdateList(false);
			}
			else 
			{ 
				_menuUi.uiEquipItemListWindow.OpenEmptyList();
			}

			// テンプレートを閉じる
			_equipTemplate.Close();
		}

		// タブが変更されたとき
		private void OnPointerUpChangeTab(int selectTab)
		{
			// The window's int is cast straight to the tab enum, so its tab numbering must match
			// ItemListTabType.
			UIEquipItemListWindow.ItemListTabType tabType = (UIEquipItemListWindow.ItemListTabType)selectTab;
			ChangeTab(tabType);

			// フィルタ設定をデフォルトに戻す
			if (_menuUi.uiItemFilterPopup != null)
			{
				_menuUi.uiItemFilterPopup.DeselectAll();
				SortFilterTypeData[] filterDataList = _menuUi.uiItemFilterPopup.GetFilterData();
				_menuUi.uiEquipItemListWindow.SetFilterList(filterDataList);
			}

			// After the switch, Sub and Normal reselect their first slot, which goes through the
			// slot callbacks. Avatar and Dresser clear the selection, and Dresser fetches or
			// reuses its list.
			if (tabType == UIEquipItemListWindow.ItemListTabType.Sub)
			{
				_menuUi.uiSubEquipMenu.SelectFirstSlot();
			}
			else if (tabType == UIEquipItemListWindow.ItemListTabType.Normal)
			{
				_menuUi.uiEquipPartsMenu.SelectFirstParts();
			}
			else if (tabType == UIEquipItemListWindow.ItemListTabType.Avatar)
			{
				_menuUi.uiEquipItemListWindow.ClearSelectedItem();
				_menuUi.uiEquipItemListWindow.UpdateList(false);
			}
			else if (tabType == UIEquipItemListWindow.ItemListTabType.Dresser)
			{
				_menuUi.uiEquipItemListWindow.ClearSelectedItem();

				SendDresserItemListReq();
			}
		}

		private void OnPointerUpFilterButton()
		{
			// メニューがない場合作る
			if (_menuUi.uiItemFilterPopup == null)
			{
				// The popup is created on first use on the canvas with index 26 and kept in
				// _menuUi.
				_menuUi.uiItemFilterPopup = new LegacyUISortFilterItem(SortFilterTypeCategory.Filter, UICanvasManager.getInstance().getCanvas(26), _menuContext.message, _uiCreator);
			}

			EquipsIndex currentIndex;
			bool isChange = false;
			// The filter text depends on the slot. In avatar mode MainWeapon is treated as
			// SubWeapon, in normal mode the Sub tab has no slot (None), and a SubWeapon slot under
			// the dual-weapon passive sets isChange.
			if (_stateType == StateType.AvatarEquip)
			{
				if (_menuContext.selectPartsIndex == (int)EquipsIndex.MainWeapon)
				{
					currentIndex = EquipsIndex.SubWeapon;
				}
				else
				{
					currentIndex = (EquipsIndex)_menuContext.selectPartsIndex;
				}
			}
			else
			{
				UIEquipItemListWindow.ItemListTabType currentTabType = _menuUi.uiEquipItemListWindow.GetTabType();
				if (currentTabType != UIEquipItemListWindow.ItemListTabType.Sub)
				{
					currentIndex = (EquipsIndex)_menuContext.selectPartsIndex;
					if (currentIndex == EquipsIndex.SubWeapon && _menuContext.currentCharacterStatus.HasDualWeaponPassive())
					{
						isChange = true;
					}
				}
				else
				{
					currentIndex = EquipsIndex.None;
				}
			}

			_menuUi.uiItemFilterPopup.CreateEquipItemFilterText(currentIndex, isChange);
			// The current list filter is pushed into the popup so it opens showing what is already
			// applied.
			_menuUi.uiItemFilterPopup.SetFilterData(_menuUi.uiEquipItemListWindow.GetFilterList());

			// メニューを開く
			_menuUi.uiItemFilterPopup.Open();

			// Control stays off until StateUpdate sees a button pressed on the popup.
			_uiObserver.setEnableControl(false);
		}

		private void OnPointerUpSortButton()
		{
			// メニューがない場合作る
			if (_menuUi.uiItemSortPopup == null)
			{
				// Sort texts and the initial selection are set only when the popup is created;
				// later opens keep whatever the popup holds, which StateUpdate restores on cancel.
				_menuUi.uiItemSortPopup = new LegacyUISortFilterItem(SortFilterTypeCategory.Sort, UICanvasManager.getInstance().getCanvas(26), _menuContext.message, _uiCreator);
				_menuUi.uiItemSortPopup.CreateEquipItemSortText();
				_menuUi.uiItemSortPopup.SetSelectedIndexByTag((int)_menuUi.uiEquipItemListWindow.GetSortType());
			}

			_menuUi.uiItemSortPopup.Open();

			_uiObserver.setEnableControl(false);
		}
		private int GetEquipPlayerId(UIEquipListItemData.EquipPlayerType equipPlayerType)
		{
			// Yome types map to the following character and Player types to the leader; anything
			// else, including None, returns 0.
			int characterId = 0;

			switch (equipPlayerType)
			{
				case UIEquipListItemData.EquipPlayerType.YomeMain:
				case UIEquipListItemData.EquipPlayerType.YomeSub:
				case UIEquipListItemData.EquipPlayerType.YomeAva:
					characterId = _menuContext.saveData.GetFollowingCharacter().id;
					break;

				case UIEquipListItemData.EquipPlayerType.PlayerMain:
				case UIEquipListItemData.EquipPlayerType.PlayerSub:
				case UIEquipListItemData.EquipPlayerType.PlayerAva:
					characterId = _menuContext.saveData.GetLeader().id;
					break;

				default:
					break;
			}

			return characterId;
		}

		// 装備の削除時にアバター武器を外すかどうか
		private bool IsRemoveAvatarWeapon(ItemData attachItemData, int characterId, int equipIndex, bool attachFlag)
		{
			// This is true when a change in a weapon slot would also clear an avatar weapon, and
			// always false for other slots. Status comes from save data by characterId, so it
			// works for characters other than the current one.
			bool result = false;

			switch ((EquipsIndex)equipIndex)
			{
				case EquipsIndex.MainWeapon:
				case EquipsIndex.SubWeapon:
				{
					// ステータス
					CharacterStatus standardCharacterStatus = _menuContext.saveData.GetCharacterStatus(characterId);
					EquipData avatarData = standardCharacterStatus.avatarData;

					// On attach, a conflict with the other slot's weapon while that slot has an
					// avatar sets true, but a pairing that masterComplexWeaponFamilyData accepts
					// under dual wield cancels it.
					if (attachFlag)
					{

						if (attachItemData != null)
						{
							// 装備中の武器
							EquipsIndex targetEquipIndex = (equipIndex == (int)EquipsIndex.MainWeapon) ? EquipsIndex.SubWeapon : EquipsIndex.MainWeapon;
							EquipData equipData = standardCharacterStatus.equipData;
							UniqueItemData equipItemUniqueData = equipData.GetItemUniqueData(targetEquipIndex, _menuContext.userData.inventory.bag);
							if (equipItemUniqueData != null)
							{
								ItemData equipItemData = equipItemUniqueData.GetItemData(_menuContext.masterDatas);
								if (equipItemData != null)
								{
									// アバター武器が存在している
									if (attachItemData.IsConflictParts(equipItemData) && avatarData.GetItemUniqueId(targetEquipIndex) != 0)
									{
										result = true;
									}

									// 2刀流で組み合わせ可能な武器の場合
									if (standardCharacterStatus.HasDualWeaponPassive() && _menuContext.masterDatas.masterComplexWeaponFamilyData.IsValid(attachItemData.itemCategory, equipItemData.itemCategory))
									{
										result = false;
									}
								}
							}
						}
					} 
					else if (standardCharacterStatus.HasDualWeaponPassive() && equipIndex == (int)EquipsIndex.MainWeapon)
					{
						EquipsIndex targetEquipIndex = EquipsIndex.SubWeapon;
						ItemData equipItemData = standardCharacterStatus.equipData.GetItemData(targetEquipIndex, _menuContext.userData.inventory.bag, _menuContext.masterDatas);

						// 2刀流の場合
						if (equipItemData != null && equipItemData.GetEquipIndex() != EquipsIndex.SubWeapon && avatarData.GetItemUniqueId(targetEquipIndex) != 0)
						{
							result = true;
						}
					}

					// 対象の部位にアバター武器が装備されている時は、常に外す
					if (avatarData.GetItemUniqueId((EquipsIndex)equipIndex) != 0)
					{
						result = true;
					}
				}
				break;

				default:
					break;
			}

			return result;
		}

		/// <summary>
		/// 人様装備の上書きの場合
		/// </summary>
		private void UpdateOverwriteEquip()
		{
			// どの装備者の 装備解除を行う
			if (_overwriteSelectData.equipPlayer != UIEquipListItemData.EquipPlayerType.None)
			{
				// データベースの更新
				{
					int characterId = GetEquipPlayerId(_overwriteSelectData.equipPlayer);
					CharacterStatus characterStatus = _menuContext.saveData.GetCharacterStatus(characterId);


					// 装備を解除する
					_menuMain.RestoreEquipData();

					int charEquipIndex;
					ItemEquipType type;
					// charEquipIndex is the owner's slot that currently holds the item, looked up
					// by unique id.
					_menuContext.saveData.GetEquipCharacterId(_overwriteSelectData.uniqueData.uniqueId, out type, out charEquipIndex);


					switch (_overwriteSelectData.equipPlayer)
					{
						case UIEquipListItemData.EquipPlayerType.PlayerAva:
						case UIEquipListItemData.EquipPlayerType.YomeAva:
						{
							// データの更新
							EquipData avatarData = characterStatus.avatarData;
							// Writing 0 empties the slot before the whole data set is sent.
							avatarData.ChangeEquip(charEquipIndex, 0);
							_menuContext.fieldContext.sendBuffer.SendChangeAvatarEquip(characterId, avatarData, _menuContext.authenticate.GetAuthToken(), _menuContext.gameConfigData);
						}
						break;

						case UIEquipListItemData.EquipPlayerType.PlayerSub:
						case UIEquipListItemData.EquipPlayerType.YomeSub:
						{
							EquipData subEquipData = characterStatus.subEquipData;
							subEquipData.ChangeEquip(charEquipIndex, 0);
							_menuContext.fieldContext.sendBuffer.SendChangeSubEquip(characterId, subEquipData, _menuContext.authenticate.GetAuthToken(), _menuContext.gameConfigData);
						}
						break;

						case UIEquipListItemData.EquipPlayerType.PlayerMain:
						case UIEquipListItemData.EquipPlayerType.YomeMain:
						{
							// 2刀流の場合
							if (characterStatus.HasDualWeaponPassive() && charEquipIndex == 0)
							{
								ItemData equipItemData = characterStatus.equipData.GetItemData(EquipsIndex.SubWeapon, _menuContext.userData.inventory.bag, _menuContext.currentCharacterData.inventory, _menuContext.masterDatas);
								if (equipItemData != null)
								{
									if (equipItemData.GetEquipIndex() != EquipsIndex.SubWeapon)
									{
										// データ上で外す
										characterStatus.avatarData.ChangeEquip((int)EquipsIndex.SubWeapon, 0);
										characterStatus.equipData.ChangeEquip((int)EquipsIndex.SubWeapon, 0);
									}
								}
							}

							// アバター装備を解除
							_menuMain.UpdateAvatarWeapon(characterId, charEquipIndex, false);

							// データの更新
							EquipData equipData = characterStatus.equipData;
							equipData.ChangeEquip(charEquipIndex, 0);
							_menuContext.fieldContext.sendBuffer.SendChangeEquip(characterId, equipData, _menuContext.authenticate.GetAuthToken(), _menuContext.gameConfigData);
						}
						break;
					}

					// ステータス再計算
					characterStatus.CalculateParameterAll(_menuContext.masterDatas, _menuContext.saveData, _menuContext.userData.inventory.bag);

					Character user = _menuContext.characterManager.GetUserById(characterId);
					if (user != null)
					{
						// キャラクタ情報更新
						user.maxHitPoint = characterStatus.parameter.equipParam.maxHitPoint;
						user.SetHitPoint(user.hitPoint);

						// Sub-equipment owners skip this block, so for them no motion is destroyed
						// and no model reloads.
						switch (_overwriteSelectData.equipPlayer)
						{
						case UIEquipListItemData.EquipPlayerType.PlayerMain:
						case UIEquipListItemData.EquipPlayerType.PlayerAva:
						case UIEquipListItemData.EquipPlayerType.YomeMain:
						case UIEquipListItemData.EquipPlayerType.YomeAva:
							user.DestroyBattleMotion();
							bool updateFlag = false;
							// A different owner always gets a model reload. The current character
							// reloads only when the list is in SubEquip mode, because in Equip and
							// Avatar modes UpdateEquipItem and the preview handle the model.
							if (_menuContext.currentCharacter.NetworkId == characterId)
							{
								// 標準装備かアバター装備場合は装備が変わる可能性があるため再表示を行う
								if (_menuContext.itemListEquipType == ItemEquipType.Equip || _menuContext.itemListEquipType == ItemEquipType.Avatar)
								{
									updateFlag = false;
								}
								else
								{
									updateFlag = true;
								}
							}
							// 現在表示されていたキャラクターは装備が変わらないため、リロードしない
							else
							{
								updateFlag = true;
							}

							if (updateFlag)
							{
								_menuMain.CommandLoadModel(user, () =>
								{
									_menuMain.TransitionUpdate();
								});
							}
							break;
						}
					}
				}
			}

			// 装備処理に戻っていく
			UpdateEquipItem(_overwriteSelectData, _overwriteIsAttach);
		}

		/// <summary>
		/// 人様装備の上書きの場合
		/// </summary>
		private void CreateOverWriteConfirm(UIEquipListItemData itemData, bool currentCharacterRemoveAvatarWeapon)
		{
			// タイトル
			string title = _menuContext.message.statusMenuMessage.GetMessage(4110);

			// メッセージ
			string msg;
			// The message depends on the owner type and on whether the current character loses an
			// avatar weapon. Losses are described by TextUtil.Replace over three texts, the second
			// chosen by Player or Yome and the third by the main, sub or avatar slot. Unknown
			// types leave the message empty.
			switch (itemData.equipPlayer)
			{
				case UIEquipListItemData.EquipPlayerType.PlayerAva:
					if (currentCharacterRemoveAvatarWeapon)
					{
						msg = TextUtil.Replace(_menuContext.message.statusMenuMessage.GetMessage(4113), _menuContext.message.statusMenuMessage.GetMessage(4114), _menuContext.message.statusMenuMessage.GetMessage(4118));
					}
					else
					{
						msg = _menuContext.message.statusMenuMessage.GetMessage(4106);
					}
					break;
				
				case UIEquipListItemData.EquipPlayerType.PlayerSub:
					if (currentCharacterRemoveAvatarWeapon)
					{
						msg = TextUtil.Replace(_menuContext.message.statusMenuMessage.GetMessage(4113), _menuContext.message.statusMenuMessage.GetMessage(4114), _menuContext.message.statusMenuMessage.GetMessage(4117));
					}
					else
					{
						msg = _menuContext.message.statusMenuMessage.GetMessage(4105);
					}
					break;
				
				case UIEquipListItemData.EquipPlayerType.PlayerMain:
				{
					// 装備する場所がアバター武器のまま残ってしまう
					int characterId = GetEquipPlayerId(itemData.equipPlayer);

					int charEquipIndex;
					ItemEquipType type;
					_menuContext.saveData.GetEquipCharacterId(itemData.uniqueData.uniqueId, out type, out charEquipIndex);

					// Passing null with attachFlag false checks only the owner's dual-wield detach
					// case and the avatar in their own slot.
					if (IsRemoveAvatarWeapon(null, characterId, charEquipIndex, false) || currentCharacterRemoveAvatarWeapon)
					{
						msg = TextUtil.Replace(_menuContext.message.statusMenuMessage.GetMessage(4113), _menuContext.message.statusMenuMessage.GetMessage(4114), _menuContext.message.statusMenuMessage.GetMessage(4116));
					}
					else
					{
						msg = _menuContext.message.statusMenuMessage.GetMessage(4104);
					}
				}
				break;
				
				case UIEquipListItemData.EquipPlayerType.YomeAva:
					if (currentCharacterRemoveAvatarWeapon)
					{
						msg = TextUtil.Replace(_menuContext.message.statusMenuMessage.GetMessage(4113), _menuContext.message.statusMenuMessage.GetMessage(4115), _menuContext.message.statusMenuMessage.GetMessage(4118));
					}
					else
					{
						msg = _menuContext.message.statusMenuMessage.GetMessage(4109);
					}
					break;
				
				case UIEquipListItemData.EquipPlayerType.YomeSub:
					if (currentCharacterRemoveAvatarWeapon)
					{
						msg = TextUtil.Replace(_menuContext.message.statusMenuMessage.GetMessage(4113), _menuContext.message.statusMenuMessage.GetMessage(4115), _menuContext.message.statusMenuMessage.GetMessage(4117));
					}
					else
					{
						msg = _menuContext.message.statusMenuMessage.GetMessage(4108);
					}
					break;
				
				case UIEquipListItemData.EquipPlayerType.YomeMain:
				{
					// 装備する場所がアバター武器のまま残ってしまう
					int characterId = GetEquipPlayerId(itemData.equipPlayer);

					int charEquipIndex;
					ItemEquipType type;
					_menuContext.saveData.GetEquipCharacterId(itemData.uniqueData.uniqueId, out type, out charEquipIndex);

					if (IsRemoveAvatarWeapon(null, characterId, charEquipIndex, false) || currentCharacterRemoveAvatarWeapon)
					{
						msg = TextUtil.Replace(_menuContext.message.statusMenuMessage.GetMessage(4113), _menuContext.message.statusMenuMessage.GetMessage(4115), _menuContext.message.statusMenuMessage.GetMessage(4116));
					}
					else
					{
						msg = _menuContext.message.statusMenuMessage.GetMessage(4107);
					}
				}
				break;

				default:
					msg = string.Empty;
					break;
			}

			// メッセージ作成
			CreateEquipConfirm(title, msg);
		}

		/// <summary>
		/// 染色ボタンの選択時
		/// </summary>
		/// <param name="itemListData"></param>
		/// <param name="subColorIndex"></param>
		private void OnPointerUpDyeingButton(UIEquipListItemData itemListData, int subColorIndex)
		{
			// チュートリアルの場合、染色しない
			if (_menuContext.tutorialContext != null)
			{
				// Dyeing is disabled in the tutorial, and the state stays Update.
				return;
			}

			bool visible = false;
			EquippedData[] visibleEquipData = _menuContext.updateAvatar.GetVisibleEquipData();
			// Visible equipment is scanned for the unique id of _selectItemListData, the entry
			// last chosen in the list, and the result tells the dyeing menu whether that item is
			// currently shown.
			for (int i = 0; i < visibleEquipData.Length; i++)
			{
				if (visibleEquipData[i].uniqueData != null && visibleEquipData[i].uniqueData.uniqueId == _selectItemListData.uniqueData.uniqueId)
				{
					visible = true;
					break;
				}
			}

			_dyeing.OpenDyeingMenu(visible, subColorIndex);
			// The state stays UpdateDyeing until _dyeing reports finished.
			SetState(StateId.UpdateDyeing);
		}

		/// <summary>
		/// アイテム使用によるインベントリ更新の受信時
		/// </summary>
		/// <param name="packet">Packet.</param>
		public void OnRecvInventoryUpdateEventForItemUse(InventoryUpdateEvent packet)
		{
			// Both packet handlers forward straight to the helpers, whatever the current state id.
			_dyeing.OnRecvInventoryUpdateEventForItemUse(packet);
		}

		/// <summary>
		/// 装備テンプレート受信時
		/// </summary>
		public void OnRecvEquipTemplate(EquipTemplateEvent packet)
		{
			_equipTemplate.OnRecvEquipTemplate(packet);
		}

		/// <summary>
		/// ドレッサーからのアイテム一覧リクエスト
		/// </summary>
		private void SendDresserItemListReq()
		{
			// リストを保持していない場合はリクエストを投げる
			if (!_menuContext.currentCharacterData.inventory.GetDresserUpdateFlag((EquipsIndex)_menuContext.selectPartsIndex))
			{
				// Without a cached dresser list for this slot, a request is sent and input waits
				// until OnRecvDresserItemListEvent; with a cached list, the window refreshes at
				// once and the state returns to Update.
				_menuContext.fieldContext.sendBuffer.SendDresserDividedTransReq(_menuContext.currentCharacterId, _menuContext.selectPartsIndex);
				SetState(StateId.WaitDresserRequest);
			}
			else
			{
				_menuUi.uiEquipItemListWindow.UpdateList(false);
				SetState(StateId.Update);
			}
		}

		/// <summary>
		/// ドレッサーのアイテム一覧取得処理
		/// </summary>
		/// <param name="packet"></param>
		public void OnRecvDresserItemListEvent(ItemDresserListEvent packet)
		{
			// ユニークIDの配列を作成
			UniqueItemData[] uniqueItemDatas = new UniqueItemData[packet.itemDatas.Length];
			// Each packet entry becomes a fresh UniqueItemData, and an empty packet stores an
			// empty array, which still counts as a received list.
			for (int i = 0; i < packet.itemDatas.Length; i++)
			{
				UniqueItemData temp = new UniqueItemData();
				temp.FromPacket(packet.itemDatas[i]);
				uniqueItemDatas[i] = temp;
			}

			// リストに保存しておく
			_menuContext.currentCharacterData.inventory.SetDresserItemList((EquipsIndex)_menuContext.selectPartsIndex, uniqueItemDatas);

			// The reply is stored under the slot selected now rather than one read from the
			// packet; afterwards the list refreshes and SetState re-enables input and hides the
			// icon.
			_menuUi.uiEquipItemListWindow.UpdateList(false);
			SetState(StateId.Update);
		}
	}
}
