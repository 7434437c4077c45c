/*
 * Shows the cost of a skill's next level-up as a vertical scrolling list inside a nine-patch
 * panel. The constructor builds the panel and scroll area, registers UpdateItem as the list's row
 * refresh callback, and creates ten reusable rows. SetData rebuilds the data entries from the
 * master tables and the inventory, then calls InitList. After that, the scroll area calls
 * UpdateItem to bind data entries to row objects. Update forwards per-frame work to the list, and
 * Destroy releases the list before the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace Briletro {
	public class UISkillLevelupMaterial : LegacyUITableViewListener {
		private const float Width	= 510;
		private const float Height	= 324;
		
		public const int ScrollAreaWidth	= 480;
		public const int ScrollAreaHeight	= 322;
		/// <summary>
		/// This sets how many row objects are created. Data entries are shown in these rows through
		/// UpdateItem, so the number of data entries is not limited by this value.
		/// </summary>
		private const int ScrollItemNum	= 10;

		private FieldMessageResource _message;
		
		private LegacyUIRawImage _baseImage;
		private LegacyUIListBase<UISkillLevelUpMaterialData,UISkillLevelupMaterialItem> _scrollArea;

		/**
		 * コンストラクタ
		 */
		public UISkillLevelupMaterial ( UnityEngine.RectTransform parent , FieldMessageResource message,LegacyUICreator uiCreator ) {
			_message = message;
			
			UnityEngine.Object res = UIResource.getResource( UIResource.NUM.TITLE_ILLUST_ALPHA );

			_baseImage = LegacyUIUtil.CreateBaseImage( LegacyUIRawImage.ImageType.NinePatch , res ,uiCreator);
			_baseImage.SetParent( parent );
			_baseImage.SetAnchor( RectTransformAnchor.Top );
			_baseImage.SetSize( Width, Height );
			
			_scrollArea = new LegacyUIListBase<UISkillLevelUpMaterialData, UISkillLevelupMaterialItem>( _baseImage.GetRectTransform(), "ScrollArea");
			_scrollArea.SetScrollBarOffset( 4.0f );
			// The item size passed here, 480 by 124, matches UISkillLevelupMaterialItem's Width
			// and Height.
			_scrollArea.CreateScrollAreaObject( LegacyUIScrollbar.ScrollDirection.Vertical , ScrollAreaWidth, 124, ScrollAreaWidth, ScrollAreaHeight,this,uiCreator);
			_scrollArea.SetScrollBarImproveImage( );
			_scrollArea.SetVisibleArrow( false );
			_scrollArea.updateItemCallBack = UpdateItem;
			
			_scrollArea.SetPadding( 0 , 6 );
			
			CreateMenuItems(uiCreator);
		}
		
		/// <summary>
		/// Row 0 is built with its own child objects. Each later row clones row 0's game object,
		/// and Duplicate rebinds the new wrapper to the clone's children. For this to work, row 0
		/// must be added to the list before the loop reaches i == 1.
		/// </summary>
		public void CreateMenuItems(LegacyUICreator uiCreator){
			_scrollArea.CreateMenuItems(ScrollItemNum);
			
			UnityEngine.RectTransform content = _scrollArea.GetContentRectTransform();
			for(int i=0; i<ScrollItemNum; i++){
				UISkillLevelupMaterialItem item;
				
				if(i == 0)
					item = new UISkillLevelupMaterialItem(content, _message, uiCreator);
				else {
					// GetItem(0) returns the row added on the first pass, so every clone copies
					// the fully built first row.
					UnityEngine.GameObject go = GameObject.Instantiate(_scrollArea.GetItem(0).gameObject) as UnityEngine.GameObject;
					item = new UISkillLevelupMaterialItem( _message);
					item.Duplicate ( content, go );
				}
				
				_scrollArea.AddScrollItem( item );
			}
		}

		/**
		 * デストラクタ
		 */
		public void Destroy( ) {
			if ( _scrollArea != null ) {
				_scrollArea.Destroy( );
				_scrollArea = null;
			}
			if ( _baseImage != null ) {
				_baseImage.Destroy();
				_baseImage = null;
			}
		}

		public void Update( ) {
			_scrollArea.Update( );
		}

		/**
		 * 全体EnableStateの変更
		 */
		public void TotalizedEnableStatedChanged( bool b ) {
			// アイテムのTouchStateの更新
			_scrollArea.SetEnableControlTableView( b );
			_scrollArea.SetScrollAreaEnabled( b );
		}

		/**
		 * 管理権譲渡
		 * @param b true=稼動 false=停止
		 */
		public void SetEnableControl( bool b ) {
			_scrollArea.SetEnableControlTableView( b );
			_scrollArea.SetScrollAreaEnabled( b );
		}

		/**
		 * アクティブ変更
		 */
		public void SetActive( bool b ){
			_baseImage.SetActive( b );
		}
		/// <summary>
		/// The width argument is ignored, so the panel keeps its fixed 510 width and the scroll
		/// area stays 480 wide. Only the height changes. The scrollbar is 16 shorter than the new
		/// height, so a height of 300 gives a 284 scrollbar, and InitScrollBar applies the new
		/// sizes.
		/// </summary>
		public void SetSize(float width , float height) {
			_baseImage.SetSize( Width ,height );
			_scrollArea.SetScrollAreaSize( ScrollAreaWidth , height );
			_scrollArea.SetScrollbarSize( height - 16 );
			_scrollArea.InitScrollBar( );
		}

		public Vector2 GetSize( ) {
			return _baseImage.GetSize();
		}


		public void SetPosition( float x , float y ) {
			_baseImage.SetPosition( x , y );
		}
		/// <summary>
		/// The list is cleared first so entries from a previously shown skill never remain. When
		/// the skill is already at or above its maximum level, no entries are added and InitList
		/// shows an empty list.
		/// </summary>
		public void SetData( UISkillListData data , MasterDatas masterDatas , Inventory inventory ) {
			_scrollArea.ClearData();
			if ( data.masterData.GetLevelMax(masterDatas.masterSkillLevelUpData) > data.uniqueData.level ) {
				List <SkillLevelUpData > levelUpDataList = masterDatas.masterSkillLevelUpData.GetById( data.masterData.levelupId );
				SkillLevelUpData levelUpData = null;
				if ( levelUpDataList != null ) {
					// This looks for the entry for the next level: at level 4, it takes the first
					// entry whose level is 5. If no entry matches, or the id has no list, nothing
					// is added.
					for ( int i = 0; i < levelUpDataList.Count; ++i ) {
						if ( levelUpDataList[i].level == data.uniqueData.level + 1 ) {
							levelUpData = levelUpDataList[i];
							break;
						}
					}
				}
				if ( levelUpData != null ) {
					// A money entry comes first, and only when the cost is positive. Its held
					// amount is the inventory's gold.
					if ( levelUpData.zell > 0 ) {
						UISkillLevelUpMaterialData zellData = new UISkillLevelUpMaterialData();
						zellData.isZell = true;
						zellData.needNum = levelUpData.zell;
						zellData.haveNum = inventory.gold.money;
						_scrollArea.AddData(zellData);
					}
					// Material ids of 0 are skipped. The needed count is read from
					// materialItemNums at the same index, so the two arrays are walked in
					// parallel.
					for ( int i = 0; i < levelUpData.materialItemIds.Length; ++i ) {
						int mstId = levelUpData.materialItemIds[i];
						if ( mstId != 0 ) {
							UISkillLevelUpMaterialData materialData = new UISkillLevelUpMaterialData();
							ItemData itemData = masterDatas.masterItemData.GetById ( mstId );
							materialData.itemData = itemData;
							materialData.needNum = levelUpData.materialItemNums[i];
							materialData.haveNum = inventory.bag.CheckExistCountByMstId ( mstId );
							_scrollArea.AddData ( materialData );
						}
					}
				}
			} else {
				// 演出用終了レベルのため何もしない
			}
			_scrollArea.InitList( );
		}
		/// <summary>
		/// startIndex picks the row object and allIndex picks the data entry, so a row shows
		/// whichever entry the current scroll position places in it.
		/// </summary>
		public void UpdateItem ( int startIndex, int allIndex ) {
			UISkillLevelupMaterialItem item = _scrollArea.GetItem ( startIndex );
			UISkillLevelUpMaterialData data = _scrollArea.GetData ( allIndex );
			item.SetLevelUpData ( data );
		}

		/// <summary>
		/// The pointer and loop-animation callbacks required by the listener are left empty, so
		/// this list does nothing on touch.
		/// </summary>
		public void OnPointerDown ( PointerEventData e ,int viewIndex ) {}
		public void OnPointerUp ( PointerEventData e ,int viewIndex ) {}

		public void UpdateLoopAnimation ( float t ) {}
	}
}
