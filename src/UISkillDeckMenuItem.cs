/*
 * Draws one deck slot. An empty slot shows a dim placeholder with an add icon; a filled slot shows
 * a skill icon with a level label and rarity stars. CreateObjects builds the children for the
 * first item, and Duplicate rebinds a cloned GameObject by child index, so both must keep the same
 * order. SetSkillData picks the look and starts the icon load through the shared resource manager,
 * and Update shows the icon once the load is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro {
	public class UISkillDeckMenuItem : LegacyUITableViewItemBase {
		/// <summary>
		/// Cell size in pixels. UISkillDeckMenu also uses it for the grid offsets and the scroll
		/// cell size.
		/// </summary>
		public const int	Width				= 145;
		public const int	Height				= 145;
		/// <summary>
		/// At most four stars; SetRareRank clamps to this.
		/// </summary>
		private const int	RareRankMax			= 4;

		private UIResourceManager	_uiResourceManager;
		public UISkillListData skillData;
		private LegacyUIRawImage		_baseImage;
		private LegacyUIRawImage		_addIconImage;
		private LegacyUIRawImage		_iconImage;
		private int						_rareRank;
		private LegacyUIRawImage[]		_rareRankImages = new LegacyUIRawImage[RareRankMax];
		private CustomText				_lvText;
		/// <summary>
		/// Pending icon load. It is non-null only between SetSkillData for a filled slot and the
		/// Update that applies the texture.
		/// </summary>
		private IResource				_loadingResource;

		public UISkillDeckMenuItem( UIResourceManager uiResourceManager, FieldMessageResource message ) : base() {
			_uiResourceManager	= uiResourceManager;
		}

		public UISkillDeckMenuItem(RectTransform parent, UIResourceManager uiResourceManager, FieldMessageResource message) : base(parent) {
			_uiResourceManager		= uiResourceManager;
			rectTransform.SetAnchor( RectTransformAnchor.TopLeft );		//とりあえずCenterだと不味かったので変更
		}

		/// <summary>
		/// Children are created in this order: base, add icon, icon, four stars, level text.
		/// Duplicate reads them back in the same sibling order.
		/// </summary>
		public void CreateObjects( LegacyUICreator uiCreator ) {
			Object	nameResource	= UIResource.getResource( UIResource.NUM.TITLE_ILLUST_ALPHA );

			//背景画像生成
			_baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_baseImage.SetParent( rectTransform);
		    _baseImage.SetSize( 128f, 128f );
			_baseImage.SetColor(UIGlobal.IMAGE_COLOR_WHITE);
			_baseImage.SetAlphaColor(0.25f);
			
			//追加アイコン生成
			_addIconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_addIconImage.SetParent(rectTransform);
			_addIconImage.SetImage(nameResource);
			_addIconImage.SetUVPixel(446, 282, 20, 20); 
		    _addIconImage.SetSize(20.0f, 20.0f );
			_addIconImage.SetColor(UIGlobal.IMAGE_COLOR_WHITE);

			//アイコン画像生成
			_iconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_iconImage.SetParent(rectTransform);
			_iconImage.SetAnchor(RectTransformAnchor.Center);
			_iconImage.SetSize(145f, 145f);
			
			//レア度アイコン生成
			for ( int i = 0; i < _rareRankImages.Length; i++ ) {
				LegacyUIRawImage rareRankIconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
				_rareRankImages[i] = rareRankIconImage;
				rareRankIconImage.SetParent(rectTransform);
				rareRankIconImage.SetAnchor(RectTransformAnchor.Bottom);
				rareRankIconImage.SetImage(nameResource);
				rareRankIconImage.SetUVPixel(325, 247, 19, 19); 
				rareRankIconImage.AddShadowComponent();
				rareRankIconImage.SetShadowColor(UIGlobal.SHADOW_COLOR);
				rareRankIconImage.SetShadowOffset(UIGlobal.SHADOW_OFFSET);
				rareRankIconImage.SetSize(30f, 30f);
				rareRankIconImage.SetActive(false);
			}

			//レベル表示生成
			_lvText	= uiCreator.CreateClipRectText();
			_lvText.transform.SetParent(rectTransform, false);
			_lvText.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
		    _lvText.alignment		= TextAnchor.MiddleLeft;
		    _lvText.color			= UIGlobal.IMAGE_COLOR_WHITE;
			_lvText.SetFontSize(20);
			_lvText.SetShadowEnabled(true);
			_lvText.SetShadowOffset(UIGlobal.SHADOW_OFFSET);
			_lvText.SetShadowColor(UIGlobal.SHADOW_COLOR);
			_lvText.rectTransform.sizeDelta		= new Vector2(0f, 20);
			_lvText.rectTransform.anchoredPosition	= new Vector2( 9, -17 );
			
			SetSize(Width, Height);
		}
		
		/// <summary>
		/// Reads children by sibling index in CreateObjects order. The clone starts with item 0's
		/// child states, and SetSkillData later sets each child's visibility for the bound data.
		/// </summary>
		public void Duplicate( RectTransform parent, GameObject res ) {
			_parent				= parent;
			gameObject			= res;
			rectTransform		= res.GetComponent<RectTransform>();

			rectTransform.SetParent(parent, false);
			
			int	idx	= 0;
			Transform	t	= res.transform;
			_baseImage					= new LegacyUIRawImage(t.GetChild(idx++).GetComponent<RawImage>());
			_addIconImage				= new LegacyUIRawImage(t.GetChild(idx++).GetComponent<RawImage>());
			_iconImage					= new LegacyUIRawImage(t.GetChild(idx++).GetComponent<RawImage>());
			for ( int i=0; i<_rareRankImages.Length; ++i ){
				_rareRankImages[i]		= new LegacyUIRawImage(t.GetChild(idx++).GetComponent<RawImage>());
			}
			_lvText						= t.GetChild(idx++).GetComponent<CustomText>();
		}

		public void Update() {
			//アイコンが読み込み中で準備ができたら
			if ( _loadingResource != null && _loadingResource.IsReady() ) {
				//読み込んだテクスチャを設定して生成中フラグを落とす
				_iconImage.SetImage((_loadingResource.GetResource()));
				_iconImage.SetActive( true );
				_loadingResource	= null;
			}
		}

		public RectTransform GetTransform() {
			return rectTransform;
		}
		
		//画像及びスキル内容設定用
		public void SetSkillData( UISkillListData	skill ) {
			skillData = skill;
			if(skill.uniqueData != null){
				string	filename	= TextUtil.GetSkillIconFilename( skillData.masterData.id );
				_loadingResource	= _uiResourceManager.startLoading( filename );
				
				//空白の文言を消す
				_baseImage.SetActive(false);
				_addIconImage.SetActive(false);
				
				//レベル表示設定
				_lvText.text				= "Lv." + skill.uniqueData.level;
				_lvText.SetActive( true );
				
				SetRareRank( skill.masterData.rareRank );

			}else{
				// Empty slot: no load starts, the placeholder and add icon show, the level hides,
				// and rank 0 hides every star.
				_loadingResource	= null;
				//空白の文言を出す
				_baseImage.SetActive(true);
				_addIconImage.SetActive(true);
				_lvText.SetActive(false);
				SetRareRank( 0 );
			}
			_iconImage.SetActive( false );
		}

		private void SetRareRank( int rareRank ) {
			// Centers the visible stars 21 px apart at y 28. Rank 2 gives posX = -10.5, so the
			// stars sit at x = -9.5 and 11.5.
			_rareRank		= Mathf.Clamp( rareRank, 0, RareRankMax );

			float			posX		= -( ( _rareRank - 1 ) * 21 * 0.5f );
			for ( int i = 0; i < _rareRankImages.Length; ++i ) {
				if(_rareRank > i){
					_rareRankImages[i].SetActive( true );
					_rareRankImages[i].SetPosition( posX + 21 * i + 1, 28);
				}else{
					_rareRankImages[i].SetActive(false);
				}
			}
		}

		//ボタンが押されたか判定
		public bool GetPushedButtonFlag( PointerEventData e ) {
			bool	result			= false;
			
			if( RectTransformExtension.RectangleContainsScreenPoint(_iconImage.GetRectTransform(), e.position, e.pressEventCamera) ){
				result			= true;
			}
			return result;
		}
	}
}
