/*
 * Builds a small bottom-anchored UI strip under a given parent: a thin partition image with a
 * filter button on its left and a sort button on its right. Both buttons hide their base image, so
 * only shadowed text is visible. Callers poll the two pushed-flag getters, relabel the buttons
 * through SetSortData, SetFilterList or the direct text setters, and move the whole strip with
 * SetPosition, because all three parts are parented to one RectTransform. Destroy removes that
 * root GameObject immediately, and Update does nothing.
 */
using UnityEngine;
using System;

namespace Briletro {
	/// <summary>
	/// ソート・フィルタ変更ボタン.
	/// </summary>
	public class UISortFilterButton {
		/// <summary>メインゲームオブジェクト.</summary>
		private GameObject		_gameObject;
		/// <summary>rectTransform.</summary>
		private RectTransform	_rectTransform;
		/// <summary>ソートボタン.</summary>
		private LegacyUIRawImageButton		_sortButton;
		/// <summary>フィルターボタン.</summary>
		private LegacyUIRawImageButton		_filterButton;
		/// <summary>パーティション.</summary>
		private LegacyUIRawImage		_partitionImage;
		
		//========================================================
		// 本体
		//========================================================
		
		/// <summary>コンストラクタ.</summary>
		public UISortFilterButton( RectTransform parent, LegacyUICreator uiCreator ) {
			
			// メインGameObject作成
			
			this._gameObject = new GameObject();
			// A RectTransform is added so the bare GameObject can be laid out in UI space, and
			// SetPosition later writes its anchoredPosition.
			this._rectTransform = this._gameObject.AddComponent<RectTransform>();
			
			// Passing false for worldPositionStays keeps the local layout values instead of
			// preserving the world position when attaching to the parent.
			this._rectTransform.SetParent( parent, false );
			this._rectTransform.SetAnchor( RectTransformAnchor.Bottom );
			
			// パーティション
		
			this._partitionImage = new LegacyUIRawImage( LegacyUIRawImage.ImageType.Normal, uiCreator );
			// No position is set for the partition, so it stays at the root's origin, midway
			// between the buttons at x = -65 and x = +65.
			this._partitionImage.SetParent( this._rectTransform );
			this._partitionImage.SetColor( UIPreset.GetNormalTextColor() );
			// The 2 x 10 size makes it a thin vertical divider coloured like the button text.
			this._partitionImage.SetSize( 2, 10 );
			
			// ソートボタン
			
			this._sortButton = new LegacyUIRawImageButton( uiCreator );
			this._sortButton.SetParent( this._rectTransform );
			
			// With the base image hidden, the button shows only its label, but it still reacts
			// through its collider.
			this._sortButton.baseImage.SetActive( false );
			this._sortButton.SetSize( 130, 56 );
			// The collider is 160 x 80 against a visual size of 130 x 56, which enlarges the tap
			// area. Its 160 width also exceeds the 130 distance between the two button centres.
			this._sortButton.SetColliderSize( 160, 80 );
			this._sortButton.SetPosition( 65, 0 );
			
			this._sortButton.SetTextColor( UIPreset.GetNormalTextColor() );
			this._sortButton.SetTextShadowEnabled( true );
			this._sortButton.SetTextShadowColor( UIGlobal.SHADOW_COLOR );
			this._sortButton.SetTextShadowOffset( UIGlobal.SHADOW_OFFSET );
			
			// This is the initial label only. SetSortText or SetSortData replace it later.
			this._sortButton.SetText( "ソート" );
			
			// フィルターボタン
			
			this._filterButton = new LegacyUIRawImageButton( uiCreator );
			this._filterButton.SetParent( this._rectTransform );
			
			this._filterButton.baseImage.SetActive( false );
			this._filterButton.SetSize( 130, 56 );
			this._filterButton.SetColliderSize( 160, 80 );
			// This mirrors the sort button at x = -65, so the filter sits on the left and the sort
			// on the right.
			this._filterButton.SetPosition( -65, 0 );

			this._filterButton.SetTextColor( UIPreset.GetNormalTextColor() );
			this._filterButton.SetTextShadowEnabled( true );
			this._filterButton.SetTextShadowColor( UIGlobal.SHADOW_COLOR );
			this._filterButton.SetTextShadowOffset( UIGlobal.SHADOW_OFFSET );
			
			this._filterButton.SetText( "フィルター" );
		}
		
		//---------------------------------------------------------
		/// <summary>デストラクタ相当.</summary>
		public void Destroy() {
			// ゲームオブジェクトの削除
			UnityEngine.Object.DestroyImmediate( this._gameObject );
		}

		//---------------------------------------------------------
		/// <summary>更新.</summary>
		public void Update() {
			
		}
		
		//---------------------------------------------------------
		/// <summary>ボタン有効・無効をセット.</summary>
		public void SetEnableControl( bool b ) {
			// Both buttons always get the same value, so this class cannot enable them separately.
			// This method uses the button's Reserve variant, while TotalizedEnableStatedChanged
			// calls SetEnableControl directly.
			this._sortButton.SetEnableControlReserve( b );
			this._filterButton.SetEnableControlReserve( b );
		}

		//---------------------------------------------------------
		/// <summary>集計状態を更新.</summary>
		public void TotalizedEnableStatedChanged( bool b ) {
			// Like SetEnableControl, this applies one flag to both buttons, but through the
			// button's immediate SetEnableControl rather than the Reserve call.
			this._sortButton.SetEnableControl( b );
			this._filterButton.SetEnableControl( b );
		}
		
		//---------------------------------------------------------
		/// <summary>フィルターのテキストを変更.</summary>
		public void SetFilterText( string text ) {
			this._filterButton.SetText( text );
		}

		//---------------------------------------------------------
		/// <summary>ソートのテキストを変更.</summary>
		public void SetSortText( string text ) {
			this._sortButton.SetText( text );
		}

		//---------------------------------------------------------
		/// <summary>ポジションをセット.</summary>
		public void SetPosition( float x, float y ) {
			// The position is measured from the anchor chosen in the constructor, and the whole
			// strip moves because every child is parented to this transform.
			this._rectTransform.anchoredPosition = new Vector2( x, y );
		}

		//---------------------------------------------------------
		/// <summary>ソートボタン押下チェック.</summary>
		public bool GetPushedFlagSortButton() {
			// This is a polling check, and whether reading the flag clears it is decided inside
			// the button.
			return	this._sortButton.GetPushedFlag();
		}
		
		//---------------------------------------------------------
		/// <summary>フィルタボタン押下チェック.</summary>
		public bool GetPushedFlagFilterButton() {
			return	this._filterButton.GetPushedFlag();
		}
		
		//---------------------------------------------------------
		/// <summary>フィルターデータを元に文字列を決定しそれを表示する.</summary>
		public void SetFilterList( SortFilterTypeData[] filterList ) {
			string str = string.Empty;
			// The label depends only on the count. An empty array gives "すべて", one entry gives
			// that entry's text, and two or more give "複数". For example, two selected filters show
			// "複数". A null array throws when Length is read.
			if( filterList.Length == 0 ) {
				// フィルター無し
				str = "すべて";
			} else if( filterList.Length == 1 ) {
				// 単一
				str = filterList[0].text;
			} else {
				// 複数
				str = "複数";
			}
			// 表示
			this._filterButton.SetText( str );
		}

		//---------------------------------------------------------
		/// <summary>ソートデータを元にテキストを変更する.</summary>
		public void SetSortData( SortFilterTypeData sortData ) {
			// 表示
			this._sortButton.SetText( sortData.text );
		}
	}
}
