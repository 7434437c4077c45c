namespace Briletro
{
	/// <summary>
	/// The field's own UI (FieldContext.uiField): the side panel with the main menu
	/// (uiImproveSidePanel), and the shop banner beside it. The field
	/// builds it at its start and tells it when a screen covers the field (SetFullScreen).
	/// </summary>
	public class UIField : UIControllable
	{
		public ImproveUISidePanelController uiImproveSidePanel;
		public UIShopBanner uiShopBanner;

		private LegacyUICreator _uiCreator;
		private FieldResource _fieldResource;
		private bool _fullScreen;

		public UIField(UICanvas uiCanvas, LegacyUICreator uiCreator, FieldResource fieldResource) : base(uiCanvas)
		{
			_uiCreator = uiCreator;
			_fieldResource = fieldResource;
		}

		protected override void createObjects()
		{
			UICanvas menuCanvas = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.UIFIELDMENU);
			uiImproveSidePanel = new ImproveUISidePanelController(menuCanvas, _uiCreator);
			uiShopBanner = new UIShopBanner(menuCanvas, _uiCreator);
		}

		protected override void destroyObjects()
		{
			uiImproveSidePanel.Destroy();
			uiShopBanner.Destroy();
		}

		protected override void showObjects(bool visible)
		{
			uiImproveSidePanel.SetActive(visible);
		}

		protected override void updateNormal()
		{
			uiImproveSidePanel.Update();
		}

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
