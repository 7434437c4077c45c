/*
 * Runs the screen that plays a gacha draw and then shows what it gave. It builds the skip, back,
 * back-to-list and continue buttons and a draw-count text when the page is prepared, and destroys
 * them when the page is hidden. Each public State method handles one shop-menu state and moves it
 * on with SetState. The path runs through the first movie, the second movie and the reward, then
 * to the single-result detail or the result list, and from continue to a purchase confirm. The
 * GachaMain created in Initialize holds the selection flags and does the rendering, while
 * gachaSkipFlag, once latched, fast-forwards every later movie and reward state.
 */
namespace Briletro
{
    using UnityEngine;

    /// <summary>
    /// Most State methods use the buttons without null checks, so Initialize, PreparedInAdvance and
    /// the prepare state must all have run before the shop menu starts calling them.
    /// </summary>
    public class LegacyUIGachaResultWindow : MenuPageViewModelBase
    {
        /// <summary>
        /// Gesture view on canvas 0 that receives drags used to rotate the model. Its collider is
        /// resized in Resize, and it lives until release, not just until the hide state.
        /// </summary>
        private LegacyUIView modelDragArea;
        /// <summary>
        /// Created in Initialize and released and nulled in release. Every State method goes
        /// through it, so none of them may run after release.
        /// </summary>
        private GachaMain gachaMain;

        // ガチャスキップ用
        private UIWrapButton _fullScreenButton;

        // 1連時
        private LegacyUIRawImageButton gachaSkipButton;
        /// <summary>
        /// Back button for the single-result detail and for the result list. checkResultButton
        /// polls it and, on a press, returns to the gacha list.
        /// </summary>
        private LegacyUIRawImageButton gachaBackResultButton;
        /// <summary>
        /// Its visibility is set per gacha kind each time a result is shown. The checks for free,
        /// tutorial and limited stock always run after that and can hide it again.
        /// </summary>
        private LegacyUIRawImageButton gachaContinueButton;
        /// <summary>
        /// Child of the continue button. setGachaContinueButtonPosition activates exactly one of
        /// this icon and the ticket icon, depending on isGachaTicket.
        /// </summary>
        private LegacyUIRawImage gachaGemIconImage;
        /// <summary>
        /// Ticket variant of the continue-button icon. It is shown instead of the gem icon when the
        /// last price setter was told the gacha is a ticket one.
        /// </summary>
        private LegacyUIRawImage gachaTicketIconImage;

        // 10連時
        private LegacyUIRawImageButton gachaBackToResultListButton;

        /// <summary>
        /// Item status window on canvas 6. It is created on first use, reactivated afterwards, and
        /// destroyed and nulled whenever the detail view closes.
        /// </summary>
        private LegacyUIStatusWindow _popupItemStatus;
        /// <summary>
        /// Shows the running draw total. SetGachaTotalCount hides it when gachaMain.gachaTotalCount
        /// is 0.
        /// </summary>
        private CustomText gachaTotalCountText;

        /// <summary>
        /// Drag-to-rotation factor. A horizontal drag of 40 units rotates the model by -40 × 0.25 =
        /// -10.
        /// </summary>
        private const float RotateSensitivity = 0.25f;

        /// <summary>
        /// Feeds drag events to OnDragModel through the view created in PreparedInAdvance.
        /// </summary>
        private LegacyUIGestureRecognizer modelAreaGesture = new LegacyUIGestureRecognizer();
        /// <summary>
        /// Not driven by input events of its own: Update ticks it once per frame.
        /// </summary>
        private LegacyUIMouseGestureRecognizer mouseGesture = new LegacyUIMouseGestureRecognizer();

        /// <summary>
        /// Latch that CheckGachaSkipButton sets to true. Only InitializeGachaSkipFlag clears it, so
        /// once set, every later movie and reward state takes its skip branch until the next reset.
        /// </summary>
        private bool gachaSkipFlag;
        /// <summary>
        /// Written by setNextGachaPrice and setSelectedGachaPrice and read by
        /// setGachaContinueButtonPosition. A price setter therefore has to run before the position
        /// call for the right icon to show.
        /// </summary>
        private bool isGachaTicket;
        /// <summary>
        /// Set by CreateObjects. onPrepareStateEntered uses it to build every button, so
        /// CreateObjects must come first.
        /// </summary>
        private LegacyUICreator uiCreator;

        /// <summary>
        /// Canvas whose coordinates place the bottom buttons and the count text. It is assigned in
        /// PreparedInAdvance, so the position helpers depend on that call.
        /// </summary>
        private UICanvas uiCanvas;

        /// <summary>
        /// Does no setup. Initialize, CreateObjects and PreparedInAdvance provide all state.
        /// </summary>
        public LegacyUIGachaResultWindow()
        {
        }

        /// <summary>
        /// Only stores the creator. The widgets are built later, in onPrepareStateEntered.
        /// </summary>
        public void CreateObjects(LegacyUICreator uiCreator)
        {
            this.uiCreator = uiCreator;
        }

        /// <summary>
        /// GachaMain is created here and given the parent's fade and message objects before the
        /// base initialization runs. PreparedInAdvance needs this instance.
        /// </summary>
        public override void Initialize()
        {
            this.gachaMain = new GachaMain();
            this.gachaMain._fade = ParentActivity.UiFade;
            this.gachaMain._message = ParentActivity.Message;
            base.Initialize();
        }

        public GachaMain GetGachaMain()
        {
            return this.gachaMain;
        }

        /// <summary>
        /// Must be called before a new draw. Otherwise a skip latched during the previous draw
        /// would skip the new draw's movies at once.
        /// </summary>
        public void InitializeGachaSkipFlag()
        {
            this.gachaSkipFlag = false;
        }

        /// <summary>
        /// Read-only view of the skip latch, so callers can tell whether the current draw was
        /// skipped.
        /// </summary>
        public bool GetGachaSkipFlag
        {
            get { return this.gachaSkipFlag; }
        }

        /// <summary>
        /// Requires Initialize first, because gachaMain.Init is called here. It also wires the drag
        /// and manipulator callbacks and creates the full-screen tap button.
        /// </summary>
        public void PreparedInAdvance(UICanvas canvas, LegacyUICreator uiCreator, ResourceCache resourceCache)
        {
            this.uiCanvas = canvas;

            this.gachaMain.Init(canvas, uiCreator, resourceCache);

            // Canvas 0's root parents the drag area, independent of the canvas passed in.
            RectTransform canvasRoot = UICanvasManager.getInstance().getCanvas(0).canvasTransform;
            this.modelDragArea = uiCreator.CreateGestureView(canvasRoot, this.modelAreaGesture);
            this.modelAreaGesture.drag = this.OnDragModel;
            this.modelAreaGesture.manipulatorUpdate = this.OnTouchManipulatorUpdate;
            this.mouseGesture.manipulatorUpdate = this.OnMouseManipulatorUpdate;

            // The full-screen button starts with control disabled. The movie and reward states
            // only see taps on it after SetEnableFullScreenButtonControll(true).
            this._fullScreenButton = new UIWrapButton(canvas);
            UIGlobal.uiManager.instantiateAndAdd(this._fullScreenButton);
            this._fullScreenButton.setEnableControl(false);

            // Model rotation is enabled from the start. OnDragModel still ignores drags outside
            // the two detail states.
            setModelGestureEnabled(true);
        }

        /// <summary>
        /// Hides the back, back-to-list and continue buttons and the count text without null
        /// checks, so it only works while the prepare-state widgets exist.
        /// </summary>
        public void SetSuspendContinue()
        {
            this.gachaBackResultButton.gameObject.SetActive(false);
            this.gachaBackToResultListButton.gameObject.SetActive(false);
            this.gachaContinueButton.gameObject.SetActive(false);
            this.gachaTotalCountText.SetActive(false);
        }

        /// <summary>
        /// The skip button is repositioned only when it exists, because it is created in the
        /// prepare state and destroyed on hide.
        /// </summary>
        public void CalcResultViewWindowsPosParam()
        {
            this.gachaMain.CalcResultViewWindowsPosParam();

            if (this.gachaSkipButton != null)
            {
                this.SetSkipButtonPosition();
            }
        }

        /// <summary>
        /// Offsets the skip button from the centre toward the right and top edges with a 100-unit
        /// inset. For example, width 1280, height 720 and both coords 0 give (540, 260).
        /// </summary>
        private void SetSkipButtonPosition()
        {
             // ガチャスキップボタン
            this.gachaSkipButton.SetPosition(
                UIGlobal.uiScreen.getWidth() / 2 - UIGlobal.uiScreen.coords.getLeftX() - 100f, 
                UIGlobal.uiScreen.getHeight() / 2 - UIGlobal.uiScreen.coords.getTopY() - 100f);
        }

        public bool HasSelectedGameServerGacha()
        {
            return this.gachaMain.selectedGameserverGacha;
        }

        /// <summary>
        /// Propagates a size change: GachaMain first, then the drag collider, the full-screen
        /// button (extended screen size) and each positioned widget.
        /// </summary>
        public void Resize(Vector2 size)
        {
            this.gachaMain.Resize();
            this.modelDragArea.SetBoxColliderSize(size);

            this._fullScreenButton.setSize(UIGlobal.uiScreen.getWidthPlus(), UIGlobal.uiScreen.getHeightPlus());

            if (this.gachaSkipButton != null)
            {
                this.SetSkipButtonPosition();
            }

            this.setGachaBackResultButtonPosition();
            this.setGachaContinueButtonPosition();
            this.setGachaBackToResultListButtonPosition();

            this.setGachaCurrentCountTextPosition();
        }

        /// <summary>
        /// Repositions the button only while it is active. StateGachaContinuousDetail therefore
        /// calls this again right after activating it.
        /// </summary>
        private void setGachaBackToResultListButtonPosition()
        {
            if (gachaBackToResultListButton != null)
            {
                if (gachaBackToResultListButton.gameObject.activeSelf)
                {
                    float coordsY = uiCanvas.getCoords().getBottomY();
                    var rectTransform = gachaBackToResultListButton.GetTransform();
                    // The y value sits 60 above the bottom edge. With bottomY 0 and height 720, y
                    // = 0 - 360 + 60 = -300. The x value is 488 in landscape and 208 in portrait.
                    rectTransform.anchoredPosition = Hardware.IsLandscape() ? new Vector2(488f, (coordsY - UIGlobal.uiScreen.getHeight() / 2) + 60f) : new Vector2(208f, (coordsY - UIGlobal.uiScreen.getHeight() / 2) + 60f);
                }
            }
        }

        /// <summary>
        /// Places the continue button on the left, mirrored from the back button (-488 landscape,
        /// -209 portrait). It also refreshes which currency icon shows inside it.
        /// </summary>
        private void setGachaContinueButtonPosition()
        {
            if (gachaContinueButton != null)
            {
                float coordsY = uiCanvas.getCoords().getBottomY();
                RectTransform rectTransform = gachaContinueButton.GetTransform();
                rectTransform.anchoredPosition = Hardware.IsLandscape() ? new Vector2(-488f, (coordsY - UIGlobal.uiScreen.getHeight() / 2) + 60f) : new Vector2(-209f, (coordsY - UIGlobal.uiScreen.getHeight() / 2) + 60f);

                // isGachaTicket holds whatever the most recent setNextGachaPrice or
                // setSelectedGachaPrice call stored.
                if (isGachaTicket)
                {
                    gachaTicketIconImage.SetActive(true);
                    gachaGemIconImage.SetActive(false);
                }
                else
                {
                    gachaGemIconImage.SetActive(true);
                    gachaTicketIconImage.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Places the back button on the right at the same height as the continue button, whether
        /// or not it is active.
        /// </summary>
        private void setGachaBackResultButtonPosition()
        {
            if (gachaBackResultButton != null)
            {
                float coordsY = uiCanvas.getCoords().getBottomY();
                var rectTransform = gachaBackResultButton.GetTransform();
                rectTransform.anchoredPosition = Hardware.IsLandscape() ? new Vector2(488f, (coordsY - UIGlobal.uiScreen.getHeight() / 2) + 60f) : new Vector2(210f, (coordsY - UIGlobal.uiScreen.getHeight() / 2) + 60f);
            }
        }

        /// <summary>
        /// Places the count text 100 units in from the left and top edges. Width 1280, height 720
        /// and coords 0 give (-540, 260).
        /// </summary>
        private void setGachaCurrentCountTextPosition()
        {
            if (gachaTotalCountText != null)
            {
                float coordsX = uiCanvas.getCoords().getLeftX();
                // The top coordinate is negated here because the y formula adds half the screen
                // height.
                float coordsY = -uiCanvas.getCoords().getTopY();
                gachaTotalCountText.SetPosition(coordsX - UIGlobal.uiScreen.getWidth() / 2 + 50f + 50f, coordsY + UIGlobal.uiScreen.getHeight() / 2 - 50f - 50f);
            }
        }

        /// <summary>
        /// Disabling the full-screen button also hides the three result buttons, so they cannot be
        /// pressed during movies. Enabling it leaves their visibility unchanged.
        /// </summary>
        public void SetEnableFullScreenButtonControll(bool isActive)
        {
            this._fullScreenButton.setEnableControl( isActive );

            if(!isActive)
            {
                if(this.gachaBackToResultListButton != null)
                {
                    this.gachaBackToResultListButton.gameObject.SetActive( false );
                }
                
                if(this.gachaBackResultButton != null)
                {
                    this.gachaBackResultButton.GetTransform().gameObject.SetActive(false);
                }

                if(this.gachaContinueButton != null)
                {
                    this.gachaContinueButton.GetTransform().gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Runs while one card of a multi-draw is open. It keeps only the back-to-list button
        /// visible, and on a press or the back key it rebuilds the list view and decides again
        /// whether continue may show.
        /// </summary>
        public void StateGachaContinuousDetail()
        {
            if (this._popupItemStatus != null)
            {
                this._popupItemStatus.Update();
            }

            this.gachaMain.StateDetailView();

            // The activeSelf guards make these toggles effective only on the first call. The
            // back-to-list button is therefore positioned once, when it first appears.
            if (this.gachaBackResultButton.gameObject.activeSelf)
            {
                this.gachaBackResultButton.gameObject.SetActive(false);
            }

            if (this.gachaContinueButton.gameObject.activeSelf)
            {
                this.gachaContinueButton.gameObject.SetActive(false);
            }

            if (!this.gachaBackToResultListButton.gameObject.activeSelf)
            {
                this.gachaBackToResultListButton.gameObject.SetActive(true);
                this.setGachaBackToResultListButtonPosition();
            }

            // The back key acts like the on-screen button here.
            if (this.gachaBackToResultListButton.GetPushedFlag() || KeyConfig.ActionBackDown())
            {
                SoundManager.PlaySE(1001);
                // The state switches to the list before the windows reopen, so the list state
                // handles the next call.
                ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.GachaResultView);
                this.gachaMain.OpenResultWindows();
                if (!this.gachaBackResultButton.gameObject.activeSelf)
                {
                    this.gachaBackResultButton.gameObject.SetActive(true);
                }

                if (!this.gachaContinueButton.gameObject.activeSelf)
                {
                    this.gachaContinueButton.gameObject.SetActive(true);
                }

                if (this.gachaBackToResultListButton.gameObject.activeSelf)
                {
                    this.gachaBackToResultListButton.gameObject.SetActive(false);
                    // Control is re-enabled after hiding, so the button responds the next time a
                    // card detail opens.
                    this.gachaBackToResultListButton.SetEnableControl(true);
                }

                // couponCount is 0 when the gacha cannot be bought now, the bag count of the
                // ticket when useTicketId is set, and otherwise 1. With price 1 and no ticket, 1 ≥
                // 1 shows continue. With a ticket that is held 0 times, it stays hidden.
                if (this.gachaMain.selectedGameserverGacha)
                {
                    int couponCount;
                    if (!ParentActivity.ShopMenu.IsGameServerGachaPurchaseAvailable(this.gachaMain._selectGachaId))
                    {
                        couponCount = 0;
                    }
                    else if (this.gachaMain.useTicketId != 0)
                    {
                        couponCount = ParentActivity.ShopMenu.userData.inventory.bag.CheckExistCountByMstId(this.gachaMain.useTicketId);
                    }
                    else
                    {
                        couponCount = 1;
                    }

                    this.SetGachaTotalCount();
                    if (this.gachaContinueButton != null)
                    {
                        this.gachaContinueButton.gameObject.SetActive(couponCount >= this.gachaMain.SelectedGachaPrice);
                    }
                    this.setGachaContinueButtonPosition();
                }
                else if (this.gachaMain.selectedStepup)
                {
                    // For step-up gachas, continue shows only if the gacha list has an entry for
                    // this group that is not sold out. With no entry it is hidden.
                    GachaData nextGachaData = ParentActivity.ShopMenu.gachaDataList.GetByGroupGachaId(this.gachaMain.groupGachaId);
                    if (nextGachaData != null)
                    {
                        if (this.gachaContinueButton != null)
                        {
                            this.gachaContinueButton.gameObject.SetActive(true);
                        }
                        this.setGachaContinueButtonPosition();
                        if (nextGachaData.soldoutFlag)
                        {
                            this.gachaContinueButton.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        this.gachaContinueButton.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Other paid gachas refresh the price label from the selected price and always
                    // show continue, subject to the overrides below.
                    this.setSelectedGachaPrice(
                        this.gachaMain.SelectedGachaPrice,
                        this.gachaMain.selectedGameserverGacha);

                    if (this.gachaContinueButton != null)
                    {
                        this.gachaContinueButton.gameObject.SetActive(true);
                    }
                    this.setGachaContinueButtonPosition();
                }

                // These three checks run after every branch above and can only hide the button:
                // free draws, any active tutorial, and a limited gacha with at most 1 remaining.
                if (this.gachaMain.selectedFree)
                {
                    this.gachaContinueButton.gameObject.SetActive(false);
                }

                if (ParentActivity.ShopMenu.tutorialContext != null && this.gachaContinueButton != null)
                {
                    this.gachaContinueButton.gameObject.SetActive(false);
                }

                // LimitedRemain is decremented when a continue purchase is sent. A remaining count
                // of 2 becomes 1 after that purchase, and the next result then hides continue.
                if (this.gachaMain.selectedLimited == true && GetGachaMain().LimitedRemain <= 1)
                {
                    this.gachaContinueButton.gameObject.SetActive(false);
                }

                // The status window is destroyed, not just hidden, so the next card opened builds
                // a fresh one.
                if (this._popupItemStatus != null)
                {
                    this._popupItemStatus.SetActive(false);
                    this._popupItemStatus.Destroy();
                    this._popupItemStatus = null;
                }

                this.gachaMain.CloseContinuousDetail();
            }
        }

        /// <summary>
        /// Keeps the status window updated, then handles the back and continue buttons shared with
        /// the list view.
        /// </summary>
        public void StateGachaSingleDetail( ActionCallback onAction)
        {
            if (this._popupItemStatus != null)
            {
                this._popupItemStatus.Update();
            }

            this.checkResultButton( onAction );
        }

        /// <summary>
        /// Polls the confirm popup. A result of 1 takes the purchase path, 0 returns to the
        /// previous view, and -1 (or any other value) leaves everything unchanged until the next
        /// call.
        /// </summary>
        public void StateGachaResultViewConfirm(FieldContext fieldContext, UIPopupWindow _confirm, Authenticate _authenticate, GameConfigData gameConfigData)
        {
            int resultIndex = _confirm.getResult();
            if (resultIndex != -1)
            {
                if (resultIndex == 1)
                {
                    // With LackGemFlag set, the view is torn down the same way as for a purchase,
                    // but SimulateSendGachaLackGem runs instead of a real buy request. The flag is
                    // cleared first so this happens only once.
                    if (ParentActivity.ShopMenu.LackGemFlag)
                    {
                        ParentActivity.ShopMenu.LackGemFlag = false;

                        this.hideGachaResultViewForSingle();
                        this.gachaMain.EndResultView();

                        if (this.gachaBackToResultListButton != null)
                        {
                            this.gachaBackToResultListButton.gameObject.SetActive(false);
                        }

                        if (this.gachaBackResultButton != null)
                        {
                            this.gachaBackResultButton.GetTransform().gameObject.SetActive(false);
                        }

                        if (this.gachaContinueButton != null)
                        {
                            this.gachaContinueButton.GetTransform().gameObject.SetActive(false);
                        }

                        if (!this.gachaMain._gachaContinuation)
                        {
                            this.hideGachaResultViewForSingle();
                        }

                        // The popup is suspended before the state change, so it stops returning a
                        // result once the state leaves the confirm.
                        _confirm.setSuspendImmediately();

                        ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.WaitGachaExec);

                        ParentActivity.ShopMenu.SimulateSendGachaLackGem();
                    }
                    else
                    {
                        // Decremented before the request is sent. The LimitedRemain <= 1 checks
                        // then see the count after this purchase.
                        GetGachaMain().LimitedRemain--;

                        this.hideGachaResultViewForSingle();
                        this.gachaMain.EndResultView();

                        if (this.gachaBackToResultListButton != null)
                        {
                            this.gachaBackToResultListButton.gameObject.SetActive(false);
                        }

                        if (this.gachaBackResultButton != null)
                        {
                            this.gachaBackResultButton.GetTransform().gameObject.SetActive(false);
                        }

                        if (this.gachaContinueButton != null)
                        {
                            this.gachaContinueButton.GetTransform().gameObject.SetActive(false);
                        }

                        // This path also hides the count text, which the lack-of-gems path leaves
                        // as it was.
                        if (this.gachaTotalCountText != null)
                        {
                            this.gachaTotalCountText.SetActive(false);
                        }

                        // The request depends on the gacha kind. Game-server gachas send
                        // SendGachaExec with the unique id of the ticket in the bag (0 if none is
                        // found). Step-up gachas go through GachaMain. Others send SendBuyGacha
                        // with the auth token.
                        if (this.gachaMain.selectedGameserverGacha)
                        {
                            UniqueItemData useGachaTicketUniqueData = ParentActivity.ShopMenu.userData.inventory.bag.GetItemDataByMstId(this.gachaMain.useTicketId);
                            long useGachaTicketUniqueId = useGachaTicketUniqueData != null ? useGachaTicketUniqueData.uniqueId : 0;
                            fieldContext.sendBuffer.SendGachaExec(useGachaTicketUniqueId, this.gachaMain._selectGachaId, this.gachaMain._selectGachaSetId, gameConfigData);
                        }
                        else if (this.gachaMain.selectedStepup)
                        {
                            this.gachaMain.SendBuyStepupGacha(fieldContext, _authenticate, true);
                        }
                        else
                        {
                            fieldContext.sendBuffer.SendBuyGacha(this.gachaMain._selectGachaId, this.gachaMain._selectGachaSetId, _authenticate.GetAuthToken());
                        }

                        if (!this.gachaMain._gachaContinuation)
                        {
                            this.hideGachaResultViewForSingle();
                        }

                        _confirm.setSuspendImmediately();

                        // WaitGachaExec is entered only after the request has been queued.
                        ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.WaitGachaExec);
                    }
                }
                else if (resultIndex == 0)
                {
                    // Declining also clears LackGemFlag. It returns to the single detail for a
                    // one-draw gacha and to the result list for a continuous one.
                    ParentActivity.ShopMenu.LackGemFlag = false;

                    if (!this.gachaMain._gachaContinuation)
                    {
                        ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.GachaSingleDetail);
                    }
                    else
                    {
                        ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.GachaResultView);
                    }

                    _confirm.setSuspendImmediately();
                }
            }
        }

        /// <summary>
        /// Runs the multi-draw list. A card opens its detail only when a card was pushed (id other
        /// than -1) and that card's moveCount has reached 1.0; otherwise the back and continue
        /// buttons are polled.
        /// </summary>
        public void StateGachaResultView(FieldMessageResource _messageRes, ActionCallback onAction, MasterDatas masterDatas, LegacyUICreator uiCreator)
        {
            this.gachaMain.StateResultView();

            int selectedCardId = this.gachaMain.GetPushedButtonId();
            if (selectedCardId != -1 &&
                this.gachaMain.resultWindows[selectedCardId].moveCount >= 1.0f)
            {
                if (this._popupItemStatus == null)
                {
                    // The status window is built on canvas 6 and centred. Later openings reuse it
                    // by reactivating it.
                    this._popupItemStatus = new LegacyUIStatusWindow(UICanvasManager.getInstance().getCanvas(6), _messageRes, uiCreator);
                    this._popupItemStatus.SetAnchor(RectTransformAnchor.Center);
                }
                else
                {
                    this._popupItemStatus.SetActive(true);
                }

                // The pushed id indexes both resultWindows and _gachaRewards, so the two must stay
                // in the same order.
                GachaRewardParam reward = this.gachaMain._gachaRewards[selectedCardId];
                ItemData rewardItem = masterDatas.masterItemData.GetById(reward.RewardItem);
                this._popupItemStatus.CreateItemStatus(rewardItem, uiCreator);
                this._popupItemStatus.SetActiveWindow(false);

                this.gachaMain.OpenContinuousDetail(selectedCardId, masterDatas);

                // Entering GachaContinuousDetail hands later calls to StateGachaContinuousDetail.
                ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.GachaContinuousDetail);
            }
            else
            {
                this.checkResultButton( onAction );
            }
        }

        /// <summary>
        /// Copies the chosen gacha's flags, ids, ticket and price into GachaMain. Every later State
        /// method reads these, so this must run before the draw flow starts.
        /// </summary>
        public void SetGachaMainInformation(bool continuation, GachaParam param, int selectGachaSetId, int selectedGachaPrice)
        {
            this.gachaMain._selectGachaId = param.GachaId;
            this.gachaMain._gachaContinuation = continuation;
            this.gachaMain.selectedFree = param.freeFlag;
            this.gachaMain.selectedStepup = param.stepupFlag;
            this.gachaMain.groupGachaId = param.groupGachaId;
            this.gachaMain.siteGroupGachaId = param.siteGroupGachaId;
            this.gachaMain.selectedGameserverGacha = param.gameServerGachaFlag;
            this.gachaMain.useTicketId = param.ticketId;

            this.gachaMain._selectGachaSetId = selectGachaSetId;
            this.gachaMain.SelectedGachaPrice = selectedGachaPrice;
        }

        public int GetUseTicketId()
        {
            return this.gachaMain.useTicketId;
        }

        /// <summary>
        /// Once GachaMain reports that the first movie has started rendering, this shows and
        /// positions the skip button and waits for a touch.
        /// </summary>
        public void StateWaitLoadFirstMovie()
        {
            bool startFirstMovieRender = this.gachaMain.StateWaitLoadFirstMovie();
            if (startFirstMovieRender)
            {
                // ガチャスキップボタン
                if (this.gachaSkipButton != null)
                {
                    this.gachaSkipButton.GetTransform().gameObject.SetActive(true);
                    this.SetSkipButtonPosition();
                }

                ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.WaitFirstMovieTouch);
            }
        }

        /// <summary>
        /// Called repeatedly after a single draw. It hides the skip button every time, returns
        /// while the gacha list or detail is still loading, and then builds the single-result
        /// screen once.
        /// </summary>
        public void StateWaitRewardFadeOutSingle(FieldMessageResource _messageRes, MasterDatas masterDatas, LegacyUICreator uiCreator)
        {
            this.gachaSkipButton.GetTransform().gameObject.SetActive(false);
            
            if (ParentActivity.ShopMenu.waitGachaListConnect)
            {
                return;
            }

            // ガチャ詳細取得を終えていなければなにもしない
            if(ParentActivity.ShopMenu.waitGachaDetailConnect)
            {
                return;
            }

            // ガチャリスト取得とガチャ詳細取得を終えていなければ何もしない
            if(ParentActivity.ShopMenu.WaitGachaDetail())
            {
                return;
            }

            // The state is set first, so a later call goes to the detail state even though this
            // call goes on to set up the buttons.
            ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.GachaSingleDetail);
            this.gachaMain.CreateBGEffect();
            this.gachaMain.SetBGEffectVisible(true);

            // 無料ガチャならコンテニューボタン消す(1連用)
            if (this.gachaMain.selectedFree)
            {
                this.gachaContinueButton.gameObject.SetActive(false);
            }
            else if (this.gachaMain.selectedGameserverGacha)
            {
                // There is no else branch here, so when couponCount is below the price, continue
                // keeps whatever visibility it already had.
                int couponCount;
                if (!ParentActivity.ShopMenu.IsGameServerGachaPurchaseAvailable(this.gachaMain._selectGachaId))
                {
                    couponCount = 0;
                }
                else if (this.gachaMain.useTicketId != 0)
                {
                    couponCount = ParentActivity.ShopMenu.userData.inventory.bag.CheckExistCountByMstId(this.gachaMain.useTicketId);
                }
                else
                {
                    couponCount = 1;
                }

                this.SetGachaTotalCount();

                if (couponCount >= this.gachaMain.SelectedGachaPrice)
                {
                    this.setSelectedGachaPrice(
                        this.gachaMain.SelectedGachaPrice,
                        this.gachaMain.selectedGameserverGacha);

                    if (this.gachaContinueButton != null)
                    {
                        this.gachaContinueButton.gameObject.SetActive(true);
                    }

                    this.setGachaContinueButtonPosition();
                }
            }
            else if (this.gachaMain.selectedStepup)
            {
                // ステップアップガチャなら同じグループの次のガチャを取得する。
                for (int i = 0; i < ParentActivity.ShopMenu.gachaDataList.records.Count; i++)
                {
                    // Scans the list in order and uses the first record whose groupGachaId
                    // matches. Groups [3, 7, 7] with groupGachaId 7 pick index 1, and the break
                    // ends the scan there.
                    GachaData gachaListElement = ParentActivity.ShopMenu.gachaDataList.records[i];

                    if (gachaListElement.groupGachaId == this.gachaMain.groupGachaId)
                    {
                        // The reserved click is rebuilt around the next step's data, keeping the
                        // previous Continuous and GachaSetIndex values.
                        GachaClickedResult prev = ParentActivity.ReservedClickedGachaData;
                        ParentActivity.ReservedClickedGachaData = new GachaClickedResult(gachaListElement, prev.Continuous, prev.GachaSetIndex);

                        // The selection is moved to the next step, so a confirmed continue sends
                        // this step's gacha id and continuation set id.
                        this.gachaMain.nextSiteGroupGachaId = gachaListElement.siteGroupGachaId;
                        this.gachaMain._selectGachaId = gachaListElement.gachaParam.GachaId;
                        this.gachaMain._selectGachaSetId = gachaListElement.gachaParam.GachaSetId_Continuation;
                        this.gachaMain.nextStepGachaId = gachaListElement.gachaParam.GachaId;
                        this.gachaMain.nextStepGachaSetId = gachaListElement.gachaParam.GachaSetId_Continuation;
                        this.gachaMain.nextStepPrice = gachaListElement.gachaParam.ContinuationPrice;

                        int nextPrice = gachaListElement.gachaParam.ContinuationPrice;
                        int nextStepContinuous = gachaListElement.gachaParam.Continuation;

                        ParentActivity.ShopMenu.nextStepContinuous = nextStepContinuous;

                        // Message 104 is filled with the price, gacha name and continuation count.
                        // It becomes the confirm text, and continuePrice is stored with it.
                        string messageFormat = ParentActivity.ShopMenu.shopMessage.GetMessage(104);
                        string message = TextUtil.Replace(messageFormat, nextPrice.ToString(), gachaListElement.gachaParam.GachaName, gachaListElement.gachaParam.Continuation.ToString());
                        ParentActivity.ShopMenu.SetConfirmText(message);
                        ParentActivity.ShopMenu.continuePrice = nextPrice;

                        // selectedGameserverGacha is false on this branch, so this always picks
                        // the gem price text and, through isGachaTicket, the gem icon.
                        this.setNextGachaPrice(nextPrice, gachaMain.selectedGameserverGacha);

                        if (this.gachaContinueButton != null)
                        {
                            this.gachaContinueButton.gameObject.SetActive(true);
                        }

                        this.setGachaContinueButtonPosition();

                        // 確定ガチャなのでコンテニューしても無駄なので消す
                        if (gachaListElement.soldoutFlag)
                        {
                            this.gachaContinueButton.gameObject.SetActive(false);
                        }

                        break;
                    }
                }
            }
            else
            {
                // Plain paid gachas label continue with the selected price and show it.
                setSelectedGachaPrice(
                    this.gachaMain.SelectedGachaPrice,
                    this.gachaMain.selectedGameserverGacha);

                if (this.gachaContinueButton != null)
                {
                    this.gachaContinueButton.gameObject.SetActive(true);
                }

                this.setGachaContinueButtonPosition();
            }

            if (this.gachaBackResultButton != null)
            {
                this.gachaBackResultButton.GetTransform().gameObject.SetActive(true);
            }

            this.setGachaBackResultButtonPosition();

            // ステータスウィンドウの生成
            if (this._popupItemStatus == null)
            {
                // Created on first use and reused on later results. A single draw always shows the
                // first reward, index 0.
                this._popupItemStatus = new LegacyUIStatusWindow(UICanvasManager.getInstance().getCanvas(6), _messageRes, uiCreator);
                this._popupItemStatus.SetAnchor(RectTransformAnchor.Center);
            }
            else
            {
                this._popupItemStatus.SetActive(true);
            }

            GachaRewardParam reward = this.gachaMain._gachaRewards[0];
            ItemData rewardItem = masterDatas.masterItemData.GetById(reward.RewardItem);
            this._popupItemStatus.CreateItemStatus(rewardItem, uiCreator);
            // The full-screen tap is disabled so taps on the result screen reach only the buttons.
            this._fullScreenButton.setEnableControl(false);

            this._popupItemStatus.SetActiveWindow(false);

            if (this.gachaMain.selectedLimited == true && GetGachaMain().LimitedRemain <= 1)
            {
                this.gachaContinueButton.gameObject.SetActive(false);
            }

            // Tutorial step 30 points the guide at the back button, hides continue and moves to
            // step 40. checkResultButton then advances 40 to 50.
            if (ParentActivity.ShopMenu.tutorialContext != null && ParentActivity.ShopMenu.tutorialContext.sequence == 30)
            {
                ParentActivity.ShopMenu.tutorialContext.AttachGuideByTransform(this.gachaBackResultButton.GetTransform());
                this.gachaContinueButton.gameObject.SetActive(false);

                ParentActivity.ShopMenu.tutorialContext.sequence = 40;
            }
        }

        /// <summary>
        /// Latches the skip on the skip button or the back key. When the button does not exist, the
        /// flag is never set here.
        /// </summary>
        public void CheckGachaSkipButton()
        {
            if( this.gachaSkipButton != null )
            {
                if(this.gachaSkipButton.GetPushedFlag() || KeyConfig.ActionBackDown())
                {
                    this.gachaSkipFlag = true;
                }
            }
        }

        /// <summary>
        /// Either a latched skip or a full-screen tap ends the first movie and moves to loading the
        /// second. Otherwise GachaMain keeps waiting.
        /// </summary>
        public void StateWaitFirstMovieTouch()
        {
            CheckGachaSkipButton();

            if(gachaSkipFlag )
            {
                this.gachaMain.StateFirstMovieTouched();
                ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.WaitLoadSecondMovie);
                return;
            }

            if (this._fullScreenButton.getPushedFlag())
            {
                this.gachaMain.StateFirstMovieTouched();
                ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.WaitLoadSecondMovie);
            }
            else
            {
                this.gachaMain.StateWaitFirstMovieTouch();
            }
        }

        /// <summary>
        /// The skip is only latched here, not acted on. The second-movie states check it next.
        /// </summary>
        public void StateWaitLoadSecondMovie()
        {
            CheckGachaSkipButton();

            bool startSecondMovieRender = this.gachaMain.StateWaitLoadSecondMovie();

            if (startSecondMovieRender)
            {
                ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.WaitSecondMovieTouchOrFinish);
            }
        }

        /// <summary>
        /// With a skip in continuous mode, this moves to WaitReward without calling StartReward.
        /// Without a skip, it calls StartReward once GachaMain reports the fade-out has started.
        /// </summary>
        public void StateWaitSecondMovieFadeOut(bool continuousGachaMode)
        {
            CheckGachaSkipButton();

            if (gachaSkipFlag )
            {
                if (!continuousGachaMode)
                {
                    this.gachaMain.StartReward(this.gachaMain._gachaRewardCount);
                }

                ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.WaitReward);
                return;
            }


            bool startRewardFadeOut = this.gachaMain.StateWaitSecondMovieFadeOut();

            if (startRewardFadeOut)
            {
                this.gachaMain.StartReward(this.gachaMain._gachaRewardCount);
                ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.WaitReward);
            }
        }

        /// <summary>
        /// A skip, a full-screen tap or GachaMain reporting the end of the movie all lead to
        /// WaitSecondMovieFadeOut. The first two also mark the movie as touched.
        /// </summary>
        public void StateWaitSecondMovieTouchOrFinish()
        {
            CheckGachaSkipButton();

            if (gachaSkipFlag )
            {
                this.gachaMain.StateSecondMovieTouched();
                ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.WaitSecondMovieFadeOut);
                return;
            }

            if (this._fullScreenButton.getPushedFlag())
            {
                this.gachaMain.StateSecondMovieTouched();
                ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.WaitSecondMovieFadeOut);
            }
            else
            {
                bool startRewardFadeOut = this.gachaMain.StateWaitSecondMovieTouchOrFinish();
                if (startRewardFadeOut)
                {
                    ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.WaitSecondMovieFadeOut);
                }
            }
        }

        /// <summary>
        /// A skip or a tap jumps the rewards to their final scale before the fade-out. Otherwise
        /// GachaMain keeps playing the staged reveal.
        /// </summary>
        public void StateWaitReward()
        {
            CheckGachaSkipButton();

            if (gachaSkipFlag )
            {
                this.gachaMain.StateRewardTouched();
                this.gachaMain.SetFinalScale();
                ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.WaitRewardFadeOut);
                return;
            }

            if (this._fullScreenButton.getPushedFlag())
            {
                this.gachaMain.StateRewardTouched();
                this.gachaMain.SetFinalScale();

                ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.WaitRewardFadeOut);
            }
            else
            {
                // なにもしない ポンっポンっポンってでてくる演出を送らせるだけ
                this.gachaMain.StateWaitRewardTouch();
            }
        }

        /// <summary>
        /// Multi-draw counterpart of StateWaitRewardFadeOutSingle. It waits for the same three
        /// loads, but hides the skip button only once they have finished, then opens the result
        /// list.
        /// </summary>
        public void StateWaitRewardFadeOutContinuous()
        {
            // ガチャリスト取得を終えていなければなにもしない
            if (ParentActivity.ShopMenu.waitGachaListConnect)
            {
                return;
            }

            // ガチャ詳細取得を終えていなければなにもしない
            if (ParentActivity.ShopMenu.waitGachaDetailConnect)
            {
                return;
            }

            // ガチャリスト取得とガチャ詳細取得を終えていなければ何もしない
            if (ParentActivity.ShopMenu.WaitGachaDetail())
            {
                return;
            }

            // ガチャスキップボタンを非表示
            this.gachaSkipButton.GetTransform().gameObject.SetActive(false);

            ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.GachaResultView);

            this.startGachaResultView();
        }

        /// <summary>
        /// Frees this view's objects and GachaMain before the base release.
        /// </summary>
        public override void Relase()
        {
            this.release();
            base.Relase();
        }

        /// <summary>
        /// Hides the parent's footer, title and product window for the duration of the gacha, then
        /// builds every per-session widget. onHideStateEntered restores the parent widgets and
        /// destroys these.
        /// </summary>
        protected override void onPrepareStateEntered()
        {
            this.ParentActivity.FooterButtonGroupRectTransform.gameObject.SetActive(false);
            this.ParentActivity.ProductTitleText.gameObject.SetActive(false);
            this.ParentActivity.ProductWindowBackgroundImage.SetActive(false);
            this.ParentActivity.ProductWindowCenterImage.SetActive(false);

            // All button art comes from these two shared textures as pixel rectangles.
            Object resourceLocalizeTex = UIResource.getResource(UIPreset.GetLocalizeTexture());
            Object resourceCommonTex = UIResource.getResource(UIPreset.GetCommonTexture());

            // ガチャスキップボタン
            this.gachaSkipButton = new LegacyUIRawImageButton(uiCreator);
            this.gachaSkipButton.SetParent(this.transform);
            this.gachaSkipButton.baseImage.SetImage(resourceLocalizeTex);
            // The UV rectangle and the display and collider sizes are all 144×56, so the skip
            // button shows the source pixels unscaled.
            this.gachaSkipButton.baseImage.SetUVPixel(864, 576, 144, 56);
            this.gachaSkipButton.baseImage.SetSize(144, 56);
            this.gachaSkipButton.SetColliderSize(144, 56);
            this.gachaSkipButton.GetTextTransform().gameObject.SetActive(false);

            this.SetSkipButtonPosition();

            // もどるボタン
            this.gachaBackResultButton = new LegacyUIRawImageButton(uiCreator);
            this.gachaBackResultButton.SetParent(this.transform);
            this.gachaBackResultButton.SetAnchor(RectTransformAnchor.Center);
            this.gachaBackResultButton.baseImage.SetImage(resourceCommonTex);
            this.gachaBackResultButton.baseImage.SetSize(112, 120);
            this.gachaBackResultButton.baseImage.SetUVPixel(512, 88, 56, 56);
            // A 24-pixel nine-patch border lets the 56×56 source stretch to 112×120 without
            // distorting the corners.
            this.gachaBackResultButton.baseImage.SetNinePatchBorder(24, 24, 24, 24);
            this.gachaBackResultButton.GetTransform().gameObject.SetActive(false);
            // Both back buttons use shop message 66 as their label.
            this.gachaBackResultButton.SetText(ParentActivity.FieldContext.messageResource.shopMessage.GetMessage(66));
            this.gachaBackResultButton.SetTextColor(Color.black);

            // ○連時戻るボタン
            this.gachaBackToResultListButton = new LegacyUIRawImageButton(uiCreator);
            this.gachaBackToResultListButton.SetParent(this.transform);
            this.gachaBackToResultListButton.SetAnchor(RectTransformAnchor.Center);
            this.gachaBackToResultListButton.baseImage.SetImage(resourceCommonTex);
            this.gachaBackToResultListButton.baseImage.SetSize(112, 120);
            this.gachaBackToResultListButton.baseImage.SetUVPixel(512, 88, 56, 56);
            this.gachaBackToResultListButton.baseImage.SetNinePatchBorder(24, 24, 24, 24);
            this.gachaBackToResultListButton.GetTransform().gameObject.SetActive(false);
            this.gachaBackToResultListButton.SetText(ParentActivity.FieldContext.messageResource.shopMessage.GetMessage(66));
            this.gachaBackToResultListButton.SetTextColor(Color.black);
            this.gachaBackToResultListButton.gameObject.SetActive(false);

            // コンティニューボタン
            this.gachaContinueButton = new LegacyUIRawImageButton(uiCreator);
            this.gachaContinueButton.SetParent(this.transform);
            this.gachaContinueButton.SetAnchor(RectTransformAnchor.Center);
            this.gachaContinueButton.baseImage.SetImage(resourceCommonTex);
            this.gachaContinueButton.baseImage.SetUVPixel(512, 88, 56, 56);
            this.gachaContinueButton.baseImage.SetNinePatchBorder(24, 24, 24, 24);
            // The continue label is not set here. The price setters fill it in when a result is
            // shown.
            this.gachaContinueButton.SetSize(200, 120);
            this.gachaContinueButton.SetColliderSize(200, 120);
            this.gachaContinueButton.GetTransform().gameObject.SetActive(false);
            this.gachaContinueButton.SetTextColor(Color.black);

            // ガチャボタン中のジェム用のアイコンイメージ
            this.gachaGemIconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
            this.gachaGemIconImage.SetParent(gachaContinueButton.GetTransform());
            this.gachaGemIconImage.SetImage(resourceCommonTex);
            this.gachaGemIconImage.SetUVPixel(928, 472, 32, 32);
            this.gachaGemIconImage.SetSize(32, 32);
            // Both icons sit 75 units left of the button's centre and differ only in vertical
            // offset (12 versus 25).
            this.gachaGemIconImage.GetRectTransform().anchoredPosition = new Vector2(-75f, 12f);

            // ガチャボタン中のチケット用のアイコンイメージ
            this.gachaTicketIconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
            this.gachaTicketIconImage.SetParent(gachaContinueButton.GetTransform());
            this.gachaTicketIconImage.SetImage(resourceCommonTex);
            this.gachaTicketIconImage.SetUVPixel(992, 472, 32, 32);
            this.gachaTicketIconImage.SetSize(32, 32);
            this.gachaTicketIconImage.GetRectTransform().anchoredPosition = new Vector2(-75f, 25f);

            this.gachaTotalCountText = uiCreator.CreateText();
            this.gachaTotalCountText.rectTransform.SetAnchor(RectTransformAnchor.MiddleCenter);
            this.gachaTotalCountText.alignment = TextAnchor.UpperLeft;
            this.gachaTotalCountText.transform.SetParent(transform, false);
            this.gachaTotalCountText.SetFontSize(22);
            // The count text starts hidden. SetGachaTotalCount shows it only for a nonzero total.
            this.gachaTotalCountText.SetActive(false);

            base.onPrepareStateEntered();
            // Positioning after the base call uses uiCanvas, so PreparedInAdvance must already
            // have run.
            setGachaCurrentCountTextPosition();
        }

        /// <summary>
        /// Destroys only the widgets built in onPrepareStateEntered. The drag area, full-screen
        /// button, status window and GachaMain stay until Relase.
        /// </summary>
        protected override void onHideStateEntered()
        {
            this.ParentActivity.FooterButtonGroupRectTransform.gameObject.SetActive(true);
            this.ParentActivity.ProductTitleText.gameObject.SetActive(true);
            this.ParentActivity.ProductWindowBackgroundImage.SetActive(true);
            this.ParentActivity.ProductWindowCenterImage.SetActive(true);

            if (this.gachaSkipButton != null)
            {
                DestroyImmediate(this.gachaSkipButton.gameObject);
                this.gachaSkipButton = null;
            }

            if (this.gachaBackResultButton != null)
            {
                DestroyImmediate(this.gachaBackResultButton.gameObject);
                this.gachaBackResultButton = null;
            }

            if (this.gachaBackToResultListButton != null)
            {
                DestroyImmediate(this.gachaBackToResultListButton.gameObject);
                this.gachaBackToResultListButton = null;
            }

            if (this.gachaContinueButton != null)
            {
                DestroyImmediate(this.gachaContinueButton.gameObject);
                this.gachaContinueButton = null;
            }

            if (this.gachaTotalCountText != null)
            {
                DestroyImmediate(this.gachaTotalCountText.gameObject);
                this.gachaTotalCountText = null;
            }

            base.onHideStateEntered();
        }


        protected override void onPlayableStateEntered()
        {
            base.onPlayableStateEntered();
        }

        // ネクストガチャ価格を表示
        private void setNextGachaPrice(int nextprice, bool isGachaTicket)
        {
            // For a ticket gacha, message 67 is used with no number. Otherwise message 68 is
            // filled with the price, for example "…" with 300 for a price of 300.
            this.isGachaTicket = isGachaTicket;

            if (this.isGachaTicket)
            {
                this.gachaContinueButton.SetText(ParentActivity.FieldContext.messageResource.shopMessage.GetMessage(67));
            }
            else
            {
                this.gachaContinueButton.SetText(TextUtil.Replace(ParentActivity.FieldContext.messageResource.shopMessage.GetMessage(68), nextprice.ToString()));
            }
        }

        /// <summary>
        /// For a ticket gacha, message 127 shows the remaining count and the price. With
        /// useTicketId 0, the remaining count is fixed at 1, so price 1 reads as 1 remaining for 1.
        /// </summary>
        private void setSelectedGachaPrice(int price, bool isGachaTicket)
        {
            this.isGachaTicket = isGachaTicket;

            if (this.isGachaTicket)
            {
                int remainCount;

                if (gachaMain.useTicketId != 0)
                {
                    remainCount = ParentActivity.ShopMenu.userData.inventory.bag.CheckExistCountByMstId(gachaMain.useTicketId);
                }
                else
                {
                    remainCount = 1;
                }

                this.gachaContinueButton.SetText(TextUtil.Replace(ParentActivity.FieldContext.messageResource.shopMessage.GetMessage(127),
                    remainCount.ToString(), price.ToString()));
            }
            else
            {
                this.gachaContinueButton.SetText(TextUtil.Replace(ParentActivity.FieldContext.messageResource.shopMessage.GetMessage(68), price.ToString()));
            }
        }

        /// <summary>
        /// Turns the view's touch handling and the recognizer itself on or off together.
        /// </summary>
        private void setModelGestureEnabled(bool b)
        {
            this.modelAreaGesture.GetView().SetUserInteractionEnabled(b);
            this.modelAreaGesture.SetEnabled(b);
        }

        /// <summary>
        /// Rotates the model only in the two detail states. Drags during movies or the list are
        /// ignored.
        /// </summary>
        private void OnDragModel(LegacyUIGestureRecognizer sender, LegacyUIDragEvent e)
        {
            WebShopMenu.StateId shopState = this.ParentActivity.ShopMenu.GetStateId();
            switch (shopState)
            {
                case WebShopMenu.StateId.GachaSingleDetail:
                    this.gachaMain.RotateModel(-e.delta.x * RotateSensitivity);
                    break;
                case WebShopMenu.StateId.GachaContinuousDetail:
                    this.gachaMain.RotateModel(-e.delta.x * RotateSensitivity);
                    break;
            }
        }

        /// <summary>
        /// Receives manipulator updates from the touch recognizer and takes no action.
        /// </summary>
        private void OnTouchManipulatorUpdate(LegacyUIGestureRecognizer sender, LegacyUIManipulatorEvent e)
        {
        }

        private void OnMouseManipulatorUpdate(LegacyUIMouseGestureRecognizer sender, LegacyUIManipulatorEvent e)
        {
        }

        // マウス入力用処理
        private void Update()
        {
            // Ticks the mouse recognizer once per Update call, since it is not driven by the touch
            // view.
            this.updateModelGesture();
        }

        private void updateModelGesture()
        {
            this.mouseGesture.Update();
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            // Forwards pause and resume to GachaMain.
            this.gachaMain.OnApplicationPause(pauseStatus);
        }

        /// <summary>
        /// Tears down the detail view: destroys the status window, rank effect, model and skill
        /// icon, and hides the item name, rarity and background effect.
        /// </summary>
        private void hideGachaResultViewForSingle()
        {
            if (this._popupItemStatus != null)
            {
                this._popupItemStatus.SetActive(false);
                this._popupItemStatus.Destroy();
                this._popupItemStatus = null;
            }

            this.gachaMain.DestroyRankEffect();

            this.gachaMain.DestroyModel();

            this.gachaMain.DestroySkillIcon();

            this.gachaMain.HideRewardItemName();

            this.gachaMain.HideRewardItemRareRank();

            this.gachaMain.SetBGEffectVisible(false);
        }

        /// <summary>
        /// Shared by the single detail and the list. The back button or key returns to the gacha
        /// list, and continue opens the purchase confirm. The money window is refreshed on every
        /// call, whether or not a button was pressed.
        /// </summary>
        private void checkResultButton( ActionCallback onAction )
        {
            if (this.gachaBackResultButton.GetPushedFlag() || KeyConfig.ActionBackDown())
            {
                // Advances the tutorial from step 40 to 50, removes the guide and queues tutorial
                // message 13.
                if (ParentActivity.ShopMenu.tutorialContext != null && ParentActivity.ShopMenu.tutorialContext.sequence == 40)
                {
                    ParentActivity.ShopMenu.tutorialContext.sequence = 50;
                    ParentActivity.ShopMenu.tutorialContext.AttachGuideByTransform(null);
                    ParentActivity.ShopMenu.tutorialContext.uiPopupMessageManager.setReservedOutSideScreenMessage(ParentActivity.ShopMenu.tutorialContext.message.GetMessage(13));
                }

                this.hideGachaResultViewForSingle();
                SoundManager.PlaySE(1001);
                this.gachaMain.EndResultView();

                if (!this.gachaMain._gachaContinuation)
                {
                    this.hideGachaResultViewForSingle();
                }

                ParentActivity.ShopMenu.TransitionResultToGacha();
            }

            ParentActivity.UpdateUiMoneyWindow();

            if (this.gachaContinueButton.GetPushedFlag())
            {
                SoundManager.PlaySE(1004);

                // continueButtonFlag is set only when a callback is supplied. The confirm state is
                // entered either way.
                if (onAction != null)
                {
                    ParentActivity.ShopMenu.continueButtonFlag = true;
                    onAction();
                }

                ParentActivity.ShopMenu.SetState(WebShopMenu.StateId.GachaResultViewConfirm);
            }
        }

        /// <summary>
        /// Builds the multi-draw result list: it plays the sound, shows back, chooses the continue
        /// label and visibility by gacha kind, applies the free, tutorial and limited checks, then
        /// starts the list view.
        /// </summary>
        private void startGachaResultView()
        {
            SoundManager.PlaySE(2009);

            if (this.gachaBackResultButton != null)
            {
                this.gachaBackResultButton.GetTransform().gameObject.SetActive(true);
            }

            this.setGachaBackResultButtonPosition();

            if (this.gachaMain.selectedGameserverGacha)
            {
                int couponCount;
                if (!ParentActivity.ShopMenu.IsGameServerGachaPurchaseAvailable(this.gachaMain._selectGachaId))
                {
                    couponCount = 0;
                }
                else if (this.gachaMain.useTicketId != 0)
                {
                    couponCount = ParentActivity.ShopMenu.userData.inventory.bag.CheckExistCountByMstId(this.gachaMain.useTicketId);
                }
                else
                {
                    couponCount = 1;
                }

                this.SetGachaTotalCount();

                if (couponCount >= this.gachaMain.SelectedGachaPrice)
                {
                    this.setSelectedGachaPrice(
                        this.gachaMain.SelectedGachaPrice,
                        this.gachaMain.selectedGameserverGacha);

                    if (this.gachaContinueButton != null)
                    {
                        this.gachaContinueButton.gameObject.SetActive(true);
                    }

                    this.setGachaContinueButtonPosition();
                }
                else
                {
                    if (this.gachaContinueButton != null)
                    {
                        this.gachaContinueButton.gameObject.SetActive(false);
                    }
                }
            }

            // Plain paid gachas (neither step-up nor game-server) always show continue here,
            // before the overrides below.
            if (!this.gachaMain.selectedStepup && !this.gachaMain.selectedGameserverGacha)
            {
                setSelectedGachaPrice(
                    this.gachaMain.SelectedGachaPrice,
                    this.gachaMain.selectedGameserverGacha);

                if (this.gachaContinueButton != null)
                {
                    this.gachaContinueButton.gameObject.SetActive(true);
                }

                this.setGachaContinueButtonPosition();
            }

            // ステップアップガチャなら同じグループの次のガチャを取得する。
            if (this.gachaMain.selectedStepup)
            {
                // This scan has no break, so each matching record overwrites the selection and the
                // last match wins. Groups [7, 7] pick index 1.
                for (int i = 0; i < ParentActivity.ShopMenu.gachaDataList.records.Count; i++)
                {
                    GachaData gachaListElement = ParentActivity.ShopMenu.gachaDataList.records[i];

                    if (gachaListElement.groupGachaId == this.gachaMain.groupGachaId)
                    {
                        GachaClickedResult prev = ParentActivity.ReservedClickedGachaData;
                        ParentActivity.ReservedClickedGachaData = new GachaClickedResult(gachaListElement, prev.Continuous, prev.GachaSetIndex);

                        this.gachaMain.nextSiteGroupGachaId = gachaListElement.siteGroupGachaId;
                        this.gachaMain._selectGachaId = gachaListElement.gachaParam.GachaId;
                        this.gachaMain._selectGachaSetId = gachaListElement.gachaParam.GachaSetId_Continuation;
                        this.gachaMain.nextStepGachaId = gachaListElement.gachaParam.GachaId;
                        this.gachaMain.nextStepGachaSetId = gachaListElement.gachaParam.GachaSetId_Continuation;
                        this.gachaMain.nextStepPrice = gachaListElement.gachaParam.ContinuationPrice;

                        int nextPrice = gachaListElement.gachaParam.ContinuationPrice;
                        int nextStepContinuous = gachaListElement.gachaParam.Continuation;

                        ParentActivity.ShopMenu.nextStepContinuous = gachaListElement.gachaParam.Continuation;

                        string messageFormat = ParentActivity.ShopMenu.shopMessage.GetMessage(104); 	// ステップアップガチャは次へ進む
                        string message = TextUtil.Replace(messageFormat, nextPrice.ToString(), gachaListElement.gachaParam.GachaName, gachaListElement.gachaParam.Continuation.ToString());
                        ParentActivity.ShopMenu.SetConfirmText(message);
                        ParentActivity.ShopMenu.continuePrice = nextPrice;
                        this.setNextGachaPrice(nextPrice, gachaMain.selectedGameserverGacha);

                        if (this.gachaContinueButton != null)
                        {
                            this.gachaContinueButton.gameObject.SetActive(true);
                        }

                        this.setGachaContinueButtonPosition();

                        // 確定ガチャの場合購入ボタンを無効にする。
                        if (gachaListElement.soldoutFlag)
                        {
                            this.gachaContinueButton.gameObject.SetActive(false);
                        }
                    }
                }
            }

            // 無料ガチャならコンテニューボタン消す(10連用)
            if (this.gachaMain.selectedFree)
            {
                this.gachaContinueButton.gameObject.SetActive(false);
            }

            if (ParentActivity.ShopMenu.tutorialContext != null && ParentActivity.ShopMenu.tutorialContext.sequence == 30)
            {
                ParentActivity.ShopMenu.tutorialContext.AttachGuideByTransform(this.gachaBackResultButton.GetTransform());
                this.gachaContinueButton.gameObject.SetActive(false);

                ParentActivity.ShopMenu.tutorialContext.sequence = 40;
            }

            this._fullScreenButton.setEnableControl(false);

            // The result view is started before SuspendContent is called on GachaMain.
            this.gachaMain.StartResultView();
            this.gachaMain.SuspendContent();

            // The limited-stock check comes last, so it overrides any earlier decision to show
            // continue.
            if (this.gachaMain.selectedLimited == true && GetGachaMain().LimitedRemain <= 1)
            {
                this.gachaContinueButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Destroys the drag area, full-screen button, status window and the four buttons, then
        /// releases and nulls GachaMain.
        /// </summary>
        private void release()
        {
            if (this.modelDragArea != null)
            {
                DestroyImmediate(this.modelDragArea.gameObject);
                this.modelDragArea = null;
            }

            if (this._fullScreenButton != null)
            {
                this._fullScreenButton.setDestroyImmediately();
                this._fullScreenButton = null;
            }

            if (this._popupItemStatus != null)
            {
                this._popupItemStatus.SetActive(false);
                this._popupItemStatus.Destroy();
                this._popupItemStatus = null;
            }

            if (this.gachaSkipButton != null)
            {
                DestroyImmediate(this.gachaSkipButton.gameObject);
                this.gachaSkipButton = null;
            }

            if (this.gachaBackResultButton != null)
            {
                DestroyImmediate(this.gachaBackResultButton.gameObject);
                this.gachaBackResultButton = null;
            }

            if (this.gachaBackToResultListButton != null)
            {
                DestroyImmediate(this.gachaBackToResultListButton.gameObject);
                this.gachaBackToResultListButton = null;
            }

            if (this.gachaContinueButton != null)
            {
                DestroyImmediate(this.gachaContinueButton.gameObject);
                this.gachaContinueButton = null;
            }

            if (this.gachaMain != null)
            {
                gachaMain.Release();
                this.gachaMain = null;
            }
        }

        /// <summary>
        /// A total of 35 fills message 126 with "35" and shows the text. A total of 0 hides it.
        /// </summary>
        private void SetGachaTotalCount()
        {
            if (this.gachaMain.gachaTotalCount != 0)
            {
                this.gachaTotalCountText.text = TextUtil.Replace(ParentActivity.ShopMenu.shopMessage.GetMessage(126), this.gachaMain.gachaTotalCount.ToString());
                this.gachaTotalCountText.SetActive(true);
            }
            else
            {
                this.gachaTotalCountText.SetActive(false);
            }
        }

        /// <summary>
        /// Parameterless callback that checkResultButton invokes when continue is pressed, just
        /// before the confirm state.
        /// </summary>
        public delegate void ActionCallback();
    }
}
