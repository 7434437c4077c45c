/*
 * Shows a zoom-animated detail window for one skill, with its icon, name, a rarity strip, timing
 * parameters, a description and up to three buttons. Open does most of the work. It stores the
 * skill data, starts the icon load and fills the child widgets. It then chooses the buttons for
 * the menu type, blocks input on the linked list menus and starts the open animation. Update must
 * run each frame to apply the icon once it has loaded and to poll the buttons. Closing, animated
 * or immediate, hands input back to the list menus.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
    public class UISkillDetailMenu : IUIAnimationOpen, IUIAnimationLoop
    {
        /// <summary>
        /// Chosen on each Open. EditDeck shows the equip and level-up buttons, while List and
        /// JobSkill hide them and move the close button to the right.
        /// </summary>
        public enum MenuType
        {
            EditDeck,
            List,
            JobSkill,
        }

        /// <summary>
        /// Invoked from Update with the data from the last Open when the equip button is pushed. If
        /// nothing is assigned, the push only plays the sound.
        /// </summary>
        public delegate void OnPointerUpEquipButtonCallBack(UISkillListData data);
        public OnPointerUpEquipButtonCallBack pointerUpEquipButtonCallBack = null;
		public delegate void OnPointerUpOptionButtonCallBack();
		public OnPointerUpOptionButtonCallBack pointerUpOptionButtonCallBack = null;

        private const float Width = 540f;
        private const float Height = 630f;
        private const int ScrollAreaWidth = 500;
        private const int ScrollAreaHeight = 335;
        private const int ScrollItemNum = 20;
        private const int ScrollColumn = 4;
    
        private MenuType _menuType = MenuType.EditDeck;
    	private MasterDatas _masterDatas = null;
        private UIResourceManager _uiResourceManager = null;
        private UISkillListMenu _skillListMenu = null;
        private UIJobSkillMenu _jobSkillListMenu = null;
    	private UISkillLevelupMenu _skillLevelupMenu = null;
        /// <summary>
        /// Set by Open and read by Update, UpdateParam and the equip callback, so all of these need
        /// Open to have run first.
        /// </summary>
        private UISkillListData _data = null;
        /// <summary>
        /// Pending icon load. It is non-null only until SetImage applies it, which is how Update
        /// knows to keep checking.
        /// </summary>
        private IResource _loadingResource = null;

        private LegacyUIAnimationObjectNew _animObject = null;
        private LegacyUIRawImage _baseImage = null;
        private UITabWindow _tabWindow = null;
        private LegacyUIRawImageButton _equipButton = null;
        private LegacyUIRawImageButton _closeButton = null;
		private LegacyUIRawImageButton _optionButton = null;
		private CustomText _nameText = null;
        private LegacyUIRawImage _rareRankImage = null;
        private LegacyUIRawImage _skillIconImage = null;
    	private UISkillDetailParam _skillParameter = null;
    	private UISkillDetailInfo _skillInfo = null;
        /// <summary>
        /// These mirror the dimming chosen by SetLvupButtonEanble and SetEquipButtonEanble, so
        /// SetEnableControl re-enables only the buttons that are usable for the current skill.
        /// </summary>
        private bool _lvupEnable = false;
        private bool _equipEnable = false;

    	public UISkillDetailMenu(RectTransform parent, FieldContext context, MasterDatas masterDatas, UIResourceManager uiResourceManager, LegacyUICreator uiCreator)
        {
			this._masterDatas = masterDatas;
            this._uiResourceManager = uiResourceManager;

            // One texture supplies the frame, the buttons and the rarity region, each picked out
            // by pixel UVs.
            var blueFrameImage = UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA);
            this._animObject = new LegacyUIAnimationObjectNew(parent, "SkillDetail");
            this._animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.Zoom);
            this._animObject.SetActive(false);
            this._animObject.SetOpenObject(this);
            this._animObject.SetLoopObject(this);
            this._animObject.SetPriority(-20f);
            // The nine-patch is cut from a 56x56 region with 27-pixel borders, so the corners keep
            // their shape at whatever size SetSize gives the frame.
            this._baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
            this._baseImage.SetParent(this._animObject.GetTransform());
            this._baseImage.SetImage(blueFrameImage);
            this._baseImage.SetUVPixel(0, 0, 56, 56);
            this._baseImage.SetNinePatchBorder(27, 27, 27, 27);
            this._baseImage.SetColor(UIGlobal.BASE_IMAGE_COLOR);

            this._tabWindow = new UITabWindow(this._animObject.GetTransform(), uiCreator);
            this._tabWindow.InitTab(1);
            this._tabWindow.SetTab(0, "スキル詳細");

            this._equipButton = LegacyUIUtil.CreateGeneralButton(blueFrameImage, uiCreator);
            this._equipButton.SetParent(this._tabWindow.GetRectTransform());
            this._equipButton.SetAnchor(RectTransformAnchor.Bottom);
            this._equipButton.baseImage.SetColor(UIGlobal.IMAGE_COLOR_RED);
            this._equipButton.baseImage.SetAlphaColor(0.75f);
            this._equipButton.SetPosition(180f, 40f);

            this._closeButton = LegacyUIUtil.CreateGeneralButton(blueFrameImage, uiCreator);
            this._closeButton.SetParent(this._tabWindow.GetRectTransform());
            this._closeButton.SetAnchor(RectTransformAnchor.Bottom);
            this._closeButton.baseImage.SetColor(UIGlobal.IMAGE_COLOR_BLUE);
            this._closeButton.baseImage.SetAlphaColor(0.75f);
            this._closeButton.SetPosition(-180f, 40f);
            this._closeButton.SetText("閉じる");

			this._optionButton = LegacyUIUtil.CreateGeneralButton(blueFrameImage, uiCreator);
			this._optionButton.SetParent(this._tabWindow.GetRectTransform());
			this._optionButton.SetAnchor(RectTransformAnchor.Bottom);
			this._optionButton.baseImage.SetColor(UIGlobal.IMAGE_COLOR_GLAY);
			this._optionButton.baseImage.SetAlphaColor(0.75f);
			this._optionButton.SetPosition(36f, 40f);
			this._optionButton.SetText("強化");

			this._nameText = uiCreator.CreateText();
			this._nameText.transform.SetParent(this._tabWindow.GetRectTransform(), false);
			this._nameText.rectTransform.SetAnchor(RectTransformAnchor.Top);
			this._nameText.alignment = TextAnchor.MiddleLeft;
			this._nameText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			this._nameText.SetFontSize(24);
			this._nameText.rectTransform.anchoredPosition = new Vector2(-110f, -100f);

            // Stays hidden until SetImage has a loaded texture for it.
            this._skillIconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
            this._skillIconImage.SetParent(this._animObject.GetTransform());
            this._skillIconImage.SetAnchor(RectTransformAnchor.TopLeft);
			this._skillIconImage.SetSize(145f, 145f);
			this._skillIconImage.SetPosition(80f, -145f);
			this._skillIconImage.SetActive(false);

			// Tile image of a 15x19 source region. Open sets its width to 15 per rarity rank so
			// that the region repeats once per rank.
			this._rareRankImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Tile, uiCreator);
			this._rareRankImage.SetParent(this._animObject.GetTransform());
            this._rareRankImage.SetAnchor(RectTransformAnchor.TopLeft);
			this._rareRankImage.SetImage(blueFrameImage);
			this._rareRankImage.SetUVPixel(327, 247, 15, 19);
			this._rareRankImage.AddShadowComponent();
			this._rareRankImage.SetShadowColor(UIGlobal.SHADOW_COLOR);
			this._rareRankImage.SetShadowOffset(UIGlobal.SHADOW_OFFSET);
			this._rareRankImage.SetScale(1.5f);
			this._rareRankImage.SetPosition(80f, -190f);

			this._skillParameter = new UISkillDetailParam(this._tabWindow.GetRectTransform(), uiCreator);
			this._skillParameter.SetPosition(72f, -163f);

			// The position set here is replaced by SetSize at the end of the constructor, which
			// also sets the box's height.
			this._skillInfo = new UISkillDetailInfo(this._tabWindow.GetRectTransform(), context.messageResource, uiCreator);
			this._skillInfo.SetPosition(-30f, -298f);

            // Must come after the skill info box is created, because SetSize lays that box out
            // from the window height.
            this.SetSize(Width, Height);
        }

        /// <summary>
        /// Each child that is released has its field nulled, so a repeated call skips it. The
        /// animation root goes last.
        /// </summary>
        public void Destroy()
        {
            if (this._baseImage != null)
            {
                this._baseImage.Destroy();
                this._baseImage = null;
            }
            if (this._equipButton != null)
            {
                this._equipButton.Destroy();
                this._equipButton = null;
            }
            if (this._closeButton != null)
            {
                this._closeButton.Destroy();
                this._closeButton = null;
            }
			if (this._optionButton != null)
			{
				this._optionButton.Destroy();
				this._optionButton = null;
			}
			if (this._rareRankImage != null)
			{
				this._rareRankImage.Destroy();
				this._rareRankImage = null;
			}
			if (this._nameText != null)
			{
				Object.DestroyImmediate(this._nameText.gameObject);
				this._nameText = null;
			}
			if (this._skillParameter != null)
			{
				this._skillParameter.Destroy();
				this._skillParameter = null;
			}
            if (this._animObject != null)
            {
                this._animObject.Destroy();
                this._animObject = null;
            }
        }

        public void SetSkillListMenu(UISkillListMenu skillListMenu)
        {
            this._skillListMenu = skillListMenu;
        }

        public void SetJobSkillListMenu(UIJobSkillMenu jobSkillListMenu)
        {
            this._jobSkillListMenu = jobSkillListMenu;
        }

		public void SetSkillLevelupMenu(UISkillLevelupMenu skillLevelupMenu)
		{
			this._skillLevelupMenu = skillLevelupMenu;
		}

        /// <summary>
        /// The pending icon is checked first, so it appears on the first frame its load is ready.
        /// Buttons are checked in the order equip, level-up, close, and the else-if chain handles
        /// at most one push per frame.
        /// </summary>
        public void Update()
        {
			if (this._loadingResource != null && this._loadingResource.IsReady())
			{
                this.SetImage();
			}

			if (this._equipButton.GetPushedFlag())
            {
                SoundManager.PlaySE(1004);
                if (this.pointerUpEquipButtonCallBack != null)
                {
                    this.pointerUpEquipButtonCallBack(this._data);
                }
            }
			else if (this._optionButton.GetPushedFlag())
			{
                SoundManager.PlaySE(1004);
				// Requires SetSkillLevelupMenu to have been called before any Open that shows this
				// button.
				this._skillLevelupMenu.Open(this._data);
			}
			else if (this._closeButton.GetPushedFlag())
			{
				this.Close();
                SoundManager.PlaySE(1001);
			}
        }

        public bool IsActive()
        {
            return this._animObject.IsActive();
        }

        public bool IsOpen()
        {
            return this._animObject.IsOpen();
        }

        /// <summary>
        /// height2 is what remains after fixed bands of 76, 80 and 152 pixels. The info box keeps
        /// its width, takes that height and is centred below a 228 offset. With the default height
        /// of 630, height2 is 322 and the box centre lands at -228 - 161 = -389.
        /// </summary>
        public void SetSize(float width, float height)
        {
            this._animObject.SetSize(width, height);
            this._baseImage.SetSize(width, height);
            this._tabWindow.SetSize(width, height);
			float height2 = height - 76f - 80f - 152f;
			this._skillInfo.SetSize(this._skillInfo.GetSize().x, height2);
			this._skillInfo.SetPosition(0, -228f - height2 * 0.5f);
        }

        public void SetPosition(float x, float y)
        {
            this._animObject.SetPosition(x, y);
        }

        /// <summary>
        /// Sets all three buttons directly, unlike SetEnableControl, which consults the usability
        /// flags.
        /// </summary>
        public void TotalizedEnableStatedChanged(bool enable)
        {
            this._equipButton.SetEnableControl(enable);
            this._closeButton.SetEnableControl(enable);
            this._optionButton.SetEnableControl(enable);
        }

        /// <summary>
        /// Reserves the state rather than applying it. Equip and level-up follow b only while their
        /// flags mark them usable, so a dimmed button is not turned back on. Close always follows
        /// b.
        /// </summary>
        public void SetEnableControl(bool b)
        {
            if (this._equipEnable)
            {
                this._equipButton.SetEnableControlReserve(b);
            }
            if (this._lvupEnable)
            {
                this._optionButton.SetEnableControlReserve(b);
            }
            this._closeButton.SetEnableControlReserve(b);
        }

        /// <summary>
        /// Precondition: in EditDeck mode with an unequipped skill, SetSkillListMenu must have been
        /// called, because its deck-full check decides the equip button.
        /// </summary>
        public void Open(MenuType menuType, UISkillListData data)
        {
            this._menuType = menuType;
            this._data = data;

            var skillIconName = TextUtil.GetSkillIconFilename(this._data.masterData.id);
			// An icon that is already loaded is applied at once. Otherwise the old icon is
			// cleared, and Update applies the new one when it is ready.
			this._loadingResource = this._uiResourceManager.startLoading(skillIconName);

			if (this._loadingResource != null && this._loadingResource.IsReady())
			{
				this.SetImage();
			}
			else
			{
				this._skillIconImage.SetImage(null);
			}

            this._nameText.text = this._data.masterData.name;

            // Example: rareRank 3 gives a 45x19 strip, three copies of the source region.
            this._rareRankImage.SetSize(15f * data.masterData.rareRank, 19f);

            // A full deck dims the set button, but removing an equipped skill stays possible.
            if (menuType == MenuType.EditDeck)
            {
                if (data.isEquip)
                {
                    this._equipButton.SetText("外す");
                    this.SetEquipButtonEanble(true);
                }
                else
                {
                    this._equipButton.SetText("セット");
                    if (this._skillListMenu.IsDeckMax())
                    {
                        this.SetEquipButtonEanble(false);
                    }
                    else
                    {
                        this.SetEquipButtonEanble(true);
                    }
                }
            }

			// スキルのパラメーターを更新。
			this.UpdateParam();

			// インフォメーション。
			this._skillInfo.SetData(data, this._masterDatas);

			// List and JobSkill hide the equip and level-up buttons. Their enable flags keep
			// whatever value they had before.
			if (menuType == MenuType.EditDeck)
            {
                this._equipButton.SetActive(true);
				this._optionButton.SetActive(true);
                this._closeButton.SetPosition(-180f, 40f);
            }
            else if (menuType == MenuType.List || menuType == MenuType.JobSkill)
            {
                this._equipButton.SetActive(false);
				this._optionButton.SetActive(false); 
                this._closeButton.SetPosition(180f, 40f);
            }

			// Blocks input on the lists behind this window while it is open. StartCloseAnimation
			// or CloseImmediate restores it.
			if (this._skillListMenu != null)
            {
                this._skillListMenu.SetEnableControl(false);
            }
            if (this._jobSkillListMenu != null)
            {
                this._jobSkillListMenu.SetEnableControl(false);
            }
            this.StartOpenAnimation();
        }

		/// <summary>
		/// パラメータを更新します。
		/// </summary>
		public void UpdateParam()
		{
			// The level cap comes from the skill's level-up master table.
			var lvMax = this._data.masterData.GetLevelMax(this._masterDatas.masterSkillLevelUpData);
			this._skillParameter.SetData(this._data, lvMax);

			// Only these modes show the level-up button; in JobSkill the flag keeps its earlier
			// value. Example: with lvMax 10, level 9 enables the button and level 10 dims it.
			// These modes need uniqueData to be non-null.
			if (this._menuType == MenuType.EditDeck || this._menuType == MenuType.List)
			{
				if (lvMax > this._data.uniqueData.level)
				{
					this.SetLvupButtonEanble(true);
				}
				else
				{
					this.SetLvupButtonEanble(false);
				}
			}
		}

        /// <summary>
        /// Clearing the pushed status first keeps Update from treating the same push as a new close
        /// on the next frame.
        /// </summary>
        public void Close()
        {
            this._closeButton.ClearPushedStatus();
            this.StartCloseAnimation();
        }

        /// <summary>
        /// Skips the animation and restores the lists through TotalizedEnableStatedChanged, which
        /// applies at once instead of reserving.
        /// </summary>
        public void CloseImmediate()
        {
            if (this._skillListMenu != null)
            {
                this._skillListMenu.TotalizedEnableStatedChanged(true);
            }
            if (this._jobSkillListMenu != null)
            {
                this._jobSkillListMenu.TotalizedEnableStatedChanged(true);
            }
            this._animObject.CloseImmediate();
        }

        public void OnPointerDown(PointerEventData e, int viewIndex)
        {
            
        }

        /// <summary>
        /// Returns the close button's pushed flag.
        /// </summary>
        public bool GetPushedDetailsButton()
        {
            return this._closeButton.GetPushedFlag();
        }


        //-------------------------------------------------------------------
        // IUIAnimationOpen
        //-------------------------------------------------------------------
        public void StartOpenAnimation()
        {
            this._animObject.StartOpenAnimation();
        }

        public void UpdateOpenAnimation(float t)
        {
            this._animObject.UpdateOpenAnimation(t);
        }

        public void EndOpenAnimation()
        {
        }

        /// <summary>
        /// The lists get input back as soon as the close animation starts, not when it ends.
        /// </summary>
        public void StartCloseAnimation()
        {
            this._animObject.StartCloseAnimation();
            if (this._skillListMenu != null)
            {
                this._skillListMenu.SetEnableControl(true);
            }
            if (this._jobSkillListMenu != null)
            {
                this._jobSkillListMenu.SetEnableControl(true);
            }
        }

        public void UpdateLoopAnimation(float t)
        {

        }

		/// <summary>
		/// Clearing the pending resource stops Update from applying it again on every frame.
		/// </summary>
		private void SetImage()
		{
			this._skillIconImage.SetImage(this._loadingResource.GetResource());
			this._skillIconImage.SetActive(true);
			this._loadingResource = null;
		}

		/// <summary>
		/// Dims the button to alpha 0.25 when it is unusable and records the state for
		/// SetEnableControl. Input itself is not disabled here.
		/// </summary>
		private void SetEquipButtonEanble(bool b)
		{
			if (b)
			{
				this._equipButton.SetAlphaColor(0.75f);
			}
			else
			{
				this._equipButton.SetAlphaColor(0.25f);
			}
			this._equipEnable = b;
		}

		/// <summary>
		/// Same scheme as the equip button, used for the level-up button.
		/// </summary>
		private void SetLvupButtonEanble(bool b)
		{
			if (b)
			{
				this._optionButton.SetAlphaColor(0.75f);
			}
			else
			{
				this._optionButton.SetAlphaColor(0.25f);
			}
			this._lvupEnable = b;
		}
    }
}
