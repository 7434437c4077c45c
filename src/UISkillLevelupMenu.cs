/*
 * Builds and runs a skill level-up popup. The constructor lays out a zoom-animated panel, and Open
 * fills it from one UISkillListData, starts loading the skill icon, refreshes the level and
 * material areas, turns off the detail menu's controls and starts the open animation. Update must
 * be called every frame: it applies the icon once it has loaded, handles button presses, updates
 * the material area and moves the level-up banner. Pressing OK only plays a sound and passes the
 * current data to pointerUpLevelupButtonCallBack, so the caller does the level-up itself and can
 * then call UpdateData and StartLevelUpAnimation. SetSkillDetailMenu must be called before Open,
 * Close or CloseImmediate, because those use the detail menu without a null check.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// Registered with _animObject as both its open and its loop object, so the animation object
	/// calls back into the animation methods below.
	/// </summary>
	public class UISkillLevelupMenu : IUIAnimationOpen, IUIAnimationLoop
	{
		/// <summary>
		/// Receives the data currently shown when the OK button is pressed.
		/// </summary>
		public delegate void OnPointerUpLevelupButtonCallBack(UISkillListData data);

		private const float Width = 540f;
		private const float Height = 630f;
		private const int ScrollAreaWidth = 500, ScrollAreaHeight = 335;
		private const int ScrollItemNum = 20;
		private const int ScrollColumn = 4;
		/// <summary>
		/// Length of the banner fade in seconds, because UpdateLevelUpAnimation counts it down by
		/// Time.deltaTime.
		/// </summary>
		private const float LevelUpAnimation = 1f;

		private MasterDatas _masterDatas;
		private Inventory _inventory;
		private UIResourceManager _uiResourceManager;
		private UISkillDetailMenu _skillDetailsMenu;
		private UISkillListData _data;
		/// <summary>
		/// Holds the icon load started by Open. It stays non-null only while that load is still
		/// waiting, and SetImage clears it once the icon is applied.
		/// </summary>
		private IResource _loadingResource;					// スキルアイコンのローディングリソース

		private LegacyUIAnimationObjectNew		_animObject;		// アニメーション用のオブジェクト
		private LegacyUIRawImage				_baseImage;			// 背景のイメージ
		private UITabWindow						_tabWindow;			// タブウィンドウ
		private LegacyUIRawImageButton			_okButton;			// 強化ボタン
		private LegacyUIRawImageButton			_closeButton;		// 戻るボタン
		private CustomText						_nameText;			// スキル名
		private LegacyUIRawImage				_rareRankImage;		// レアリティ
		private LegacyUIRawImage				_skillIconImage;	// スキルアイコン
		private UISkillLevelDiff				_levelDiff;			// スキルの現在レベルと強化後のレベル差分
		private UISkillLevelupMaterial			_material;			// 強化素材表示エリア
		private LegacyUIRawImage				_levelUpImage;		// レベルアップ表示画像
		/// <summary>
		/// Seconds left in the banner fade; zero means the banner is idle.
		/// </summary>
		private float							_levelUpAnimation;	// レベルアップ演出

		/// <summary>
		/// Public hook; while it is null, an OK press only plays the sound.
		/// </summary>
		public OnPointerUpLevelupButtonCallBack pointerUpLevelupButtonCallBack;


		public UISkillLevelupMenu(RectTransform parent, FieldContext context, MasterDatas masterDatas, Inventory inventory, UIResourceManager uiResourceManager, LegacyUICreator uiCreator)
		{
			_masterDatas = masterDatas;
			_inventory = inventory;
			_uiResourceManager = uiResourceManager;

			// The base image, both buttons and the rarity strip all cut their regions from this
			// atlas, using the pixel rectangles set with SetUVPixel.
			var titleResource = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);
			var localizeResource = UIResource.getResource(UIPreset.GetLocalizeTexture());

			_animObject = new LegacyUIAnimationObjectNew(parent, "SkillDetail");
			_animObject.SetAnimationType( LegacyUIAnimationObjectNew.AnimationType.Zoom );
			_animObject.SetActive(false);
			_animObject.SetOpenObject(this);
			_animObject.SetLoopObject(this);
			_animObject.SetPriority(-20f);

			_baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			_baseImage.SetParent(_animObject.GetTransform());
			_baseImage.SetImage(titleResource);
			_baseImage.SetUVPixel(0,0,56,56);
			// Uses a 56x56 region with 27-pixel borders as a nine-patch, so the corners keep their
			// shape when SetSize resizes the panel.
			_baseImage.SetNinePatchBorder(27, 27, 27, 27);
			_baseImage.SetColor(UIGlobal.BASE_IMAGE_COLOR);

			_tabWindow = new UITabWindow(_animObject.GetTransform(), uiCreator);
			_tabWindow.InitTab(1);
			_tabWindow.SetTab(0, "スキル強化");

			_okButton = LegacyUIUtil.CreateGeneralButton(titleResource, uiCreator);
			_okButton.SetParent(_tabWindow.GetRectTransform());
			_okButton.SetAnchor(RectTransformAnchor.BottomRight);
			_okButton.baseImage.SetColor(UIGlobal.IMAGE_COLOR_RED);
			_okButton.baseImage.SetAlphaColor(0.75f);
			_okButton.SetPosition(-90f, 40f);
			_okButton.SetText("強化する");

			_closeButton = LegacyUIUtil.CreateGeneralButton(titleResource, uiCreator);
			_closeButton.SetParent(_tabWindow.GetRectTransform());
			_closeButton.SetAnchor(RectTransformAnchor.BottomLeft);
			_closeButton.baseImage.SetColor(UIGlobal.IMAGE_COLOR_BLUE);
			_closeButton.baseImage.SetAlphaColor(0.75f);
			_closeButton.SetPosition(90f, 40f);
			_closeButton.SetText("閉じる");

			_nameText					= uiCreator.CreateText();
			_nameText.transform.SetParent( _tabWindow.GetRectTransform(), false );
			_nameText.rectTransform.SetAnchor( RectTransformAnchor.Top );
			_nameText.alignment			= TextAnchor.MiddleLeft;
			_nameText.color				= UIGlobal.IMAGE_COLOR_WHITE;
			_nameText.SetFontSize(24);
			_nameText.rectTransform.anchoredPosition = new Vector2(-110, -100);

			_skillIconImage = new LegacyUIRawImage( LegacyUIRawImage.ImageType.Normal, uiCreator );
			_skillIconImage.SetParent( _animObject.GetTransform());
			_skillIconImage.SetAnchor(RectTransformAnchor.MiddleRight);
			_skillIconImage.SetSize(145, 145);
			_skillIconImage.SetPosition(80, -145);
			// Stays hidden until SetImage has a loaded texture.
			_skillIconImage.SetActive(false);

			_rareRankImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Tile, uiCreator);
			_rareRankImage.SetParent(_animObject.GetTransform());
			_rareRankImage.SetAnchor(RectTransformAnchor.MiddleRight);
			_rareRankImage.SetImage(titleResource);
			// A 15x19 pixel tile that the Tile image type repeats. Open sets the width to 15 times
			// rareRank, so rank 3 gives a width of 45 and shows three tiles.
			_rareRankImage.SetUVPixel(327,247,15,19);
			_rareRankImage.AddShadowComponent();
			_rareRankImage.SetShadowColor(UIGlobal.SHADOW_COLOR);
			_rareRankImage.SetShadowOffset(UIGlobal.SHADOW_OFFSET);
			_rareRankImage.SetScale(1.5f);
			_rareRankImage.SetPosition(80, -190);

			_levelDiff = new UISkillLevelDiff( _tabWindow.GetRectTransform(), uiCreator );
			_levelDiff.SetPosition(72, -135);
			_material = new UISkillLevelupMaterial( _tabWindow.GetRectTransform(), context.messageResource, uiCreator );
			_material.SetPosition(-30, -300);

			_levelUpImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
			_levelUpImage.SetParent(_animObject.GetTransform());
			_levelUpImage.SetAnchor(RectTransformAnchor.Top);
			_levelUpImage.SetImage(localizeResource);
			_levelUpImage.SetUVPixel(512, 264, 368, 56);
			_levelUpImage.SetSize(368, 56);
			// Stays hidden until StartLevelUpAnimation shows it.
			_levelUpImage.SetActive(false);

			// Must run after _material exists, because SetSize also sizes and places the material
			// area.
			SetSize(Width, Height);
		}


		/** 破棄 */
		public void Destroy()
		{
			// The null checks and resets make a second call to Destroy do nothing.
			if(_baseImage != null)					{ _baseImage.Destroy();							_baseImage = null; }
			if(_okButton != null)					{ _okButton.Destroy();							_okButton = null; }
			if(_closeButton != null)				{ _closeButton.Destroy();						_closeButton = null; }
			if(_rareRankImage != null)				{ _rareRankImage.Destroy();						_rareRankImage = null; }
			// _nameText is a Unity text component, so its GameObject is destroyed directly.
			if(_nameText != null)					{ UnityEngine.Object.DestroyImmediate(_nameText.gameObject);_nameText = null; }
			if(_animObject != null)					{ _animObject.Destroy();							_animObject = null; }
		}


		/** SKillDetailのインジェクト */
		public void SetSkillDetailMenu(UISkillDetailMenu skillDetailMenu)
		{
			_skillDetailsMenu = skillDetailMenu;
		}


		public void Update()
		{
			// Polls the load started in Open. SetImage clears _loadingResource, so the icon is
			// applied only once for each load.
			if(_loadingResource != null && _loadingResource.IsReady())
			{
				SetImage();
			}

			// At most one button is handled per frame, and OK is checked first.
			if(_okButton.GetPushedFlag())
			{
				SoundManager.PlaySE( (int)Zalreto.SE.SEID.BUTTON_01 );
				if(pointerUpLevelupButtonCallBack != null)
				{
					pointerUpLevelupButtonCallBack( _data );
				}
			}
			else if( _closeButton.GetPushedFlag() )
			{
				Close();
				SoundManager.PlaySE((int)Zalreto.SE.SEID.CANCEL);
			}

			// Runs the material area's own update and then moves the banner fade on by one step.
			_material.Update();
			UpdateLevelUpAnimation();
		}


		/** 表示しているか */
		public bool IsActive()
		{
			return _animObject.IsActive();    
		}


		/** 開いているかどうか */
		public bool IsOpen()
		{
			return _animObject.IsOpen();
		}


		/** メニューのサイズ設定 */
		public void SetSize(float width, float height)
		{
			_animObject.SetSize(width, height);
			_baseImage.SetSize(width, height);
			_tabWindow.SetSize(width, height);

			var headerSize = 76;
			var footerSize = 80;
			var levelSize = 152;
			// Gives the material area whatever height is left over. At the default 630, that is
			// 630-76-80-152=322, and the centre goes to -76-152-161=-389, just under the level
			// section.
			var materialHeight = height - headerSize - footerSize - levelSize;
			_material.SetSize(_material.GetSize().x, materialHeight);
			_material.SetPosition(0f, -headerSize - levelSize - (materialHeight * 0.5f));
		}


		/** メニューの位置設定 */
		public void SetPosition(float x, float y)
		{
			_animObject.SetPosition(x, y);
		}


		/** コントロールの有効設定　総和的な要素 */
		public void TotalizedEnableStatedChanged(bool enable)
		{
			// Applies the enabled state to both buttons right away, unlike SetEnableControl, which
			// only reserves the change.
			_okButton.SetEnableControl(enable);
			_closeButton.SetEnableControl(enable);
		}


		/* コントロールの有効切り替え予約セット */
		public void SetEnableControl(bool b)
		{
			_okButton.SetEnableControlReserve(b);
			_closeButton.SetEnableControlReserve(b);
		}


		/** 参照しているキャラクターステータス */
		public void SetCurrentCharacterStatus(CharacterStatus status)
		{
		}


		/** 開く */
		public void Open(UISkillListData data)
		{
			_data = data;

			// アイコンの取得
			string filename = TextUtil.GetSkillIconFilename( _data.masterData.id );
			// If the resource comes back already loaded, the icon is set at once. Otherwise the
			// previous icon is cleared and Update applies the new one when it is ready.
			_loadingResource = _uiResourceManager.startLoading( filename );
			if( _loadingResource != null && _loadingResource.IsReady() )
			{
				SetImage();
			}
			else{
				_skillIconImage.SetImage(null);
			}

			// 名称
			_nameText.text = _data.masterData.name;

			// レアリティー
			_rareRankImage.SetSize(15 * data.masterData.rareRank, 19);

			// データの更新
			UpdateData();

			// Turns off the detail menu's controls while this popup is open; StartCloseAnimation
			// turns them back on.
			_skillDetailsMenu.SetEnableControl(false);
			StartOpenAnimation();
		}


		/** 表示データの更新 */
		public void UpdateData()
		{
			// Can be called again after a level-up to refresh the display. The OK button's alpha
			// and its reserved enabled state follow CanLevelUp: 0.75 and enabled, or 0.25 and
			// disabled.
			_levelDiff.SetData(_data, _masterDatas);
			_material.SetData(_data, _masterDatas, _inventory);

			if( CanLevelUp(_data) )
			{
				_okButton.SetAlphaColor(0.75f);
				_okButton.SetEnableControlReserve(true);
			}
			else
			{
				_okButton.SetAlphaColor(0.25f);
				_okButton.SetEnableControlReserve(false);
			}
		}


		/** 閉じる */
		public void Close()
		{
			// Clears the pushed flag so that Update does not start closing again on the next
			// frame.
			_closeButton.ClearPushedStatus();
			StartCloseAnimation();
		}


		/** 即閉じる */
		public void CloseImmediate()
		{
			// Turns the detail menu back on right away instead of reserving the change, to match
			// the animation being skipped.
			_skillDetailsMenu.TotalizedEnableStatedChanged(true);
			_animObject.CloseImmediate();
		}


		/** ビューのポインターダウンのコールバック */
		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}


		/** 詳細ボタンを押したかどうか */
		public bool GetPushedDetailsButton()
		{
			// Reports the close button's pushed flag, which stays true until Close clears it.
			return _closeButton.GetPushedFlag();
		}


		/** 開き時アニメーションのスタート */
		public void StartOpenAnimation()
		{
			_animObject.StartOpenAnimation();
		}


		/** 開き時アニメーションの更新 */
		public void UpdateOpenAnimation(float t)
		{
			_animObject.UpdateOpenAnimation(t);
		}


		/** 開き時アニメーションの終了 */
		public void EndOpenAnimation()
		{
		}


		/** 閉じアニメーションのスタート */
		public void StartCloseAnimation()
		{
			_animObject.StartCloseAnimation();
			_skillDetailsMenu.SetEnableControl(true);
		}


		/** ループアニメーションの更新 */
		public void UpdateLoopAnimation(float t)
		{
			UpdateLevelUpAnimation();
		}


		/** Levelupの表示アニメーションスタート */
		public void StartLevelUpAnimation()
		{
			// Starts the fade at its full length and shows the banner; UpdateLevelUpAnimation
			// moves and fades it from here on.
			_levelUpAnimation	= LevelUpAnimation;
			_levelUpImage.SetPosition(0f, 170f - _levelUpAnimation);
			_levelUpImage.SetActive(true);
		}


		/** Levelupの表示アニメーション更新 */
		private void UpdateLevelUpAnimation()
		{
			const float START_POS = -170f;
			const float END_POS = -220f;

			// t falls from 1 to 0, so the banner moves from END_POS up to START_POS while fading
			// out. With 0.5 seconds left, t is 0.5, the alpha is 0.5 and y is -195.
			if(_levelUpAnimation > 0)
			{
				_levelUpAnimation -= Time.deltaTime;
				if(0f >= _levelUpAnimation)
				{
					// Clamps the time to zero so the last frame draws exactly t=0 before the
					// banner is hidden.
					_levelUpAnimation	= 0f;
					_levelUpImage.SetActive(false);
				}

				float t = _levelUpAnimation / LevelUpAnimation;
				_levelUpImage.SetAlphaColor(t);
				_levelUpImage.SetPosition(0f, START_POS + (END_POS - START_POS) * t);
			}
		}


		/** アイコンイメージセット */
		private void SetImage()
		{
			_skillIconImage.SetImage(_loadingResource.GetResource());
			_skillIconImage.SetActive(true);
			// Clearing the load here stops Update from applying the same icon again.
			_loadingResource = null;
		}


		/** 該当スキルが強化できるか */
		public bool CanLevelUp(UISkillListData data)
		{
			var ret = false;
			// A skill already at the maximum level from the level-up table can never be levelled
			// up.
			if( data.masterData.GetLevelMax(_masterDatas.masterSkillLevelUpData) > data.uniqueData.level )
			{
				// Picks the row whose level is one above the current level; for example, level 3
				// looks for the level-4 row. If there is no such row, ret stays false.
				List<SkillLevelUpData> list = _masterDatas.masterSkillLevelUpData.GetById(data.masterData.levelupId);
				SkillLevelUpData levelupData = null;
				if(list != null)
				{
					for(int i=0;i<list.Count;i++)
					{
						if(list[i].level == data.uniqueData.level + 1)
						{
							levelupData = list[i];
							break;
						}
					}
				}
				if( levelupData != null )
				{
					ret = true;

					// 必要ゼニーチェック
					if(levelupData.zell > 0 && levelupData.zell > _inventory.gold.money)
					{
						ret = false;
					}

					// 必要アイテムチェック
					if(ret)
					{
						// materialItemIds and materialItemNums are parallel arrays, and an id of
						// DefaultValue.INT_ZERO marks an empty slot. If the recipe needs 5 of an
						// item and the bag holds 3, the result is false.
						for(int i=0; i<levelupData.materialItemIds.Length; ++i)
						{
							var mstId = levelupData.materialItemIds[i];
							if( mstId != DefaultValue.INT_ZERO )
							{
								var itemCount = levelupData.materialItemNums[i];
								var itemNum = _inventory.bag.CheckExistCountByMstId(mstId);
								if( itemCount > itemNum )
								{
									ret = false;
									break;
								}
							}
						}
					}
				}
			}
			return ret;
		}
	}
}
