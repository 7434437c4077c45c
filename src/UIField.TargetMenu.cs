namespace Briletro
{
	/// <summary>
	/// The target menu of the field's UI (UIFieldTargetMenu): the characters and action points near
	/// the leader, the nearest named; choosing it acts on that target. The field's UI keeps its list
	/// up to date each frame.
	/// </summary>
	public partial class UIField
	{
		public UIFieldTargetMenu uiTargetMenu;

		private void CreateTargetMenu()
		{
			FieldContext context = _field.fieldContext;
			uiTargetMenu = new UIFieldTargetMenu(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD_SELECT_LIST), context.actionPointManager, context.questManager, context.characterManager, _field, _message.fieldMessage);
			addOptionalUIAndInstantiate(uiTargetMenu);
		}
	}
}
