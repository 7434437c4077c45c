/*
 * Wraps a LegacyUISortFilterPopup, which is created hidden, and forwards update, open and close,
 * selection and enable calls straight to it. The popup is filled either as a skill sort with two
 * Lv entries or as a skill filter with select-all and deselect-all plus four entries.
 * _sortFilterType remembers which setup is loaded, so repeating the same Create call does nothing,
 * while switching kind rebuilds the list. Open refreshes the item list before starting the
 * animation. The static IsSkipSkillFilter pair decides, from selected filter entries, whether a
 * SkillData matches, and it uses no instance state.
 */
namespace Briletro
{
	// 注意：
	// ※ ポップアップ系は複数の名称や変数が似ているので「何を表示するためか」が混同しやすい.
	
	
	/// <summary>
	/// 汎用ポップアップウィンドウ.
	/// </summary>
	public class UISortFilterJobSkill {

		/// <summary>フィールド固有メッセージ.</summary>
		private FieldMessageResource		_message;
		/// <summary>フィルターPOP_UP.</summary>
		private LegacyUISortFilterPopup	_popup;
		
		/// <summary>フィルターの種類.</summary>
		private SortFilterType	_sortFilterType;
		/// <summary>
		/// The field defaults to None, which differs from both real kinds, so the first Create call
		/// always builds the list.
		/// </summary>
		private enum SortFilterType {
			None = 0,		// 持っていない時の処置用.現在はない.
			SkillSort,		// スキルソート.
			SkillFilter,	// スキルフィルター.

		}
		/// <summary>フィルター内の処理を制御するため.</summary>
		private	enum	FilterGroup
		{
			/// <summary>
			/// Tags are built as group*100 + n, so JobRank (0) yields tags 1 to 4. Every filter
			/// entry added below uses this group.
			/// </summary>
			JobRank = 0,	// ジョブランク.

			Job,			// ジョブ
			Elemental,		// 属性
			
			/// <summary>
			/// Max bounds the group loop in IsSkipSkillFilter, which checks groups 0, 1 and 2.
			/// </summary>
			Max,			// 最大数.
		}
		//========================================================
		// 本体
		//========================================================
		
		/// <summary>コンストラクタ.</summary>
		public UISortFilterJobSkill( SortFilterTypeCategory type, UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator ) {

			// メッセージリソースを保持する
			this._message = message;
			
			this._popup = new LegacyUISortFilterPopup( type, uiCanvas, message, uiCreator );
			this._popup.SetActive( false );
		}
		
		//---------------------------------------------------------
		/// <summary>デストラクタ相当.</summary>
		public void Destroy() {
			
			// ポップアップの削除
			if( this._popup != null ) {
				// The null check lets Destroy run twice safely. The other methods dereference
				// _popup without a check, so calling them after Destroy throws.
				this._popup.Destroy();
				this._popup = null;
			}
			
			this._message = null;
		}

		//---------------------------------------------------------
		/// <summary>更新.</summary>
		public void Update() {
			this._popup.Update();
		}

		//---------------------------------------------------------
		/// <summary>ボタンに発生した変更の値を取得.</summary>
		public LegacyUIPopupWindow.PushedButtonType GetPushedButtonType() {
			return	this._popup.GetPushedButtonType();
		}

		//---------------------------------------------------------
		/// <summary>オープン開始.</summary>
		public void Open()
		{
			// リストの更新
			this._popup.UpdateItemList();

			// オープン開始
			this._popup.StartOpenAnimation();
		}

		//---------------------------------------------------------
		/// <summary>クローズ開始.</summary>
		public void Close()
		{
			// クローズ開始
			this._popup.StartCloseAnimation();
		}

		//---------------------------------------------------------
		/// <summary>ポップアップは開いてるかどうかを返す.</summary>
		public bool IsActive()
		{
			return	this._popup.IsActive();
		}

		//---------------------------------------------------------
		/// <summary>コントロール可能状態をセット.</summary>
		public void SetEnableControl( bool b )
		{
			this._popup.SetEnabled( b );
		}

		//---------------------------------------------------------
		/// <summary>選択状態を戻す.</summary>
		public void RestoreSelectedIndex()
		{
			this._popup.RestoreSelectedIndex();
		}

		//---------------------------------------------------------
		/// <summary>フィルターデータを取得.</summary>
		public SortFilterTypeData[] GetFilterData()
		{
			return	this._popup.GetSelectDataArray();
		}

		//---------------------------------------------------------
		/// <summary>フィルターデータをセット.</summary>
		public void SetFilterData( SortFilterTypeData[] list )
		{
			this._popup.SetSelectList( list );
		}

		//---------------------------------------------------------
		/// <summary>選択タイプを取得.</summary>
		public int GetSelectedType()
		{
			return this._popup.GetSelectedType();
		}

		//---------------------------------------------------------
		/// <summary>選択データを取得.</summary>
		public SortFilterTypeData GetSelectedData()
		{
			return this._popup.GetSelectData();
		}

		//---------------------------------------------------------
		/// <summary>選択を初期化.</summary>
		public void DeselectAll()
		{
			this._popup.DeselectAll();
		}

		//---------------------------------------------------------
		/// <summary>チェックマークを指定のものを付ける.</summary>
		public void SetSelectedIndexByTag( int tag )
		{
			this._popup.SetSelectedIndexByTag( tag );
		}
		
		
		//---------------------------------------------------------
		/// <summary>スキルソート用に生成.</summary>
		public void CreateSkillSortText() {
			// 生成済みなら処理し直さない.
			if( this._sortFilterType == SortFilterType.SkillSort ) {
				return;
			}
			
			this._sortFilterType = SortFilterType.SkillSort;
			
			// The popup is reset with a header text looked up by id from the field message
			// resource before any entries are appended.
			this._popup.InitSortFilter( this._message.fieldMessage.GetMessage( 601 ) );
			// ソートに表示するものを決める.
			this._popup.AddSortFilter( 0, "Lv 昇順" );
			// The sort entries use tags 0 and 1, the values later read back through
			// GetSelectedType or GetSelectedData.
			this._popup.AddSortFilter( 1, "Lv 降順" );
		}
		
		//---------------------------------------------------------
		/// <summary>スキルフィルター用に生成.</summary>
		public void CreateSkillFilterText() {
			// 生成済みなら処理し直さない.
			if( this._sortFilterType == SortFilterType.SkillFilter ) {
				return;
			}
			
			this._sortFilterType = SortFilterType.SkillFilter;
			
			this._popup.InitSortFilter( this._message.fieldMessage.GetMessage( 603 ) );
			
			// Only the filter setup gets the select-all and deselect-all entries, and they are
			// added before the four filter items.
			this._popup.AddAllSelectAndAllDeselect();

			// フィルターに表示するものを決める.
			this._popup.AddSortFilter( (int)FilterGroup.JobRank*100 + 1, "キャラ", true );
			this._popup.AddSortFilter( (int)FilterGroup.JobRank*100 + 2, "ジョブ" );
			this._popup.AddSortFilter( (int)FilterGroup.JobRank*100 + 3, "アクティブ", true );
			this._popup.AddSortFilter( (int)FilterGroup.JobRank*100 + 4, "パッシブ" );
		}
		
		//---------------------------------------------------------
		/// <summary>
		/// スキルフィルター.
		/// ヘルプ展開(パッシブアクティブ).
		/// ヘルプ展開専用に作られております.
		/// </summary>
		/// <returns><c>true</c>, if skip skill filter was ised, <c>false</c> otherwise.</returns>
		/// <param name="skillData">Skill data.</param>
		/// <param name="filterList">Filter list.</param>
		public static bool IsSkipSkillFilter( SkillData skillData, SortFilterTypeData[] filterList ) {
			// フィルターがからなら見せる.
			if( filterList.Length == 0 ) {
				// With no filter selected the result is false, so every skill passes.
				return false;
			}
			SortFilterTypeData[] tList = filterList;
			bool b = false;
			// 含まれていた場合は処理を繰り返す.
			for (int i = 0; i < (int)FilterGroup.Max; ++i) {
				// b2 ends true only if the group has at least one entry and every entry's check
				// returned true, because the loop stops at the first false.
				bool b2 = true;
				bool find = false;
				for (int j = 0; j < tList.Length; ++j) {
					var currentFilter = tList [j];
					// 情報が違えば処理しない.
					if (currentFilter.group != i) {
						continue;
					}
					// 適応したかを見つけたというチェック.
					find = true;
					// The per-type overload below does the actual test for one entry. For example,
					// Character with jobId 5 returns true.
					b2 = IsSkipSkillFilter((JobSkillFilterType)currentFilter.type, skillData);
					// 途中でフィルターを通過できなかったら処理を終了しきる.
					if (b2 == false) {
						break;
					}
				}
				// A group with no selected entries counts as false. Otherwise b2 = true from
				// initialisation would make empty groups match.
				if (!find) {
					b2 = false;
				}
				// 当たったのでtrueを返す.
				if (b2) {
					// One fully matching group is enough. For example, with filters Character and
					// Active (both group 0) and a skill with jobId 5 and activeEffect 0, both
					// checks are true and the result is true. With jobId 0, Character gives false,
					// groups 1 and 2 are empty, and the result is false.
					b = true;
					break;
				}
			}
			return	b;
		}
		
		//---------------------------------------------------------
		/// <summary>
		/// スキルフィルター.
		/// </summary>
		/// <returns><c>true</c>, if skip skill filter was ised, <c>false</c> otherwise.</returns>
		/// <param name="filterType">Filter type.</param>
		/// <param name="skillData">Skill data.</param>
		public static bool IsSkipSkillFilter( JobSkillFilterType filterType, SkillData skillData ) {
			// A filterType outside the four handled values leaves b false.
			bool b = false;
			// キャラならジョブIDが0以外ならスキップ.
			if( filterType == JobSkillFilterType.Character ) {
				// Character returns true for any skill whose jobId is not 0.
				if( skillData.jobId != 0 ) {
					b = true;
				}
			}
			// ジョブなら0ならスキップ.
			else if( filterType == JobSkillFilterType.Job ) {
				// Job is the inverse of Character and returns true only when jobId is 0.
				if( skillData.jobId == 0 ) {
					b = true;
				}
			}
			// アクティブなら非アクティブならスキップ.
			else if( filterType == JobSkillFilterType.Active ) {
				// Active returns true when activeEffect is 0.
				if( skillData.activeEffect == 0 ) {
					b = true;
				}
			}
			// パッシブならアクティブならスキップ.
			else if( filterType == JobSkillFilterType.Passive ) {
				// Passive is the inverse of Active and returns true for any non-zero activeEffect.
				if( skillData.activeEffect != 0 ) {
					b = true;
				}
			}
			return	b;
		}
	}
}
