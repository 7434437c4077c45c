namespace Briletro
{
	/// <summary>
	/// The player logged in inside the house: the room came with the login, on the field's first
	/// frame, before the field may enter a mode. At the end of each frame (a post-update of
	/// GameMain) it asks the field for the housing mode (sceneDirector.TransitionHousingEditMode)
	/// until the field takes it.
	/// </summary>
	public class HousingLoginEntrance : IPostUpdateable
	{
		FieldSceneDirector _sceneDirector;

		public HousingLoginEntrance(FieldSceneDirector sceneDirector)
		{
			_sceneDirector = sceneDirector;
			GameMain.Instance.AddPostUpdatable(this);
		}

		public bool IsDone { get; private set; }

		public void PostUpdate()
		{
			if (_sceneDirector.TransitionHousingEditMode())
			{
				IsDone = true;
				GameMain.Instance.RemovePostUpdatable(this);
			}
		}
	}
}
