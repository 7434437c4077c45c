namespace Briletro
{
	/// <summary>
	/// The field scene that runs after login.
	///
	/// Starting it (the title flow does this once the player has logged in):
	///   FieldMain field = new FieldMain(fieldContext);   // fieldContext.sendBuffer on the logged-in connection
	///   field.Start(networkClient);                      // the logged-in connection: builds the field's UI, starts walking
	///   then run it as the current IScene: Update each frame until IsFinished, then Destroy.
	/// Start fills in what the context does not hold yet (message tables, characters, the field UI).
	///
	/// Its state is a FieldState. Walking (WalkNormal) is where the player may open a menu: each
	/// sceneDirector.Transition*Mode call enters the mode of that menu and starts the screen (IScene)
	/// that the mode hosts; the field then updates the screen until it is finished, destroys it and
	/// goes back to walking. A mode is entered only while the field UI may be operated
	/// (IsUIFieldControlEnabled): walking, or the system menu, whose items lead on to other modes.
	/// </summary>
	public partial class FieldMain : IScene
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

		/// <summary>
		/// The field's side of the connection: hands the server's events to the hosted screen and
		/// to the receivers added to it.
		/// </summary>
		public FieldNetwork netField;

		/// <summary>
		/// The player's matching, started and given up by matching triggers.
		/// </summary>
		public MatchingInfo matchingInfo;

		//! The partner's reactions to what the player does (the target menu, the trade menu).
		public PartnerAction partnerAction;

		//! The main menu of the side panel, open while the field runs.
		private ImproveSidePanelMainMenu _sideMainMenu;

		private FieldState _state = FieldState.None;
		//! The screen that the current mode hosts, or null.
		private IScene _modeScene;
		//! The field's menu title, shown (with its back button) by a mode whose screen is not written yet.
		private UIFieldMenuTitle _uiMenuTitle;
		//! SystemMenuMode is hosted by the system menu's side panel (FieldMain.SystemMenu.cs), which leaves it.
		private bool _sidePanelHosted;
		private bool _finished;

		public FieldMain(FieldContext fieldContext)
		{
			this.fieldContext = fieldContext;
			sceneDirector = new FieldSceneDirector(this);
			sceneList = new FieldSceneList();
			fieldResource = new FieldResource();
		}

		/// <summary>
		/// Builds what the field needs and starts walking, without a connection.
		/// </summary>
		public void Start()
		{
			Start(null);
		}

		/// <summary>
		/// Builds what the field needs and starts walking; the server's events come in through
		/// networkClient.
		/// </summary>
		public void Start(NetworkClient networkClient)
		{
			netField = new FieldNetwork(networkClient);
			matchingInfo = new MatchingInfo(fieldContext);
			netField.AddReceiver(matchingInfo);
			netField.AddReceiver(sceneDirector);	// shop: the surprise presents the server announces
			FieldScriptCommands.field = this;	// screens: the field its scripts act on
			if (fieldContext.messageResource == null)
			{
				fieldContext.messageResource = new FieldMessageResource();
			}
			if (fieldContext.characterManager == null)
			{
				fieldContext.characterManager = new CharacterManager();
			}
			partnerAction = new PartnerAction(fieldContext.characterManager);
			if (fieldContext.questManager == null)
			{
				fieldContext.questManager = new QuestManager(fieldContext.sendBuffer);
			}
			if (GetLeaderCharacter() == null)
			{
				AddLeader();
			}
			fieldResource.Load();

			LegacyUICreator uiCreator = new LegacyUICreator();
			fieldContext.uiField = new UIField(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD), uiCreator, this);
			UIGlobal.uiManager.instantiateAndAdd(fieldContext.uiField);
			_sideMainMenu = new ImproveSidePanelMainMenu(this, fieldContext.uiField, fieldContext.messageResource);
			_sideMainMenu.Open(fieldContext.uiField.uiImproveSidePanel);
			CreateTouchPanel();
			StartPresence();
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
		/// Enters a mode that hosts scene (already started by the caller). Refused (false) unless the
		/// field UI may be operated. A screen that the system menu hosted gives way to the new one.
		/// A mode whose screen is not written yet (scene null) shows the field's menu title with the
		/// mode's name; its back button leaves the mode.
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
			DestroyMenuTitle();
			_state = mode;
			_modeScene = scene;
			fieldContext.uiField.SetFullScreen(mode != FieldState.SystemMenuMode);
			_sidePanelHosted = false;
			if (mode == FieldState.SystemMenuMode)
			{
				OpenSystemMenu(ref _sidePanelHosted);
			}
			if (scene == null && !_sidePanelHosted)
			{
				_uiMenuTitle = new UIFieldMenuTitle(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.UIFIELDMENU));
				UIGlobal.uiManager.instantiateAndAdd(_uiMenuTitle);
				_uiMenuTitle.setClosingButton(true);
				_uiMenuTitle.setText(mode.ToString());
			}
			return true;
		}

		/// <summary>
		/// Leaves the current mode: its screen is destroyed and the field walks again.
		/// </summary>
		public void ReturnToWalk()
		{
			DestroyMenuTitle();
			_sidePanelHosted = false;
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
			if (netField != null)
			{
				netField.Update(_modeScene);
			}
			UpdatePresence();
			UpdateLeaderInput();
			UpdateWorld();
			switch (_state)
			{
			case FieldState.None:
				break;
			case FieldState.WalkStart:
				// Back on the field: its UI may be operated again.
				fieldContext.uiField.SetFullScreen(false);
				fieldContext.uiField.uiImproveSidePanel.TotalizedEnableStatedChanged(true);
				_state = FieldState.WalkNormal;
				break;
			case FieldState.WalkNormal:
				break;
			default:
				UpdateMode();
				break;
			}
		}

		//! Opens the system menu's side panel where it is in the build (FieldMain.SystemMenu.cs).
		partial void OpenSystemMenu(ref bool opened);

		private void DestroyMenuTitle()
		{
			if (_uiMenuTitle != null)
			{
				_uiMenuTitle.setDestroyImmediately();
				_uiMenuTitle = null;
			}
		}

		/// <summary>
		/// Runs the hosted screen until it is finished, then goes back to walking. A mode without a
		/// screen is left by the menu title's back button.
		/// </summary>
		private void UpdateMode()
		{
			if (_modeScene == null)
			{
				if (_sidePanelHosted)
				{
					return;
				}
				if (_uiMenuTitle == null || _uiMenuTitle.getPushedBackButton())
				{
					ReturnToWalk();
				}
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
			DestroyMenuTitle();
			DestroyTouchPanel();
			emotionController.Destroy();
			if (_modeScene != null)
			{
				_modeScene.Destroy();
				_modeScene = null;
			}
			if (fieldContext.uiField != null)
			{
				fieldContext.uiField.setDestroyImmediately();
				fieldContext.uiField = null;
			}
			fieldResource.Unload();
			_state = FieldState.Release;
		}

		public void TransitionScreenshotMode(ScreenshotType type)
		{
			sceneDirector.TransitionScreenshotMode(type);
		}

		/// <summary>
		/// Talks to the character: ActorMode runs its activation script (sceneList.actorScriptPlayer)
		/// and the field walks again when the script has ended.
		/// </summary>
		public bool TransitionActorMode(Character character)
		{
			if (!ChangeMode(FieldState.ActorMode, new ActorModeScene(sceneList.actorScriptPlayer)))
			{
				return false;
			}
			sceneList.actorScriptPlayer.Start(character);
			return true;
		}

		/// <summary>
		/// What ActorMode hosts: the actor script player, which the scene list updates each frame;
		/// the mode is over when its script has ended.
		/// </summary>
		private class ActorModeScene : IScene
		{
			private ActorScriptPlayer _player;

			public ActorModeScene(ActorScriptPlayer player)
			{
				_player = player;
			}

			public void Update()
			{
			}

			public bool IsFinished()
			{
				return !_player.IsRun();
			}

			public void Destroy()
			{
				_player.Destroy();
			}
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

		// ---- the map, its triggers and scripts (world helper) ----

		public MapManager mapManager = MapManager.GetInstance();

		public MapScriptPlayer mapScriptPlayer = new MapScriptPlayer();

		/// <summary>
		/// Makes mapId the field's map: its record, its script, and its map triggers, which run
		/// the map script's TriggerIn with their id when the leader steps in.
		/// </summary>
		public void LoadMap(int mapId)
		{
			mapManager.Load(mapId, GlobalData.masterDatas.masterMapData);
			mapScriptPlayer.Load(mapId);
			fieldContext.mapObjectResource.Load(mapId, GlobalData.masterDatas);
			pvpManager.Load(mapManager);
			wayPointManager.LoadFile(mapId.ToString());
			LoadMapWalls(mapId);
			foreach (MapTriggerData data in fieldContext.mapObjectResource.masterTriggerData.records)
			{
				if (data.triggerType != MapTriggerType.Map)
				{
					continue;
				}
				MapTrigger trigger = new MapTrigger(mapScriptPlayer);
				trigger.SetTriggerId(data.id);
				trigger.SetPosition(data.position);
				trigger.SetRotation(UnityEngine.Quaternion.AngleAxis(data.rotationY, UnityEngine.Vector3.up));
				trigger.SetRadius(data.radius);
				fieldContext.triggerManager.Add(trigger);
			}
			LoadTreasureHuntPoints();
			LoadDropChestPoints();
		}

		/// <summary>
		/// Each frame: the characters move, the scripts run, and while walking the leader's
		/// place is checked against the triggers.
		/// </summary>
		private void UpdateWorld()
		{
			CharacterManager characterManager = fieldContext.characterManager;
			if (characterManager != null)
			{
				characterManager.Update(UnityEngine.Time.deltaTime);
				UpdateEmotionAndPvP(characterManager);
				if (_state == FieldState.WalkNormal)
				{
					fieldContext.triggerManager.Update(characterManager.GetLeaderCharacter());
				}
			}
			mapScriptPlayer.Update();
			sceneList.Update();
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
	

		//--- social: friend talk ---

		/// <summary>
		/// Sets the friend's unread message count (the talk window sets 0 once it shows them).
		/// </summary>
		public void UpdateFriendUnreadMsg(int friendId, int unreadNum)
		{
			GlobalData.userData.friendListData.UpdateUnreadMsgNum(friendId, unreadNum);
		}
	}

	// ---- walking and presence (title helper) ----
	public partial class FieldMain
	{
		public NetworkControllerForWalk netWalk;
		public NetworkControllerForDealing netDealing;
		public NetworkControllerForDuel netDuel;
		public NetworkControllerForBondInvite netBondInvite;
		private FieldNetworkBondInviteUpdater _bondInviteUpdater;
		//! 他のキャラクタに付いて歩くキャラクタ(入場者のparentObjectId)の頭脳.
		private System.Collections.Generic.Dictionary<Character, ServerFollowCharacterBrain> _followBrains = new System.Collections.Generic.Dictionary<Character, ServerFollowCharacterBrain>();

		/// <summary>
		/// The controllers of the others on the field: walking (its own queue, popped each frame),
		/// trading and duels (their events handed to them by netField), bond invites (drained by
		/// the updater into the field's receiver).
		/// </summary>
		private void StartPresence()
		{
			netWalk = new NetworkControllerForWalk(fieldContext.sendBuffer);
			netDealing = new NetworkControllerForDealing(fieldContext.sendBuffer);
			netDuel = new NetworkControllerForDuel();
			netBondInvite = new NetworkControllerForBondInvite();
			netField.walkReceiveBuffer = netWalk.receiveBuffer;
			netField.AddReceiver(netDealing);
			netField.AddReceiver(netDuel);
			_bondInviteUpdater = new FieldNetworkBondInviteUpdater(this, new FieldNetworkReceiver(this));
		}

		/// <summary>
		/// Each frame: entrants come onto the field as characters (a follower with its brain),
		/// leavers go, movers walk to their new place; the leader's own moves are sent; a bond
		/// invite opens BondAcceptInviteMode while the field may be operated.
		/// </summary>
		private void UpdatePresence()
		{
			if (netWalk == null)
			{
				return;
			}
			_bondInviteUpdater.Update();
			CharacterManager characterManager = fieldContext.characterManager;
			bool popped = true;
			while (popped)
			{
				popped = false;
				EntrantCharacter entrant = netWalk.PopEntrantEventForField();
				if (entrant != null)
				{
					popped = true;
					AddEntrant(entrant);
				}
				FieldLeavingEvent leaving = netWalk.PopFieldLeavingEvent();
				if (leaving != null)
				{
					popped = true;
					Character character = characterManager.GetUserById(leaving.objectId);
					if (character != null)
					{
						_followBrains.Remove(character);
						characterManager.RemoveCharacter(character);
					}
				}
				MoveEvent move = netWalk.PopMoveEvent();
				if (move != null)
				{
					popped = true;
					Character character = characterManager.GetUserById(move.objectId);
					if (character != null && move.position != null)
					{
						character.InputNextStatus(new UnityEngine.Vector3(move.position.x, move.position.y, move.position.z), UnityEngine.Quaternion.Euler(0f, move.rotationY, 0f));
						character.SetNextMotion(CharacterMotionStateType.Walk);
					}
				}
				// The battle flags only update the entrants kept for a resume; field changes have
				// no handler here.
				popped |= netWalk.PopEntrantBattleChangedEvent() != null;
				popped |= netWalk.PopAbleToEnterBattleEvent() != null;
				popped |= netWalk.PopReplaceFieldEvent() != null;
				popped |= netWalk.PopExitFieldEvent() != null;
			}
			foreach (ServerFollowCharacterBrain brain in new System.Collections.Generic.List<ServerFollowCharacterBrain>(_followBrains.Values))
			{
				brain.Update(UnityEngine.Time.deltaTime);
			}

			// A field started without a connection (no sendBuffer) sends nothing.
			Character leader = GetLeaderCharacter();
			if (leader != null && _state == FieldState.WalkNormal && fieldContext.sendBuffer != null)
			{
				netWalk.SendMove(leader.Position, leader.Rotation.eulerAngles.y, default(MoveInterpolation));
			}
			netDealing.update();

			// The invite is read only when its mode can be entered, so it waits out another screen.
			if (IsUIFieldControlEnabled() && netBondInvite.isInvited())
			{
				FieldBondAcceptInviteScene scene = new FieldBondAcceptInviteScene();
				scene.Start(fieldContext, netBondInvite);
				ChangeMode(FieldState.BondAcceptInviteMode, scene);
			}
		}

		/// <summary>
		/// The player's own leader (the save's leader, or an unnamed one before the save knows it)
		/// stands on the field from its start.
		/// </summary>
		private void AddLeader()
		{
			CharacterData data = GlobalData.saveData.GetLeader();
			Character leader = new Character(data != null ? data.name : string.Empty);
			leader.NetworkId = data != null ? data.id : 0;
			leader.IsMy = true;
			leader.IsLeader = true;
			fieldContext.characterManager.AddCharacter(leader);
		}

		private void AddEntrant(EntrantCharacter entrant)
		{
			CharacterManager characterManager = fieldContext.characterManager;
			Character character = characterManager.GetUserById(entrant.objectId);
			if (character == null)
			{
				character = new Character(entrant.name);
				character.NetworkId = entrant.objectId;
				characterManager.AddCharacter(character);
			}
			character.Position = entrant.position;
			character.Rotation = UnityEngine.Quaternion.Euler(0f, entrant.rotationY, 0f);
			character.parentCharacterId = entrant.parentObjectId;
			// From the server: other players and enemies, whom the target menu may name.
			character.IsEnemy = entrant.avatarType == EntrantAvatarType.Enemy;
			character.IsUser = !character.IsEnemy;
			character.level = entrant.level;
			character.talkEnabled = true;
			if (entrant.parentObjectId != 0 && !_followBrains.ContainsKey(character))
			{
				ServerFollowCharacterBrain brain = new ServerFollowCharacterBrain();
				brain.Start(character, characterManager);
				_followBrains.Add(character, brain);
			}
		}
	}

	//--- treasure: the map's treasure hunt points ---
	public partial class FieldMain
	{
		/// <summary>
		/// The map's Activation triggers are its treasure hunt points, each under its trigger's id
		/// (TreasureHuntRewardMain takes the point and that trigger away once its treasure is
		/// taken). Activating one (the target menu's entry) trades the hunt's map for the treasure.
		/// </summary>
		private void LoadTreasureHuntPoints()
		{
			fieldContext.actionPointManager.treasureHunts.Clear();
			foreach (MapTriggerData data in fieldContext.mapObjectResource.masterTriggerData.records)
			{
				if (data.triggerType != MapTriggerType.Activation)
				{
					continue;
				}
				UnityEngine.Vector3 position = data.position;
				fieldContext.actionPointManager.CreateTreasureHunt(data.id, ref position, data.rotationY, fieldContext.messageResource.treasureHuntMessage.GetMessage(1001), point => sceneDirector.TransitionTreasureHuntRewardMode(point));
			}
		}
	}

	// ---- models: emotions, chat lines with commands, the duel area ----
	public partial class FieldMain
	{
		//! エモーション (the scripts of the emotions the characters play)
		public EmotionController emotionController = new EmotionController();

		private PvPManager _pvpManager;

		//! 決闘エリア (its flags are loaded with each map)
		public PvPManager pvpManager
		{
			get
			{
				if (_pvpManager == null)
				{
					_pvpManager = new PvPManager(fieldContext);
				}
				return _pvpManager;
			}
		}

		/// <summary>
		/// Each frame: the emotion scripts run on, and a duel's win motion is played when it can be.
		/// </summary>
		private void UpdateEmotionAndPvP(CharacterManager characterManager)
		{
			Character leader = characterManager.GetLeaderCharacter();
			LoadLeaderModel(leader);
			_modelLoader.Update();
			FollowLeader(characterManager, leader);
			emotionController.Update(UnityEngine.Time.deltaTime, characterManager);
			if (_pvpManager != null && _pvpManager.NeedsUpdate() && GetLeaderCharacter() != null)
			{
				_pvpManager.Update(this);
			}
		}

		//! マップの経路 (system/waypoint/<mapId>.bin, loaded with each map)
		public WayPointManager wayPointManager = new WayPointManager();

		/// <summary>
		/// The player's other party members follow the leader (CharacterTraceDecision): straight
		/// while nothing stands between, else along the route the map's waypoints give.
		/// </summary>
		private void FollowLeader(CharacterManager characterManager, Character leader)
		{
			if (Character.IsNullOrDestroy(leader))
			{
				return;
			}
			for (int i = 0; i < characterManager.GetCharacterCount(); i++)
			{
				Character character = characterManager.GetCharacterByIndex(i);
				if (character != leader && character.IsMy && character.moveDecision == null && !Character.IsNullOrDestroy(character))
				{
					character.moveDecision = new CharacterTraceDecision(character, leader, CharacterTraceDecision.trackLength, wayPointManager, mapManager);
				}
			}
		}

		//! モデルを読み始めたキャラクター (the leader's model is asked for once)
		private Character _modelRequested;
		//! フィールドのキャラクターのモデルを読む (apart from the menus' loader, fieldContext.characterLoader)
		private CharacterLoader _modelLoader = new CharacterLoader();

		/// <summary>
		/// The player's leader is loaded as a human through the field's own character loader
		/// (LoadHumanCommand: the skeleton, the body parts of its look dressed through HumanCustom,
		/// the common motions of its gender): its look is the save's, with the equipment shown.
		/// </summary>
		private void LoadLeaderModel(Character leader)
		{
			if (Character.IsNullOrDestroy(leader) || leader == _modelRequested || leader.IsModelReady())
			{
				return;
			}
			_modelRequested = leader;
			SaveData saveData = GlobalData.saveData;
			CharacterData data = saveData.GetCharacterData(leader.NetworkId);
			if (data != null)
			{
				new UpdateAvatar().UpdateHumanAvatarByCharacter(leader, true, saveData, GlobalData.userData);
			}
			HumanAvatarData avatar = data != null ? data.humanAvatar : new HumanAvatarData();
			leader.avatarData = new CharacterCoordinateAvatarData(leader.NetworkId, avatar, new CoordinateData { humanAvatar = avatar });
			string genderFolder = avatar.gender == GenderType.Female ? "f" : "m";
			_modelLoader.Add(new LoadHumanCommand(leader, avatar, "pc/skeleton", "pc/" + genderFolder, _modelLoader, mapManager, GlobalData.masterDatas, saveData));
		}

		/// <summary>
		/// A chat line said on the field, by name (null: the player's own leader). An emotion's
		/// command ("/..." of the emotion master) makes the speaker play it instead of being a line;
		/// a duel winner's line ("/pvp_win" and its text) shows its text. The line goes to the chat log.
		/// </summary>
		public void AddChatDataForOPC(long msgId, string name, string message, ChatType chatType, bool isStamp, int stampId, float talkTime)
		{
			string pvpWinText = TextUtil.TextCommandAnalysisForPvPWin(message);
			if (pvpWinText != null)
			{
				message = pvpWinText;
			}
			else
			{
				EmotionData emotionData = TextUtil.TextCommandAnalysisForEmotion(message, GlobalData.masterEmotionData);
				if (emotionData != null)
				{
					Character speaker = GetChatSpeaker(name);
					if (!Character.IsNullOrDestroy(speaker))
					{
						emotionController.StartEmotion(speaker, emotionData, GlobalData.masterDatas.masterEmotionScriptData);
					}
					return;
				}
			}
			fieldContext.uiLogWindowController.AddMessage(msgId, message, chatType, ChatCategory.None, isStamp, stampId, talkTime);
		}

		private Character GetChatSpeaker(string name)
		{
			if (name == null)
			{
				return GetLeaderCharacter();
			}
			CharacterManager characterManager = fieldContext.characterManager;
			for (int i = 0; i < characterManager.GetCharacterCount(); i++)
			{
				Character character = characterManager.GetCharacterByIndex(i);
				if (!Character.IsNullOrDestroy(character) && character.GetDisplayName() == name)
				{
					return character;
				}
			}
			return null;
		}
	}

	//--- input: the player's touch panel walks the leader ---
	public partial class FieldMain
	{
		//! The player's input for the leader, fed by the field's touch panel.
		public CharacterInput characterInput = new CharacterInput();

		private LegacyUISettingManagerInLoadingTouchPanel _touchPanel;

		/// <summary>
		/// The touch panel lies over the field canvas, behind the field's UI: a drag begun on its
		/// left half is the leader's stick, on its right half the camera's (CharacterInput).
		/// </summary>
		private void CreateTouchPanel()
		{
			UICanvas canvas = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.FIELD);
			UnityEngine.GameObject panel = new UnityEngine.GameObject("TouchPanel", typeof(UnityEngine.RectTransform));
			panel.transform.SetParent(canvas.canvasTransform, false);
			((UnityEngine.RectTransform)panel.transform).sizeDelta = new UnityEngine.Vector2(canvas.getWidth(), canvas.getHeight());
			_touchPanel = panel.AddComponent<LegacyUISettingManagerInLoadingTouchPanel>();
			_touchPanel.inputController = characterInput;
			fieldContext.canvasOrientation.didChangeNotification += _touchPanel.Resize;
			_touchPanel.Resize(fieldContext.canvasOrientation);
		}

		private void DestroyTouchPanel()
		{
			if (_touchPanel != null)
			{
				fieldContext.canvasOrientation.didChangeNotification -= _touchPanel.Resize;
				UnityEngine.Object.Destroy(_touchPanel.gameObject);
				_touchPanel = null;
			}
		}

		/// <summary>
		/// While the field walks, the player's input is the leader's move decision
		/// (SettingManagerInLoadingInput); in a mode the input is off and the leader is left to it.
		/// </summary>
		private void UpdateLeaderInput()
		{
			Character leader = GetLeaderCharacter();
			if (Character.IsNullOrDestroy(leader))
			{
				return;
			}
			if (_state == FieldState.WalkNormal && leader.moveDecision == null)
			{
				characterInput.SetEnabled(true);
				leader.moveDecision = new SettingManagerInLoadingInput(leader, characterInput);
			}
			else if (_state != FieldState.WalkNormal && leader.moveDecision is SettingManagerInLoadingInput)
			{
				characterInput.SetEnabled(false);
				leader.moveDecision.Finalization();
				leader.moveDecision = null;
			}
		}
	}

	//--- look: the map's walls, what stands between characters ---
	public partial class FieldMain
	{
		//! The present map's walls (map/<mapId>/wall).
		private System.Collections.Generic.List<UnityEngine.GameObject> _mapWalls = new System.Collections.Generic.List<UnityEngine.GameObject>();

		/// <summary>
		/// The present map's walls: boxes on the wall layer (LayerNumber.Wall), which a follower's
		/// trace (CharacterTraceDecision) and the waypoint route (WayPointManager) sphere-cast
		/// against. map/&lt;mapId&gt;/wall: the layout of the map tables, each record its id, centre
		/// and size (3 floats each); none when the map has no table.
		/// </summary>
		private void LoadMapWalls(int mapId)
		{
			foreach (UnityEngine.GameObject wall in _mapWalls)
			{
				UnityEngine.Object.Destroy(wall);
			}
			_mapWalls.Clear();
			UnityEngine.TextAsset asset = UnityEngine.Resources.Load("map/" + mapId + "/wall") as UnityEngine.TextAsset;
			if (asset == null)
			{
				return;
			}
			ByteArrayInputStream stream = new ByteArrayInputStream(asset.bytes);
			stream.ReadInt();
			if (stream.ReadInt() != 1)
			{
				return;
			}
			int count = stream.ReadInt();
			for (int i = 0; i < count; i++)
			{
				UnityEngine.GameObject wall = new UnityEngine.GameObject("wall" + stream.ReadInt());
				wall.layer = LayerNumber.Wall;
				UnityEngine.Vector3 centre;
				UnityEngine.Vector3 size;
				stream.ReadVector3(out centre);
				stream.ReadVector3(out size);
				wall.transform.position = centre;
				wall.AddComponent<UnityEngine.BoxCollider>().size = size;
				_mapWalls.Add(wall);
			}
		}
	}

	//--- chest: the map's chests ---
	public partial class FieldMain
	{
		/// <summary>
		/// The map's ActionPoint triggers are its chests (MapActionPointManager.dropChests), each under
		/// its trigger's id, which is the chest's trade id. Activating one (the target menu's entry)
		/// opens it and asks the server what it holds; the server's TradeEvent enters TradeMenuMode
		/// (FieldSceneDirector.OnRecvTradeEvent), whose はい takes it (DropChestInventory).
		/// </summary>
		private void LoadDropChestPoints()
		{
			fieldContext.actionPointManager.dropChests.Clear();
			foreach (MapTriggerData data in fieldContext.mapObjectResource.masterTriggerData.records)
			{
				if (data.triggerType != MapTriggerType.ActionPoint)
				{
					continue;
				}
				MapActionPoint chest = new MapActionPoint(data.id, fieldContext.messageResource.fieldMessage.GetMessage(913), data.position);
				chest.Rotation = UnityEngine.Quaternion.Euler(0f, data.rotationY, 0f);
				chest.activateCallback = point => { point.PlayAnimation("open"); fieldContext.sendBuffer.SendDropChestTrade(point.objectId); };
				fieldContext.actionPointManager.dropChests.Add(chest);
			}
		}
	}
}
