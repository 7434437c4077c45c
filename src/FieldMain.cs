namespace Briletro
{
	/// <summary>
	/// The field scene that runs after login.
	///
	/// Starting it (the title flow does this once the player has logged in):
	///   FieldMain field = new FieldMain(fieldContext);   // fieldContext.sendBuffer on the logged-in connection
	///   field.Start();                                   // builds the field's UI and starts walking
	///   then run it as the current IScene: Update each frame until IsFinished, then Destroy.
	/// Start fills in what the context does not hold yet (message tables, characters, the field UI).
	///
	/// Its state is a FieldState. Walking (WalkNormal) is where the player may open a menu: each
	/// sceneDirector.Transition*Mode call enters the mode of that menu and starts the screen (IScene)
	/// that the mode hosts; the field then updates the screen until it is finished, destroys it and
	/// goes back to walking. A mode is entered only while the field UI may be operated
	/// (IsUIFieldControlEnabled): walking, or the system menu, whose items lead on to other modes.
	/// </summary>
	public class FieldMain : IScene
	{
		public FieldContext fieldContext;

		/// <summary>
		/// Enters the modes (Transition*Mode) and starts the screens they host.
		/// </summary>
		public FieldSceneDirector sceneDirector;

		/// <summary>
		/// The players of the field's own scripts and tutorials.
		/// </summary>
		public FieldSceneList sceneList;

		public FieldResource fieldResource;

		private FieldState _state = FieldState.None;
		//! The screen that the current mode hosts, or null.
		private IScene _modeScene;
		private bool _finished;

		public FieldMain(FieldContext fieldContext)
		{
			this.fieldContext = fieldContext;
			sceneDirector = new FieldSceneDirector(this);
			sceneList = new FieldSceneList();
			fieldResource = new FieldResource();
		}

		/// <summary>
		/// Builds what the field needs and starts walking.
		/// </summary>
		public void Start()
		{
			if (fieldContext.messageResource == null)
			{
				fieldContext.messageResource = new FieldMessageResource();
			}
			if (fieldContext.characterManager == null)
			{
				fieldContext.characterManager = new CharacterManager();
			}
			fieldResource.Load();
			_state = FieldState.WalkStart;
		}

		public FieldState GetState()
		{
			return _state;
		}

		/// <summary>
		/// The screen the current mode hosts, or null while walking.
		/// </summary>
		public IScene GetModeScene()
		{
			return _modeScene;
		}

		/// <summary>
		/// Whether the player may operate the field's UI now: while walking, and in the system menu.
		/// </summary>
		public bool IsUIFieldControlEnabled()
		{
			return _state == FieldState.WalkNormal || _state == FieldState.SystemMenuMode;
		}

		/// <summary>
		/// Enters a mode that hosts scene (already started by the caller; null for a mode without a
		/// screen). Refused (false) unless the field UI may be operated. A screen that the system
		/// menu hosted gives way to the new one.
		/// </summary>
		public bool ChangeMode(FieldState mode, IScene scene)
		{
			if (!IsUIFieldControlEnabled())
			{
				if (scene != null)
				{
					scene.Destroy();
				}
				return false;
			}
			if (_modeScene != null)
			{
				_modeScene.Destroy();
			}
			_state = mode;
			_modeScene = scene;
			return true;
		}

		/// <summary>
		/// Leaves the current mode: its screen is destroyed and the field walks again.
		/// </summary>
		public void ReturnToWalk()
		{
			if (_modeScene != null)
			{
				IScene scene = _modeScene;
				_modeScene = null;
				scene.Destroy();
			}
			_state = FieldState.WalkStart;
		}

		public void Update()
		{
			switch (_state)
			{
			case FieldState.None:
				break;
			case FieldState.WalkStart:
				_state = FieldState.WalkNormal;
				break;
			case FieldState.WalkNormal:
				break;
			default:
				UpdateMode();
				break;
			}
		}

		/// <summary>
		/// Runs the hosted screen until it is finished, then goes back to walking. A mode without a
		/// screen is left at once.
		/// </summary>
		private void UpdateMode()
		{
			if (_modeScene == null)
			{
				ReturnToWalk();
				return;
			}
			_modeScene.Update();
			if (_modeScene != null && _modeScene.IsFinished())
			{
				ReturnToWalk();
			}
		}

		public bool IsFinished()
		{
			return _finished;
		}

		/// <summary>
		/// Ends the field scene (logout, back to the title); IsFinished answers true from now on.
		/// </summary>
		public void Finish()
		{
			_finished = true;
		}

		public void Destroy()
		{
			if (_modeScene != null)
			{
				_modeScene.Destroy();
				_modeScene = null;
			}
			fieldResource.Unload();
			_state = FieldState.Release;
		}

		public void TransitionScreenshotMode(ScreenshotType type)
		{
			sceneDirector.TransitionScreenshotMode(type);
		}

		/// <summary>
		/// The player's leader on the field, or null before it has entered.
		/// </summary>
		public Character GetLeaderCharacter()
		{
			return fieldContext.characterManager.GetLeaderCharacter();
		}

		/// <summary>
		/// The map change the field has been asked for, run on its next map load.
		/// </summary>
		public enum MapChangeRequest
		{
			None,
			GroupBattleEnter,
			HousingRoom,
		}
		public MapChangeRequest mapChangeRequest;
		public int mapChangeHousingCharacterId;
		public int mapChangeHousingRoomId;
		public int mapChangeHousingPortalId;

		public void MapChangeForGroupBattleEnter()
		{
			mapChangeRequest = MapChangeRequest.GroupBattleEnter;
		}

		public void MapChangeForHousingRoom(int characterId, int roomId, int portalId)
		{
			mapChangeRequest = MapChangeRequest.HousingRoom;
			mapChangeHousingCharacterId = characterId;
			mapChangeHousingRoomId = roomId;
			mapChangeHousingPortalId = portalId;
		}
	

		//--- social: the screenshot screen hides the field's HUD while the picture is taken ---

		public void OnSuspendScreenShot()
		{
			UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD).canvasTransform.gameObject.SetActive(false);
		}

		public void OnResumeScreenShot()
		{
			UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD).canvasTransform.gameObject.SetActive(true);
		}
	}
}
