namespace Briletro
{
	/// <summary>
	/// The field's own UI (FieldContext.uiField): the side panel with the main menu
	/// (uiImproveSidePanel), the shop banner beside it and the
	/// system menu's side panel (UIField.SidePanel.cs). The field
	/// builds it at its start and tells it when a screen covers the field (SetFullScreen).
	/// </summary>
	public partial class UIField : UIControllable
	{
		public ImproveUISidePanelController uiImproveSidePanel;
		public UIShopBanner uiShopBanner;

		private LegacyUICreator _uiCreator;
		private FieldMain _field;
		private FieldMessageResource _message;
		private bool _fullScreen;

		public UIField(UICanvas uiCanvas, LegacyUICreator uiCreator, FieldMain field) : base(uiCanvas)
		{
			_uiCreator = uiCreator;
			_field = field;
			_message = field.fieldContext.messageResource;
		}

		protected override void createObjects()
		{
			UICanvas menuCanvas = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.UIFIELDMENU);
			uiImproveSidePanel = new ImproveUISidePanelController(menuCanvas, _uiCreator);
			uiShopBanner = new UIShopBanner(menuCanvas, _uiCreator);
			CreateSidePanel();
			CreateRideHarvestIcon();
			CreateTargetMenu();
		}

		protected override void destroyObjects()
		{
			uiImproveSidePanel.Destroy();
			uiShopBanner.Destroy();
			uiRideHarvestIcon.Destroy();
		}

		protected override void showObjects(bool visible)
		{
			uiImproveSidePanel.SetActive(visible);
		}

		protected override void updateNormal()
		{
			uiImproveSidePanel.Update();
			uiRideHarvestIcon.Update();
			uiTargetMenu.checkAddAndRemoveCharacter();
		}

		//! Builds the system menu's side panel where it is in the build (UIField.SidePanel.cs).
		partial void CreateSidePanel();

		/// <summary>
		/// Whether a screen covers the whole field now; the field's own icons stay hidden meanwhile.
		/// </summary>
		public bool IsFullScreen()
		{
			return _fullScreen;
		}

		public void SetFullScreen(bool fullScreen)
		{
			_fullScreen = fullScreen;
		}
	}
}
