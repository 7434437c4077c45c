/*
 * Draws one cell of a skill list: a skill icon with rarity stars, a level label, an equip overlay
 * and set/remove controls, built from scratch or bound to a cloned GameObject. SetSkillData binds
 * a UISkillListData, blanks the icon and starts a two-step load that Update advances each frame
 * through the shared UIResourceManager. SetSelected switches between the normal look and a
 * selected look with equip controls, and starts a fade that UpdateAnimation runs while the item
 * stays selected. GetPushedFlag accepts presses only after that fade has ended.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro {
	public class UISKillListMenuItem : LegacyUITableViewItemBase {
		/// <summary>
		/// Icon load progress. LoadStart requests the file on the next Update, Loading polls until
		/// the resource is ready, and None means nothing is pending.
		/// </summary>
		private enum StateId {
			None,
			LoadStart,
			Loading
		}
		/// <summary>
		/// FadeEquipButton lasts from SetSelected(true) until _animTime reaches zero, and
		/// GetPushedFlag ignores presses while it is set.
		/// </summary>
		private enum AnimStateId {
			None,
			FadeEquipButton
		}
		public enum ButtonType {
			Invisible,
			Set,
			Remove,
			LevelUp
		}
		
		private const float	FadeTime			= 0.3f;
		private const float	ShowNameTime		= 0.3f;
		/// <summary>
		/// Cell size in pixels, applied by CreateObjects through SetSize.
		/// </summary>
		public const int	Width				= 144;
		public const int	Height				= 144;
		/// <summary>
		/// Number of star images; SetRareRank clamps ranks to 0..4, so at most four stars show.
		/// </summary>
		private const int	RareRankMax			= 4;

		private AnimStateId		_animStateId;
		private float			_animTime;
		
		public UISkillListData skillData;
		private StateId _state;
		/// <summary>
		/// Target alpha for fading in the equip text and button icons. It is 1 normally, and 0.25
		/// when the deck is full and the skill is not equipped.
		/// </summary>
		private float _equipButtonAlpha;
		private UIResourceManager	_uiResourceManager;
		private LegacyUIRawImage		_iconImage;
		private int						_rareRank;
		private LegacyUIRawImage[]		_rareRankImages = new LegacyUIRawImage[RareRankMax];
		private LegacyUIRawImage		_equipImage;
		private CustomText				_equipText;
		private LegacyUIRawImage		_equipIconImage;
		private LegacyUIRawImage		_removeIconImage;
		private CustomText				_lvText;
		/// <summary>
		/// Set by SetSkillData and read by the next StateLoadStart. _loadingResource then holds the
		/// pending handle until SetIconImage takes the texture.
		/// </summary>
		private string					_loadingFilename;
		private IResource				_loadingResource;

		/// <summary>
		/// Used for cloned items: no GameObject exists yet, and Duplicate supplies one.
		/// </summary>
		public UISKillListMenuItem( UIResourceManager uiResourceManager, FieldMessageResource message ) : base() {
			_uiResourceManager	= uiResourceManager;
		}

		/// <summary>
		/// Used for the first item, whose children CreateObjects then builds under the given
		/// parent.
		/// </summary>
		public UISKillListMenuItem(RectTransform parent, UIResourceManager uiResourceManager, FieldMessageResource message) : base(parent) {
			_uiResourceManager	= uiResourceManager;
			rectTransform.SetAnchor( RectTransformAnchor.TopLeft );		//とりあえずCenterだと不味かったので変更
		}

		/// <summary>
		/// Children are added in a fixed order: icon, equip overlay, four stars, set icon, remove
		/// icon, level text, equip text. Duplicate reads them back by that child index, so the two
		/// methods must change together.
		/// </summary>
		public void CreateObjects( LegacyUICreator uiCreator ) {
			Object	nameResource	= UIResource.getResource( UIResource.NUM.TITLE_ILLUST_ALPHA );
			
			//アイコン画像を生成
			_iconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_iconImage.SetParent( rectTransform);
			_iconImage.SetAnchor( RectTransformAnchor.Center );
			_iconImage.SetSize( 128f, 128f );
			
			//装備画像を生成
			_equipImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_equipImage.SetParent(rectTransform);
			_equipImage.SetAnchor( RectTransformAnchor.Center );
			_equipImage.SetColor( UIGlobal.EQUIP_COLOR_BLUE );
			_equipImage.SetAlphaColor( 0.75f );
			_equipImage.SetSize( 96f, 96f );
			_equipImage.SetPosition( -8, -4 );
			_equipImage.SetActive( false );

			//レア度アイコンを生成
			for (int i = 0; i < _rareRankImages.Length; ++i) {
				LegacyUIRawImage rareRankIconImage = new LegacyUIRawImage( LegacyUIRawImage.ImageType.ClipRect, uiCreator);
				_rareRankImages[i] = rareRankIconImage;
				rareRankIconImage.SetParent(rectTransform);
				rareRankIconImage.SetAnchor( RectTransformAnchor.Bottom );
				rareRankIconImage.SetImage( nameResource );
				rareRankIconImage.SetUVPixel( 325, 247, 19, 19 ); 
				rareRankIconImage.AddShadowComponent();
				rareRankIconImage.SetShadowColor( UIGlobal.SHADOW_COLOR );
				rareRankIconImage.SetShadowOffset( UIGlobal.SHADOW_OFFSET );
				rareRankIconImage.SetSize( 25f, 25f );
				rareRankIconImage.SetActive( false );
			}

			//スキル装備アイコンを生成
			_equipIconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_equipIconImage.SetParent(rectTransform);
			_equipIconImage.SetAnchor( RectTransformAnchor.Center );
			_equipIconImage.SetImage( nameResource );
			_equipIconImage.SetUVPixel( 494, 247, 33, 33 ); 
			_equipIconImage.SetColor( UIGlobal.IMAGE_COLOR_WHITE );
			_equipIconImage.SetSize( 33f, 33f );
			_equipIconImage.SetPosition( 0f, 19f );
			_equipIconImage.SetActive( false );
			
			//スキル解除アイコンを生成
			_removeIconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_removeIconImage.SetParent(rectTransform);
			_removeIconImage.SetAnchor( RectTransformAnchor.Center );
			_removeIconImage.SetImage( nameResource );
			_removeIconImage.SetUVPixel( 529, 247, 33, 33 ); 
			_removeIconImage.SetColor( UIGlobal.IMAGE_COLOR_WHITE );
			_removeIconImage.SetSize( 33f, 33f );
			_removeIconImage.SetPosition( 0f, 19f );
			_removeIconImage.SetActive( false );	 
			
			//レベルを生成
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
			_lvText.rectTransform.anchoredPosition	= new Vector2( 16, -25 );
			
			//装備文言を生成
			_equipText	= uiCreator.CreateClipRectText();
			_equipText.transform.SetParent(rectTransform, false);
			_equipText.rectTransform.SetAnchor(RectTransformAnchor.Center);
		    _equipText.alignment		= TextAnchor.MiddleCenter;
		    _equipText.color			= UIGlobal.IMAGE_COLOR_WHITE;
			_equipText.SetFontSize(20);
			_equipText.rectTransform.sizeDelta		= new Vector2(0f, 20);
			_equipText.rectTransform.anchoredPosition	= new Vector2( 0f, -18 );
			_equipText.SetActive(false);

			//サイズを登録
			SetSize(Width, Height);
		}
		
		/// <summary>
		/// Rebinds this item to a clone of another item's GameObject. Children are read by sibling
		/// index in the order CreateObjects created them, so the two orders must match.
		/// </summary>
		public void Duplicate( RectTransform parent, GameObject res ) {
			_parent				= parent;
			gameObject			= res;
			rectTransform		= res.GetComponent<RectTransform>();
			
			rectTransform.SetParent(parent, false);
			
			int	idx	= 0;
			Transform	t	= res.transform;
			_iconImage					= new LegacyUIRawImage(t.GetChild(idx++).GetComponent<RawImage>());
			_equipImage					= new LegacyUIRawImage(t.GetChild(idx++).GetComponent<RawImage>());
			for ( int i=0; i<_rareRankImages.Length; ++i ){
				_rareRankImages[i]		= new LegacyUIRawImage(t.GetChild(idx++).GetComponent<RawImage>());
			}
			_equipIconImage				= new LegacyUIRawImage(t.GetChild(idx++).GetComponent<RawImage>());
			_removeIconImage			= new LegacyUIRawImage(t.GetChild(idx++).GetComponent<RawImage>());
			_lvText						= t.GetChild(idx++).GetComponent<CustomText>();
			_equipText					= t.GetChild(idx++).GetComponent<CustomText>();
		}

		/// <summary>
		/// Runs the load step for the current state, then the fade. The fade reads skillData, so
		/// SetSkillData must have been called first.
		/// </summary>
		public void Update() {
			switch ( _state ) {
			case StateId.LoadStart://読込開始
				StateLoadStart();
				break;
			case StateId.Loading://読込終了待ち
				StateLoading();
				break;
			}
			UpdateAnimation();
		}

		//アニメーションの更新
		private void UpdateAnimation() {
			// The fade advances only while the item is selected. The timer is clamped at zero, and
			// at zero the state drops to None, which re-enables GetPushedFlag.
			if ( skillData.selected && _animTime > 0.0f ) {
				_animTime -= Time.deltaTime;
				_animTime = Mathf.Max(0.0f, _animTime);
				if ( _animTime <= 0.0f ) {
					switch ( _animStateId ) {
					case AnimStateId.FadeEquipButton:
						_animStateId = AnimStateId.None;
						break;
					}
				}
				switch ( _animStateId ) {
				case AnimStateId.FadeEquipButton:
					{
						// a runs from 0 to 1 as the timer falls from FadeTime to 0. With 0.15 s
						// left, a = (0.3 - 0.15) / 0.3 = 0.5, and the eased value places the alpha
						// between 0 and _equipButtonAlpha. The same color goes to the text and
						// both button icons.
						float	a = ( FadeTime - _animTime ) / FadeTime;
						Color	skillNameColor = _equipText.color;
						skillNameColor.a = MathHelper.Lerp(0,_equipButtonAlpha,EaseHelper.CubicEaseInOut(a));
						_equipText.color = skillNameColor;
						_equipIconImage.SetColor(skillNameColor);
						_removeIconImage.SetColor(skillNameColor);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Binds new data and restarts the icon load. The icon is blanked at once so a reused cell
		/// does not keep the previous skill's image while loading. SetRareRank must run before
		/// SetSelected, because SetSelected reads _rareRank to pick which stars to show.
		/// </summary>
		public void SetSkillData( UISkillListData	skill, bool isDeckMax ) {
			skillData = skill;
			_loadingFilename	= TextUtil.GetSkillIconFilename( skillData.masterData.id );
			_iconImage.SetImage(null);
			_state				= StateId.LoadStart;
			// The button label depends on whether the skill is already equipped.
			if(skill.isEquip){
				_equipText.text			= "外す";
			}
			else{
				_equipText.text			= "セット";
			}

			SetRareRank( skill.masterData.rareRank );
			SetSelected( skillData.selected, isDeckMax );
			_lvText.text				= "Lv." + skill.uniqueData.level;
		}

		/// <summary>
		/// b is the selected flag. Selected hides the level and stars and, in equip mode, shows the
		/// remove icon for an equipped skill or the set icon otherwise. Unselected shows stars up
		/// to _rareRank, and shows the equip overlay only for an equipped skill in equip mode.
		/// </summary>
		public void SetSelected( bool b, bool isDeckMax ) {
			//選択された場合の設定
			if ( b ) {
				_iconImage.SetColor(UIGlobal.SELECT_COLOR);
			} else {
				_iconImage.SetColor(Color.white);
			}
			//名前の表示
			_lvText.SetActive(!b);
			//レア度アイコンの表示
			for ( int i=0; i<_rareRankImages.Length; ++i ) {
				if ( b ) {
					_rareRankImages[i].SetActive( false );
				}else if ( _rareRank > i ) {
					_rareRankImages[i].SetActive( true );
				}else{
					_rareRankImages[i].SetActive( false );
				}
			}
			
			//装備された場合の設定
			if ( b ) {
				_equipImage.SetActive( false );
			} else if ( skillData.isEquipMode ) {
				_equipImage.SetActive( skillData.isEquip );
			} else {
				_equipImage.SetActive( false );
			}
			if ( b && skillData.isEquipMode ) {
				if ( skillData.isEquip ) {
					_equipButtonAlpha		= 1;
					_equipIconImage.SetActive( false );
					_removeIconImage.SetActive( true );
				} else {
					// A full deck only dims the set controls to 0.25 alpha; this method does not
					// stop the press.
					if(isDeckMax == true ) {
						_equipButtonAlpha		= 0.25f;
					}
					else {
						_equipButtonAlpha		= 1;
					}
					_equipIconImage.SetActive( true );
					_removeIconImage.SetActive( false );
				}
				_equipText.SetActive( true );
			} else {
				_equipIconImage.SetActive( false );
				_removeIconImage.SetActive( false );
				_equipText.SetActive( false );
			}
			
			//演出開始
			if ( b ) {
				// Selecting restarts the fade from the full FadeTime; deselecting cancels it, so
				// presses are accepted at once.
				_animStateId		= AnimStateId.FadeEquipButton;
				_animTime			= FadeTime;
			} else {
				_animStateId		= AnimStateId.None;
			}
		}
		
		/// <summary>
		/// Hit-tests the press against the whole item rect and returns false while the fade runs.
		/// </summary>
		public bool GetPushedFlag( PointerEventData e ) {
			bool	result			= false;
			
			//アニメーション中は無効
			if ( _animStateId != AnimStateId.None ) {
				return false;
			}
			
			if( RectTransformExtension.RectangleContainsScreenPoint(rectTransform, e.position, e.pressEventCamera) ){
				result			= true;
			}
			return result;
		}

		private void SetRareRank( int rareRank ) {
			// Clamps the rank to 0..RareRankMax and centers the visible stars 17 px apart. For
			// rank 3, posX = -(2 * 17 * 0.5) = -17, which puts the stars at x = -16, 1 and 18, all
			// at y 34. Stars beyond the rank are hidden.
			_rareRank		= Mathf.Clamp( rareRank, 0, RareRankMax );
			
			float			posX		= -( ( _rareRank - 1 ) * 17 * 0.5f );
			for ( int i = 0; i < _rareRankImages.Length; ++i ) {
				if(_rareRank > i){
					_rareRankImages[i].SetActive( true );
					_rareRankImages[i].SetPosition( posX + 17 * i + 1, 34);
				}else{
					_rareRankImages[i].SetActive(false);
				}
			}
		}

		/// <summary>
		/// Takes the texture once the resource reports ready, then clears the handle and returns to
		/// None so Update stops polling.
		/// </summary>
		private void SetIconImage() {
			//アイコン画像が生成されているかチェック
			if ( _loadingResource.IsReady() ) {
				_iconImage.SetImage( (_loadingResource.GetResource()) );
				_loadingResource	= null;
				_state				= StateId.None;
			}
		}

		private void StateLoadStart() {
			// Checks readiness immediately, so a resource that is ready on return shows the same
			// frame instead of one Update later.
			_loadingResource	= _uiResourceManager.startLoading( _loadingFilename );
			_state				= StateId.Loading;
			SetIconImage();
		}

		private void StateLoading() {
			//アイコンが読み込み終わっていれば設定
			if ( _loadingResource != null ) {
				SetIconImage();
			}
		}
	}
}
