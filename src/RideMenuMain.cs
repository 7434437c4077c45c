/*
 * Runs the ride menu as a per-frame state machine. Start fills a shared RideMenuContext and enters
 * Load, which pushes a side panel and money header, then either waits for the server's ride list
 * or goes straight to Init. Init builds the menu UI, hooks up the list callbacks, prepares the
 * drag-to-rotate preview model and creates the Ride, LimitBreak and Skin sub-states, which share
 * the context, the menu and the observer. In Update, an open filter or sort popup takes input
 * first, then the gem button, then the current sub-state. Backing out closes the panels, waits for
 * their animations in Release, frees everything and reaches None, which IsFinished reports.
 */
using System;
using UnityEngine;

namespace Briletro
{
	public class RideMenuMain : ISidePanelMenu, UIControllableObserverListner, IScene
	{
		/// <summary>
		/// TransitionState does work on entry only for Load, and Update runs one handler per frame
		/// for Init, Update, PopupToUpdate and Release. Load and None have no per-frame handler, so
		/// the scene idles in them.
		/// </summary>
		private enum StateId
		{
			None,
			Load,
			Init,
			Update,
			PopupToUpdate,
			Release
		}

		/// <summary>
		/// The values match the tags of the side panel buttons pushed in PreCreateRootMenu (1, 2,
		/// 3), so OnPointerUpMenuButton casts a tag straight to this type.
		/// </summary>
		private enum MenuType
		{
			Ride = 1,
			LimitBreak,
			Skin,
			Back
		}

		/// <summary>
		/// Loading means the preview character exists but its model was not ready when it was
		/// created. Ready is set once InitPreviewModel has scaled, placed and enabled it.
		/// </summary>
		private enum PreviewModelState
		{
			None,
			Loading,
			Ready
		}

		private RideMenuMain.StateId stateId;

		private RideMenuMain.MenuType menuType;

		/// <summary>
		/// Set only when the gem button leads out of the menu. It is read by the owner through
		/// IsTransitionWebShop and by StateReleaseSidePanel.
		/// </summary>
		private bool transitionWebShop;

		private UICanvas uiCanvas;

		private UIControllableObserver uiObserver;

		private LegacyUICreator uiCreator;

		private LegacyUISortFilterRide uiRideFilterPopup;

		private LegacyUISortFilterRide uiRideSortPopup;

		private RideMenuContext context;

		private UIRideMenu uiMenu;

		private LegacyUICharacterLoadAndGesture characterLoadAndGesture;

		private RideMenuMain.PreviewModelState previewModelState;

		private Character previewChara;

		/// <summary>
		/// The layout of the current preview, copied from the normal or wide constants each time a
		/// list item is picked.
		/// </summary>
		private Vector2 previewModelPosition;

		/// <summary>
		/// x is pitch, clamped to -30..0 by AddRotationPreviewModel; y is yaw and is not bounded.
		/// </summary>
		private Vector3 previewModelRotation;

		/// <summary>
		/// The upper bound on the fit scale computed in CalcPreviewModelBoundsScale.
		/// </summary>
		private float previewModelScale;

		private Vector2 previewModelViewSize;

		/// <summary>
		/// The sub-state that receives per-frame updates, list-item taps and server events.
		/// SelectMenu switches it among the three fields below.
		/// </summary>
		private IRideMenuState currentState;

		private RideMenuStateRide stateRide;

		private RideMenuStateLimitBreak stateLimitBreak;

		private RideMenuStateSkin stateSkin;

		private UIMoneyHeader uiMoneyHeader;

		private const float PreviewModelScale = 0.7f;

		private const float PreviewModelScaleWide = 1f;

		private readonly Vector2 PreviewModelPosition = new Vector2(-112f, 48f);

		private readonly Vector3 PreviewModelRotation = new Vector3(-15f, 210f, 0f);

		private readonly Vector2 PreviewModelViewSize = new Vector2(360f, 240f);

		private readonly Vector2 PreviewModelPositionWide = new Vector2(0f, -30f);

		private readonly Vector2 PreviewModelViewSizeWide = new Vector2(500f, 320f);

		private const float PreviewModelRotationSensitivity = 0.25f;

		/// <summary>
		/// This must be called first; Load runs inside this call.
		/// </summary>
		public void Start(FieldContext inFieldContext, FieldMessageResource inMessageResource, LegacyUICreator inUICreator, MasterDatas inMasterDatas, SaveData inSaveData, UserData inUserData)
		{
			uiCanvas = UICanvasManager.getInstance().getCanvas(14);
			uiCreator = inUICreator;
			context = new RideMenuContext();
			context.fieldContext = inFieldContext;
			context.messageResource = inMessageResource;
			context.masterDatas = inMasterDatas;
			context.saveData = inSaveData;
			context.userData = inUserData;
			TransitionState(RideMenuMain.StateId.Load);
		}

		public void Update()
		{
			switch (stateId)
			{
			case RideMenuMain.StateId.Init:
				StateInit();
				break;
			case RideMenuMain.StateId.Update:
				StateUpdate();
				break;
			case RideMenuMain.StateId.PopupToUpdate:
				StatePopupToUpdate();
				break;
			case RideMenuMain.StateId.Release:
				StateRelease();
				break;
			}
		}

		public void Destroy()
		{
			Release();
		}

		public bool IsFinished()
		{
			return stateId == RideMenuMain.StateId.None;
		}

		public bool IsTransitionWebShop()
		{
			return transitionWebShop;
		}

		/// <summary>
		/// Only Load does work on entry. The other states act when Update next polls them.
		/// </summary>
		private void TransitionState(RideMenuMain.StateId newState)
		{
			stateId = newState;
			switch (stateId)
			{
			case RideMenuMain.StateId.Load:
				Load();
				break;
			}
		}

		/// <summary>
		/// The side panel and money header go up disabled before any server wait. When the ride
		/// list needs syncing, the scene idles in Load until OnRecvCharacterRideList moves it to
		/// Init; otherwise Init begins on the next Update.
		/// </summary>
		private void Load()
		{
			PreCreateRootMenu();
			context.playerStatus = context.saveData.GetCharacterStatus(context.saveData.GetPlayer().id);
			if (context.userData.rideList.IsSyncRequired())
			{
				context.fieldContext.sendBuffer.SendCharacterRideListReq();
				context.fieldContext.connectingIcon.Show();
			}
			else
			{
				TransitionState(RideMenuMain.StateId.Init);
			}
		}

		/// <summary>
		/// IsInitAnimationSidePanel returns false, so Init runs on the first frame in this state.
		/// </summary>
		private void StateInit()
		{
			if (IsInitAnimationSidePanel())
			{
				return;
			}
			Init();
		}

		/// <summary>
		/// The order matters: the observer exists before the sub-states receive it, the menu exists
		/// before the callbacks are attached to its lists, and SelectMenu needs the sub-states. The
		/// drag area stays disabled until a preview model is ready.
		/// </summary>
		private void Init()
		{
			uiObserver = new UIControllableObserver(uiCanvas, this);
			UIGlobal.uiManager.instantiateAndAdd(uiObserver);
			CreateRootMenu();
			uiMenu = new UIRideMenu(uiCanvas, context, uiCreator);
			uiMenu.Init();
			uiMenu.uiRideList.pointerUpSelectedCallback = OnPointerUpRideListItem;
			uiMenu.uiRideList.pointerUpButtonCallback = OnPointerUpRideListItemButton;
			uiMenu.uiRideList.pointerUpWindowButtonCallback = OnPointerUpRideListWindowButton;
			uiMenu.uiRideSkinList.pointerUpSelectedCallback = OnPointerUpRideSkinListItem;
			uiMenu.uiRideSkinList.pointerUpButtonCallback = OnPointerUpRideSkinListItemButton;
			uiMenu.uiRideSkinList.pointerUpWindowButtonCallback = OnPointerUpRideSkinListWindowButton;
			characterLoadAndGesture = new LegacyUICharacterLoadAndGesture();
			characterLoadAndGesture.Init(uiCanvas.getOrderInLayer(), uiCanvas.getWorldCamera());
			characterLoadAndGesture.SetLeft(false);
			characterLoadAndGesture.characterLoader = context.fieldContext.characterLoader;
			characterLoadAndGesture.characterStoreDatas = new LegacyUICharacterStoreData[0];
			characterLoadAndGesture.SetCharacterScale(PreviewModelScale);
			var canvas = UICanvasManager.getInstance().getCanvas(0);
			characterLoadAndGesture.canvasOrientation = context.fieldContext.canvasOrientation;
			characterLoadAndGesture.modelDragArea = uiCreator.CreateGestureView(canvas.canvasTransform, characterLoadAndGesture.modelAreaGesture);
			characterLoadAndGesture.modelAreaGesture.drag = OnDragPreviewModel;
			characterLoadAndGesture.SetModelGestureEnabled(false);
			stateRide = new RideMenuStateRide(context, uiMenu, uiObserver);
			stateLimitBreak = new RideMenuStateLimitBreak(context, uiMenu, uiObserver);
			stateSkin = new RideMenuStateSkin(context, uiMenu, uiObserver);
			SelectMenu(RideMenuMain.MenuType.Ride);
			LocateObjects();
			TransitionState(RideMenuMain.StateId.Update);
		}

		private void StateUpdate()
		{
			// The preview is advanced every frame, including while a popup is open.
			UpdatePreviewModel();
			if (!StateUpdateSidePanel())
			{
				return;
			}
			// An open popup takes all input for the frame, so neither the gem button nor the
			// current sub-state is updated.
			if (uiRideFilterPopup != null && uiRideFilterPopup.IsActive())
			{
				var buttonType = uiRideFilterPopup.GetPushedButtonType();
				// Decision applies the chosen filter, rebuilds the data list, refills the
				// on-screen list and selects its first entry. Any other button restores the
				// selection held when the popup opened.
				if (buttonType != LegacyUIPopupWindow.PushedButtonType.None)
				{
					if (buttonType == LegacyUIPopupWindow.PushedButtonType.Decision)
					{
						var filterList = uiRideFilterPopup.GetFilterData();
						uiMenu.rideDataList.SetFilterList(filterList);
						uiMenu.rideDataList.InitDataList(context.masterDatas, context.saveData, context.userData);
						uiMenu.uiRideList.InitList(uiMenu.rideDataList.dataList);
						uiMenu.uiRideList.SelectItemFirst();
					}
					else
					{
						uiRideFilterPopup.RestoreSelectedIndex();
					}
					// Control was disabled in CreateFilterPopup and is given back before the popup
					// closes.
					uiObserver.setEnableControl(true);
					uiRideFilterPopup.Close();
				}
				uiRideFilterPopup.Update();
			}
			else if (uiRideSortPopup != null && uiRideSortPopup.IsActive())
			{
				var buttonType = uiRideSortPopup.GetPushedButtonType();
				if (buttonType != LegacyUIPopupWindow.PushedButtonType.None)
				{
					if (buttonType == LegacyUIPopupWindow.PushedButtonType.Decision)
					{
						// The popup's selected tag is used as a RideSortType, the same value
						// CreateSortPopup preselected it with.
						var sortList = (RideSortType)uiRideSortPopup.GetSelectedType();
						uiMenu.rideDataList.SetSortType(sortList);
						uiMenu.rideDataList.InitDataList(context.masterDatas, context.saveData, context.userData);
						uiMenu.uiRideList.InitList(uiMenu.rideDataList.dataList);
						uiMenu.uiRideList.SelectItemFirst();
					}
					else
					{
						uiRideSortPopup.RestoreSelectedIndex();
					}
					uiObserver.setEnableControl(true);
					uiRideSortPopup.Close();
				}
				uiRideSortPopup.Update();
			}
			else if (uiMoneyHeader.GetPushedFlagGem())
			{
				SoundManager.PlaySE(1004);
				if (context.fieldContext.groupBattleInfo.IsActive())
				{
					uiMenu.CreatePopupOk(context.messageResource.statusMenuMessage.GetMessage(15001), context.messageResource.statusMenuMessage.GetMessage(15002));
					TransitionState(RideMenuMain.StateId.PopupToUpdate);
					return;
				}
				transitionWebShop = true;
				BackRootMenu();
				return;
			}
			// Reached only when no popup is open and the gem button was not pushed.
			currentState.Update();
		}

		/// <summary>
		/// getResult returns -1 until the popup is answered. The popup is then suspended rather
		/// than destroyed, and updates resume.
		/// </summary>
		private void StatePopupToUpdate()
		{
			int num = uiMenu.uiPopupOk.getResult();
			if (num == -1)
			{
				return;
			}
			uiMenu.uiPopupOk.setSuspendImmediately();
			TransitionState(RideMenuMain.StateId.Update);
		}

		/// <summary>
		/// Waits until the list, skin list and info panel have finished the close animations
		/// started in BackRootMenu.
		/// </summary>
		private void StateRelease()
		{
			if (IsReleaseAnimationSidePanel())
			{
				return;
			}
			Release();
			// Re-enables the shared side panel unless the menu is leaving for the web shop.
			StateReleaseSidePanel();
			TransitionState(RideMenuMain.StateId.None);
		}

		/// <summary>
		/// Each part is null-checked and cleared, so a second call, such as Destroy after
		/// StateRelease, finds nothing left to free.
		/// </summary>
		private void Release()
		{
			if (uiObserver != null)
			{
				uiObserver.setDestroyImmediately();
				uiObserver = null;
			}
			if (uiRideFilterPopup != null)
			{
				uiRideFilterPopup.Destroy();
				uiRideFilterPopup = null;
			}
			if (uiRideSortPopup != null)
			{
				uiRideSortPopup.Destroy();
				uiRideSortPopup = null;
			}
			if (uiMenu != null)
			{
				uiMenu.Destroy();
				uiMenu = null;
			}
			if (characterLoadAndGesture != null && characterLoadAndGesture.modelDragArea != null)
			{
				UnityEngine.Object.DestroyImmediate(characterLoadAndGesture.modelDragArea.gameObject);
				characterLoadAndGesture.modelDragArea = null;
			}
			DestroyPreviewModel();
			ReleaseSidePanel();
		}

		/// <summary>
		/// The sub-state handles the tap first. Any previous preview is then removed, and a null
		/// item leaves none. A new preview uses the normal layout with its rotation reset.
		/// </summary>
		private void OnPointerUpRideListItem(UIRideListItemData itemData)
		{
			currentState.OnPointerUpRideListItem(itemData);
			DestroyPreviewModel();
			if (itemData != null)
			{
				previewModelPosition = PreviewModelPosition;
				previewModelRotation = PreviewModelRotation;
				previewModelScale = PreviewModelScale;
				previewModelViewSize = PreviewModelViewSize;
				CreatePreviewModel(itemData.avatarRideData);
			}
		}

		private void OnPointerUpRideListItemButton(UIRideListItemData itemData, UIRideListItemData.ButtonType buttonType)
		{
			currentState.OnPointerUpRideListItemButton(itemData, buttonType);
		}

		/// <summary>
		/// Like OnPointerUpRideListItem, but this always goes to the skin sub-state and uses the
		/// wide layout: offset (0, -30), view 500 by 320 and a scale cap of 1.
		/// </summary>
		private void OnPointerUpRideSkinListItem(UIRideSkinListItemData itemData)
		{
			stateSkin.OnPointerUpRideSkinLideListItem(itemData);
			DestroyPreviewModel();
			if (itemData != null)
			{
				previewModelPosition = PreviewModelPositionWide;
				previewModelRotation = PreviewModelRotation;
				previewModelScale = PreviewModelScaleWide;
				previewModelViewSize = PreviewModelViewSizeWide;
				CreatePreviewModel(itemData.avatarRideData);
			}
		}

		private void OnPointerUpRideSkinListItemButton(UIRideSkinListItemData itemData, UIRideSkinListItemData.ButtonType buttonType)
		{
			stateSkin.OnPointerUpRideSkinListItemButton(itemData, buttonType);
		}

		private void OnPointerUpRideListWindowButton(UIRideListMenu.WindowButtonIndex buttonIndex)
		{
			switch (buttonIndex)
			{
			case UIRideListMenu.WindowButtonIndex.Filter:
				SoundManager.PlaySE(1004);
				CreateFilterPopup();
				break;
			case UIRideListMenu.WindowButtonIndex.Sort:
				SoundManager.PlaySE(1004);
				CreateSortPopup();
				break;
			}
		}

		/// <summary>
		/// Only the enum's default value is handled; the skin sub-state decides what it does.
		/// </summary>
		private void OnPointerUpRideSkinListWindowButton(UIRideSkinListMenu.WindowButtonIndex buttonIndex)
		{
			UIRideSkinListMenu.WindowButtonIndex windowButtonIndex = buttonIndex;
			if (windowButtonIndex == default(UIRideSkinListMenu.WindowButtonIndex))
			{
				SoundManager.PlaySE(1001);
				stateSkin.OnPointerUpRideSkinListWindowButton(buttonIndex);
			}
		}

		/// <summary>
		/// The popup is built once and reused, so reopening it shows the last confirmed or restored
		/// filter. Its first data comes from the menu's data list. Observer control stays off until
		/// StateUpdate sees a button pushed.
		/// </summary>
		private void CreateFilterPopup()
		{
			if (uiRideFilterPopup == null)
			{
				UICanvas uICanvas = UICanvasManager.getInstance().getCanvas(26);
				uiRideFilterPopup = new LegacyUISortFilterRide(SortFilterTypeCategory.Filter, uICanvas, context.messageResource, uiCreator);
				uiRideFilterPopup.CreateFilterText();
				uiRideFilterPopup.SetFilterData(uiMenu.rideDataList.GetFilterList());
			}
			uiRideFilterPopup.Open();
			uiObserver.setEnableControl(false);
		}

		/// <summary>
		/// Follows the same pattern as CreateFilterPopup. The popup is preselected with the data
		/// list's current sort type, used as a tag.
		/// </summary>
		private void CreateSortPopup()
		{
			if (uiRideSortPopup == null)
			{
				UICanvas uICanvas = UICanvasManager.getInstance().getCanvas(26);
				uiRideSortPopup = new LegacyUISortFilterRide(SortFilterTypeCategory.Sort, uICanvas, context.messageResource, uiCreator);
				uiRideSortPopup.CreateSortText();
				uiRideSortPopup.SetSelectedIndexByTag((int)uiMenu.rideDataList.GetSortType());
			}
			uiRideSortPopup.Open();
			uiObserver.setEnableControl(false);
		}

		/// <summary>
		/// The previous sub-state is ended before the new one begins. On the first call
		/// currentState is null, so only Begin runs.
		/// </summary>
		private void SelectMenu(RideMenuMain.MenuType newMenuType)
		{
			SelectMenuSidePanel(newMenuType);
			menuType = newMenuType;
			if (currentState != null)
			{
				currentState.End();
			}
			switch (menuType)
			{
			case RideMenuMain.MenuType.Ride:
				currentState = stateRide;
				break;
			case RideMenuMain.MenuType.LimitBreak:
				currentState = stateLimitBreak;
				break;
			case RideMenuMain.MenuType.Skin:
				currentState = stateSkin;
				break;
			}
			currentState.Begin();
		}

		/// <summary>
		/// Disables input, starts close animations on whichever panels are open, drops the preview
		/// and pops the side panel. StateRelease then waits for the animations to finish before
		/// freeing.
		/// </summary>
		private void BackRootMenu()
		{
			uiObserver.setEnableControl(false);
			if (uiMenu.uiRideList.IsActive())
			{
				uiMenu.uiRideList.StartCloseAnimation();
			}
			if (uiMenu.uiRideSkinList.IsActive())
			{
				uiMenu.uiRideSkinList.StartCloseAnimation();
			}
			if (uiMenu.uiRideInfo.IsActive())
			{
				uiMenu.uiRideInfo.StartCloseAnimation();
			}
			DestroyPreviewModel();
			BackRootMenuSidePanel();
			TransitionState(RideMenuMain.StateId.Release);
		}

		/// <summary>
		/// Relocates only once the menu exists and is not closing. In Load and Init, Init has not
		/// yet created uiMenu.
		/// </summary>
		public void CalledChangedScreenSize()
		{
			RideMenuMain.StateId stateId = this.stateId;
			if (stateId != RideMenuMain.StateId.Load && stateId != RideMenuMain.StateId.Init && stateId != RideMenuMain.StateId.Release)
			{
				LocateObjects();
			}
		}

		/// <summary>
		/// An observer callback that passes one enable flag to the side panel, the money header,
		/// the menu and any popup built so far.
		/// </summary>
		public void TotalizedEnableStatedChanged(bool enable)
		{
			SetEnableControlSidePanel(enable);
			if (uiMenu != null)
			{
				uiMenu.TotalizedEnableStatedChanged(enable);
			}
			if (uiRideFilterPopup != null)
			{
				uiRideFilterPopup.SetEnableControl(enable);
			}
			if (uiRideSortPopup != null)
			{
				uiRideSortPopup.SetEnableControl(enable);
			}
		}

		/// <summary>
		/// The preview is moved only when its model is loaded; a preview still loading is placed
		/// later by InitPreviewModel.
		/// </summary>
		private void LocateObjects()
		{
			float leftX = uiCanvas.getCoords().getLeftX();
			float num = -uiCanvas.getCoords().getTopY();
			uiMenu.LocateObjects();
			if (!Character.IsNullOrDestroy(previewChara) && previewChara.IsModelReady())
			{
				LocatePreviewModel();
			}
			LocateObjectsSidePanel(leftX, num);
		}

		/// <summary>
		/// The ride's asset paths become a CoordinateData with an empty animation group, skeleton
		/// and hit bone. The character manager spawns it at the origin with its name and talk
		/// turned off. A model that is ready at once is initialised now; otherwise the state
		/// becomes Loading and UpdatePreviewModel finishes the job.
		/// </summary>
		private void CreatePreviewModel(AvatarRideData avatarRideData)
		{
			CoordinateData coordinateData = new CoordinateData();
			coordinateData.id = avatarRideData.id;
			coordinateData.modelPath = avatarRideData.modelPath;
			coordinateData.texturePath = avatarRideData.texturePath;
			coordinateData.utilityTexturePath = avatarRideData.utilityTexturePath;
			coordinateData.physicsBonePath = avatarRideData.physicsBonePath;
			coordinateData.motionPath = avatarRideData.motionPath;
			coordinateData.animationGroupPath = string.Empty;
			coordinateData.skeletonPath = string.Empty;
			coordinateData.hitBoneName = string.Empty;
			CharacterCoordinateAvatarData coordinateAvatarData = new CharacterCoordinateAvatarData(avatarRideData.id, coordinateData.humanAvatar, coordinateData);
			previewChara = context.fieldContext.characterManager.AddUnknownCharacter(new Vector3(0f, 0f, 0f), 0f, 0, coordinateAvatarData);
			previewChara.useModelObject = false;
			previewChara.displayNameVisible = false;
			previewChara.talkEnabled = false;
			characterLoadAndGesture.SetCurrentCharacter(previewChara);
			LegacyUICharacterState legacyUICharacterState = characterLoadAndGesture.CheckModelReady(previewChara, context.saveData, context.fieldContext.characterManager);
			if (legacyUICharacterState == LegacyUICharacterState.Ready)
			{
				InitPreviewModel();
			}
			else
			{
				characterLoadAndGesture.SetModelGestureEnabled(false);
				previewModelState = RideMenuMain.PreviewModelState.Loading;
			}
		}

		/// <summary>
		/// A loaded model has these render settings applied before the character manager removes
		/// it; an unloaded one is removed as is. Resetting the state to None stops
		/// UpdatePreviewModel from initialising it.
		/// </summary>
		private void DestroyPreviewModel()
		{
			if (Character.IsNullOrDestroy(previewChara))
			{
				return;
			}
			if (previewChara.IsModelReady())
			{
				previewChara.modelObject.SetLightProbeEnabled(true);
				previewChara.modelObject.SetLayer(14);
				previewChara.modelObject.SetOrderInLayer(0);
				previewChara.modelObject.SetAlphaEnabled(false);
				previewChara.modelObject.SetLookAtIKEnabled(true);
				previewChara.modelObject.SetUpdateWhenOffscreen(false);
				previewChara.modelObject.SetUICameraFacing(false);
			}
			context.fieldContext.characterManager.RemoveCharacter(previewChara);
			previewChara = null;
			previewModelState = RideMenuMain.PreviewModelState.None;
		}

		/// <summary>
		/// While the shared loader has any job running, this frame only advances the loader.
		/// </summary>
		private void UpdatePreviewModel()
		{
			if (characterLoadAndGesture.characterLoader.GetRunCount() > 0)
			{
				characterLoadAndGesture.characterLoader.Update();
				return;
			}
			if (Character.IsNullOrDestroy(previewChara))
			{
				return;
			}
			// Initialisation also waits until the info panel has finished animating, so the model
			// is positioned against the panel's final position, and until the model is there (a
			// character whose model no load brings stays without a preview).
			if (previewModelState == RideMenuMain.PreviewModelState.Loading && previewChara.IsModelReady() && !uiMenu.uiRideInfo.IsAnimation())
			{
				InitPreviewModel();
			}
		}

		/// <summary>
		/// Materials are duplicated before scaling and activation, the scale comes from the model
		/// bounds, and Ready is set last.
		/// </summary>
		private void InitPreviewModel()
		{
			previewChara.modelObject.DuplicateMaterial();
			float scale = CalcPreviewModelBoundsScale();
			characterLoadAndGesture.SetCharacterScale(scale);
			characterLoadAndGesture.ActiveCharacter(previewChara);
			characterLoadAndGesture.InitCurrentModel();
			characterLoadAndGesture.SetModelGestureEnabled(true);
			LocatePreviewModel();
			previewModelState = RideMenuMain.PreviewModelState.Ready;
		}

		/// <summary>
		/// The box starts as default(Bounds), a zero-size box at the origin, and grows to hold
		/// every shape's renderer bounds. The result is the smaller of the scale that fits
		/// previewModelViewSize and the layout cap. For example, a fit of 0.5 gives 0.5 under a cap
		/// of 0.7, and a fit of 0.9 gives 0.7.
		/// </summary>
		private float CalcPreviewModelBoundsScale()
		{
			Bounds bounds = default(Bounds);
			for (int i = 0; i < previewChara.modelObject.GetShapeCount(); i++)
			{
				Shape shape = previewChara.modelObject.GetShape(i);
				Renderer renderer = shape.GetRenderer();
				bounds.Encapsulate(renderer.bounds);
			}
			Vector3 localSize = Quaternion.AngleAxis(previewChara.Rotation.z, Vector3.forward) * bounds.extents;
			localSize = Vector3.Max(localSize, bounds.extents);
			float result;
			RectTransformExtension.ScreenToWorldScale(uiCanvas.canvasTransform, uiCanvas.getWorldCamera(), localSize, previewModelViewSize, out result);
			if (result < previewModelScale)
			{
				return result;
			}
			return previewModelScale;
		}

		private void OnDragPreviewModel(LegacyUIGestureRecognizer sender, LegacyUIDragEvent e)
		{
			if (Character.IsNullOrDestroy(previewChara) || !previewChara.IsModelReady())
			{
				return;
			}
			AddRotationPreviewModel(e.delta);
			RotatePreviewModel();
		}

		/// <summary>
		/// Vertical drag changes pitch, clamped to -30..0, and horizontal drag turns yaw the
		/// opposite way. From (-15, 210), a delta of (40, 20) gives pitch -15 + 5 = -10 and yaw 210
		/// - 10 = 200.
		/// </summary>
		private void AddRotationPreviewModel(Vector2 delta)
		{
			previewModelRotation.x = Mathf.Clamp(previewModelRotation.x + delta.y * RideMenuMain.PreviewModelRotationSensitivity, -30f, 0f);
			previewModelRotation.y -= delta.x * RideMenuMain.PreviewModelRotationSensitivity;
		}

		/// <summary>
		/// The product is pitch times yaw, so yaw about the up axis applies first and pitch about
		/// the right axis second.
		/// </summary>
		private void RotatePreviewModel()
		{
			Quaternion quaternion = Quaternion.AngleAxis(previewModelRotation.y, Vector3.up);
			Quaternion quaternion2 = Quaternion.AngleAxis(previewModelRotation.x, Vector3.right);
			previewChara.Rotation = quaternion2 * quaternion;
		}

		/// <summary>
		/// The position is the info panel's position plus the layout offset plus the canvas width,
		/// truncated to whole units. With the info panel at (-300, 100), a width of 1280 and the
		/// normal offset (-112, 48), the result is (868, 148). The stored rotation is reapplied
		/// after resizing.
		/// </summary>
		private void LocatePreviewModel()
		{
			Vector2 position = uiMenu.uiRideInfo.GetPosition();
			int width = uiCanvas.getCoords().getWidth();
			Vector2 vector = new Vector2((int)(position.x + previewModelPosition.x + width), (int)(position.y + previewModelPosition.y));
			characterLoadAndGesture.Resize();
			characterLoadAndGesture.SetCharacterPositionOnCanvas(vector.x, vector.y);
			RotatePreviewModel();
		}

		public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet)
		{
			currentState.OnRecvInventoryUpdateEvent(packet);
		}

		public void OnRecvCharacterRideEvent(CharacterRideEvent packet)
		{
			// A reply that carries the rides held replaces them before the view rebuilds its list.
			context.userData.rideList.FromPacket(packet);
			// A list reply ends the Load wait, the ride operations are handed to the active
			// sub-state, and other codes are dropped.
			switch (packet.Operation)
			{
			case CharacterRideOperationCode.GetCharacterList:
				OnRecvCharacterRideList(packet);
				break;
			case CharacterRideOperationCode.StartRiding:
			case CharacterRideOperationCode.OpenRideCharacter:
			case CharacterRideOperationCode.LimitBreak:
			case CharacterRideOperationCode.OpenLookRideCharacter:
			case CharacterRideOperationCode.SetLookRideCharacter:
			case CharacterRideOperationCode.SetActive:
				currentState.OnRecvCharacterRideEvent(packet);
				break;
			}
		}

		/// <summary>
		/// Hides the connecting icon shown in Load and starts Init.
		/// </summary>
		private void OnRecvCharacterRideList(CharacterRideEvent packet)
		{
			context.userData.rideList.FromPacket(packet);
			context.fieldContext.connectingIcon.Hide();
			TransitionState(RideMenuMain.StateId.Init);
		}

		private bool IsInitAnimationSidePanel()
		{
			return false;
		}

		private bool StateUpdateSidePanel()
		{
			return true;
		}

		/// <summary>
		/// True while any of the three panels is still animating, which holds StateRelease back.
		/// </summary>
		private bool IsReleaseAnimationSidePanel()
		{
			return uiMenu.uiRideList.IsAnimation() || uiMenu.uiRideSkinList.IsAnimation() || uiMenu.uiRideInfo.IsAnimation();
		}

		private void StateReleaseSidePanel()
		{
			context.fieldContext.uiField.uiImproveSidePanel.TotalizedEnableStatedChanged(!transitionWebShop);
		}

		private void ReleaseSidePanel()
		{
			if (uiMoneyHeader != null)
			{
				uiMoneyHeader.Destroy();
				uiMoneyHeader = null;
			}
		}

		/// <summary>
		/// Pushes a non-root panel with buttons tagged 1 to 3 and selects Ride. The panel and the
		/// money header stay disabled until CreateRootMenu runs in Init.
		/// </summary>
		private void PreCreateRootMenu()
		{
			SidePanelData sidePanelData = new SidePanelData(this);
			sidePanelData.SetIsRoot(false);
			sidePanelData.PushButtonData(1, SideMenuIcon.General, context.messageResource.rideMessage.GetMessage(2));
			sidePanelData.PushButtonData(2, SideMenuIcon.General, context.messageResource.rideMessage.GetMessage(3));
			sidePanelData.PushButtonData(3, SideMenuIcon.General, context.messageResource.rideMessage.GetMessage(4));
			var uiCurrentSidePanel = context.fieldContext.uiField.uiImproveSidePanel.PushPanel(sidePanelData);
			uiCurrentSidePanel.SelectButton(1);
			context.fieldContext.uiField.uiImproveSidePanel.GetCurrentSidePanel().SetEnableControl(false);

			var uiCanvas = UICanvasManager.getInstance().getCanvas(26);
			uiMoneyHeader = new UIMoneyHeader(uiCanvas.canvasTransform, uiCreator, context.userData.inventory);
			uiMoneyHeader.SetEnableControl(false);
		}

		private void CreateRootMenu()
		{
			context.fieldContext.uiField.uiImproveSidePanel.GetCurrentSidePanel().SetEnableControl(true);
			uiMoneyHeader.SetEnableControl(true);
		}

		private void SelectMenuSidePanel(RideMenuMain.MenuType newMenuType)
		{
		}

		private void BackRootMenuSidePanel()
		{
			context.fieldContext.uiField.uiImproveSidePanel.PopPanel();
		}

		/// <summary>
		/// The coordinates are not used; only the money header reacts to the new size.
		/// </summary>
		private void LocateObjectsSidePanel(float leftX, float topY)
		{
			uiMoneyHeader.CalledChangedScreenSize();
		}

		private void SetEnableControlSidePanel(bool enable)
		{
			context.fieldContext.uiField.uiImproveSidePanel.TotalizedEnableStatedChanged(enable);
			uiMoneyHeader.TotalizedEnableStatedChanged(enable);
		}

		/// <summary>
		/// Ignored outside Update and when the tapped menu is already shown. The side panel
		/// highlight moves only after SelectMenu has switched the sub-state.
		/// </summary>
		public void OnPointerUpMenuButton(ImproveUISidePanel uiSidePanel, int tag)
		{
			if (stateId != RideMenuMain.StateId.Update)
			{
				return;
			}
			RideMenuMain.MenuType menuType = (RideMenuMain.MenuType)tag;
			if (menuType == this.menuType)
			{
				return;
			}
			SelectMenu(menuType);
			uiSidePanel.SelectButton(tag);
		}

		/// <summary>
		/// Ignored outside Update, so a back press while loading or closing does nothing.
		/// </summary>
		public void OnPointerUpMenuBackButton(bool close)
		{
			if (stateId != RideMenuMain.StateId.Update)
			{
				return;
			}
			BackRootMenu();
		}
	}
}
