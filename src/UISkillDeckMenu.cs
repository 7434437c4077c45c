/*
 * Shows the character's front skill deck as a vertically scrolling grid of UISkillDeckMenuItem
 * cells. The constructor builds the scroll area and six item views: the first is built from
 * scratch and the rest are cloned from it. UpdateList turns each deck slot into a UISkillListData
 * with a precomputed position and sizes the scroll content. The list then calls UpdateItem to bind
 * data to item views. Update drives icon loading and scrolling each frame, and OnPointerUp passes
 * a pressed slot's data to pointerUpCallBack.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro {
	//  キャラ詳細 > スキルタブ > 上段
	public class UISkillDeckMenu : LegacyUITableViewListener {
		//--------------------------------------------
		// Public定数
		//--------------------------------------------
		public const int ScrollAreaWidth	= 425;
		public const int ScrollAreaHeight	= 512;
		
		//--------------------------------------------
		// UIパーツ
		//--------------------------------------------
		private LegacyUIListBase<UISkillListData, UISkillDeckMenuItem> _scrollArea;

		//スキルを装備のボタンが押されたときのコールバック
		public delegate void OnPointerUpCallBack(UISkillListData skillData);
		/// <summary>
		/// Receives the data of the first active item whose icon contains the released pointer. It
		/// may be left null, in which case presses do nothing.
		/// </summary>
		public OnPointerUpCallBack	pointerUpCallBack;

		//--------------------------------------------
		// メンバ
		//--------------------------------------------
		private UIResourceManager	_uiResourceManager	= new UIResourceManager( 6 );
		
		FieldMessageResource		_message;

		//--------------------------------------------
		// メソッド
		//--------------------------------------------
		
		//  コンストラクタ
		public UISkillDeckMenu( RectTransform parent, FieldMessageResource message, LegacyUICreator uiCreator ) {
			_message            = message;
			
			//スクロールエリアを生成
			_scrollArea  = new LegacyUIListBase<UISkillListData, UISkillDeckMenuItem>( parent, "ScrollArea" );
			// Cells are sized from UISkillDeckMenuItem, and this menu is passed as the listener,
			// so pointer events come back to OnPointerDown and OnPointerUp.
			_scrollArea.CreateScrollAreaObject( LegacyUIScrollbar.ScrollDirection.Vertical, UISkillDeckMenuItem.Width, UISkillDeckMenuItem.Height,
			                                    UISkillDeckMenu.ScrollAreaWidth, UISkillDeckMenu.ScrollAreaHeight, (LegacyUITableViewListener)this, uiCreator );
			_scrollArea.SetScrollDirection( LegacyUITableView.ScrollDirection.Vertical );
			_scrollArea.SetAnchor( RectTransformAnchor.TopLeft );
			// UpdateItem is the callback that binds a data entry to an item view.
			_scrollArea.updateItemCallBack = UpdateItem;
			_scrollArea.SetReuse( true );
			_scrollArea.SetArrowOffset(-20);
			//項目を生成
			CreateMenuItems( 6, uiCreator );

			//サイズを登録
			SetSize(ScrollAreaWidth, ScrollAreaHeight);
		}
		
		//  破棄
		public void Destroy() {
			// Destroys the scroll area only once and nulls it. It then calls deleteAll on the
			// resource manager that all six item views load icons through.
			if ( _scrollArea != null ) {
				_scrollArea.Destroy();
				_scrollArea = null;
			}
			_uiResourceManager.deleteAll();
		}

		public void Update() {
			//表示されている要素の更新
			for (   int idx = 0;
				    idx < _scrollArea.GetItemCount();
				    ++idx ) {
				// Only active views are updated, so hidden views do not poll for icon loads.
				if( _scrollArea.GetItem( idx ).IsActive() )
					_scrollArea.GetItem( idx ).Update();
			}
			//スクロールの更新
			_scrollArea.Update();
		}

		public void SetSize( float width, float height ) {
			_scrollArea.SetScrollAreaAndScrollbarSize(width, height);
		}
		
		public Vector2 GetSize() {
			return _scrollArea.GetScrollAreaSize();
		}
		
		public void SetPosition( float x, float y ) {
			_scrollArea.SetPosition(x, y);
		}

		public bool IsActive() {
			return _scrollArea.IsActive();
		}

		// ボタン取得
		public UISkillDeckMenuItem GetButton( int index ) {
			return _scrollArea.GetItem( index );
		}

		public void SetPrevScrollPosition() {
			_scrollArea.SetPrevScrollPosition();
		}

		/// <summary>
		/// Makes the same two calls as SetEnableControl.
		/// </summary>
		public void TotalizedEnableStatedChanged( bool enable ) {
			_scrollArea.SetEnableControlTableView(enable);
			_scrollArea.SetScrollAreaEnabled(enable);
		}

		public void SetEnableControl( bool b ) {
			_scrollArea.SetEnableControlTableView( b );
		    _scrollArea.SetScrollAreaEnabled( b );
		}

		//--------------------------------------------
		// スキルデッキ管理
		//--------------------------------------------
		public void UpdateList( CharacterStatus characterStatus, CharacterData characterData, MasterDatas masterDatas ) {
			// Rebuilds all data from the front deck. A slot id of 0 or less is an empty slot and
			// gets data with null unique and master entries.
			_scrollArea.ClearData();
			
			SkillDeck			skillDeck	= characterStatus.statusSkill.skillDecks[(int)UISkillMenu.SkillDeckId.Front];
			
			//２次元配列で追加する。
			//ずらすよう
			float maxY		= 0 ;
			for ( int i=0; i < skillDeck.skillIds.Length; ++i ) {
				UISkillListData		data;
				if(skillDeck.skillIds[i] > 0){
					UniqueSkillData		uniqueData		= characterStatus.statusSkill.GetSkill( skillDeck.skillIds[i] );
					SkillData			masterData		= masterDatas.masterSkillData.GetById( uniqueData.skillId );
					data								= new UISkillListData(i, uniqueData, masterData);
				}else{
					data								= new UISkillListData(i, null, null);
				}

				// Columns are 140 px apart, each column sits 63 px lower than the one before, and
				// rows are 150 px apart. Positions are item centers, hence the half-size offset.
				// For i = 4: x = 72.5 + 140 = 212.5 and y = -(72.5 + 63 + 150) = -285.5.
				data.SetPosition( UISkillDeckMenuItem.Width * 0.5f		+ 140 * ( i % 3 ),
				                  -( UISkillDeckMenuItem.Height * 0.5f		+ 63 * (i % 3)  + (i /3 ) * 150 ) );
				_scrollArea.AddData( data );
				if ( -data.pos.y > maxY ) {
					maxY	= -data.pos.y;
				}
			}
			// maxY is the lowest center found; adding half an item height gives the content's
			// bottom edge. A slot at y -348.5, for example, gives 421.
			maxY += UISkillDeckMenuItem.Height * 0.5f;
			
			//画面のスクロール範囲を計算
			_scrollArea.SetContentSize( ScrollAreaWidth, maxY );
			//スキルのリストの更新
			_scrollArea.InitListSpecify();
		}

		public void UpdateItem( int startIndex, int allIndex ) {
			// startIndex selects the item view and allIndex selects the data entry.
			UISkillDeckMenuItem		item	= _scrollArea.GetItem( startIndex );
			UISkillListData	data	= _scrollArea.GetData( allIndex );
			//スワイプ対象となるアイテムを取得
			//ユニークデータが無い場合、タグは0とする。
			if (data.uniqueData != null) {
				item.tag = data.uniqueData.uniqueId;
			} else {
				item.tag = 0;
			}
			item.SetSkillData(data);
			item.SetPosition2(data.pos.x, data.pos.y);
		}
		
		//  ポインタダウンハンドラ
		public void OnPointerDown( PointerEventData e, int viewIndex ) {
		}
		
		//  ポインタアップハンドラ
		public void OnPointerUp( PointerEventData e, int viewIndex ) {
			// Stops at the first active item whose icon contains the pointer, so one release fires
			// the callback at most once.
			for ( int idx = 0; idx < _scrollArea.GetItemCount(); ++idx ) {
				UISkillDeckMenuItem		item	= _scrollArea.GetItem( idx );
				if(item.gameObject.activeSelf == false){
					continue;
				}
				
				//ボタンが押されたかどうか
				if ( item.GetPushedButtonFlag(e) ) {
					//コールバックが登録されていれば、それを呼び出そう
					if ( pointerUpCallBack != null ) {
						pointerUpCallBack(item.skillData);
					}
					break;
				}
			}
		}
		
		//  項目の生成
		private void CreateMenuItems( int num, LegacyUICreator uiCreator ) {
			// Only item 0 is built with CreateObjects; the others are clones of its GameObject
			// bound through Duplicate. Item 0 is added to the scroll area in the first pass,
			// before any clone reads it back with GetItem(0).
			_scrollArea.CreateMenuItems( num );
			RectTransform	content			= _scrollArea.GetContentRectTransform();
			for ( int i = 0; i < num; ++i ) {
				UISkillDeckMenuItem	        newItem;
				//初回だけ要素を生成
				if ( i < 1 ) {
					newItem	= new UISkillDeckMenuItem( content, _uiResourceManager, _message );
					newItem.CreateObjects( uiCreator );
				} else {
					GameObject			res	= GameObject.Instantiate( _scrollArea.GetItem( 0 ).gameObject ) as GameObject;
					newItem	= new UISkillDeckMenuItem( _uiResourceManager, _message );
					newItem.Duplicate( content, res );
				}
				//アイテムを追加
				_scrollArea.AddScrollItem( newItem );
			}
		}

		/// <summary>
		/// Shows and enables the scroll area together; StartCloseAnimation hides and disables it.
		/// Neither method plays an animation.
		/// </summary>
		public void StartOpenAnimation() {
			_scrollArea.SetActive(true);
		    SetEnableControl(true);
		}

		public void StartCloseAnimation() {
			_scrollArea.SetActive(false);
		    SetEnableControl(false);
		}
	}
}
