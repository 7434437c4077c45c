namespace Briletro
{
	/// <summary>
	/// The stay in a room of a house (FieldState.HousingEditMode). It waits for the room that the
	/// server sends (HousingManager: CanApply, StartApply, Apply, then LoadUpdate until IsReady),
	/// then makes its portals, puts the player where it comes in, and runs the room editor's states
	/// (HousingStateManager) on it with the housing menu: walking
	/// through the room, or, when the room was entered for editing, placing pieces and saving. A
	/// room change asked of the field (MapChangeForHousingRoom) sends the enter-room request and
	/// waits for the room again. Leaving the house (the Finish state) ends the housing and the mode.
	/// </summary>
	public class HousingEditMain : IScene
	{
		enum Phase
		{
			Load,
			Run,
		}

		FieldMain _field;
		FieldContext _context;
		MasterDatas _masterDatas;
		LegacyUICreator _uiCreator;
		Phase _phase;
		bool _applied;
		bool _finished;
		UIFieldMiniMapNameFrame _placeName = new UIFieldMiniMapNameFrame();
		LegacyUIHousingMenu _menu;
		HousingGeneralParameter _param;
		HousingStateManager _stateManager;
		ItemMstIdWithStackParameter[] _housingItems = new ItemMstIdWithStackParameter[0];

		public void Start(FieldMain field, FieldContext context, MasterDatas masterDatas, LegacyUICreator uiCreator)
		{
			_field = field;
			_context = context;
			_masterDatas = masterDatas;
			_uiCreator = uiCreator;
			_phase = Phase.Load;
		}

		public HousingStateManager GetStateManager()
		{
			return _stateManager;
		}

		public void Update()
		{
			HousingManager housingManager = _context.housingManager;
			if (_field.mapChangeRequest == FieldMain.MapChangeRequest.HousingRoom)
			{
				_field.mapChangeRequest = FieldMain.MapChangeRequest.None;
				_context.sendBuffer.Send(new TryEnterHouseRoomReq
				{
					CharacterId = _field.mapChangeHousingCharacterId,
					RoomId = _field.mapChangeHousingRoomId,
					PortalId = _field.mapChangeHousingPortalId,
				});
				DestroyEditor();
				_applied = false;
				_phase = Phase.Load;
			}

			switch (_phase)
			{
			case Phase.Load:
				if (housingManager.CanApply())
				{
					housingManager.StartApply();
					housingManager.Apply(_placeName, _masterDatas);
					_applied = true;
				}
				if (_applied && housingManager.IsActive())
				{
					housingManager.LoadUpdate();
					if (housingManager.IsReady())
					{
						// The room's portals, and the player where it comes in.
						housingManager.CreateRoomGimmicks(_field, _masterDatas);
						Character leader = _field.GetLeaderCharacter();
						if (leader != null)
						{
							housingManager.SetEnterRoomPosition(leader);
						}
						CreateEditor(housingManager);
						_phase = Phase.Run;
					}
				}
				break;
			case Phase.Run:
				housingManager.LoadUpdate();
				_menu.Update();
				HousingGridPosition pos;
				if (_menu.TakeTappedGrid(new HousingGridPosition(_param.housingData.roomSize), out pos))
				{
					_stateManager.SelectGrid(pos);
				}
				_stateManager.Update();
				_menu.buttons.ClearPushedFlags();
				if (_stateManager.IsFinished())
				{
					// 退室: the house is left, the field walks again.
					DestroyEditor();
					housingManager.EndHousing();
					_finished = true;
				}
				break;
			}
		}

		void CreateEditor(HousingManager housingManager)
		{
			HousingData data = housingManager.GetHousingData();
			_menu = new LegacyUIHousingMenu();
			_menu.CreateObjects(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.UIFIELDMENU), _uiCreator);
			_menu.SetRoomName(_placeName.placeName);

			_param = new HousingGeneralParameter();
			_param.housingManager = housingManager;
			_param.housingData = data;
			_param.field = _field;
			_param.roomController = data.roomController;
			_param.character = _field.GetLeaderCharacter();
			_param.editCollider = new UnityEngine.GameObject("HousingEditCollider");
			_param.housingMenu = _menu;
			_param.gesture = new LegacyUICharacterLoadAndGesture();
			_param.aHousingInventoryItem = _housingItems;

			_stateManager = new HousingStateManager(_param);
			_stateManager.AddState(HousingStateManager.EditStateId.Idle, new StateIdle(_stateManager, _param));
			_stateManager.AddState(HousingStateManager.EditStateId.SelectUseBlock, new StateSelectUseBlock(_stateManager, _param));
			_stateManager.AddState(HousingStateManager.EditStateId.ChangeModeToEditMode, new StateChangeModeToEditMode(_stateManager, _param));
			_stateManager.AddState(HousingStateManager.EditStateId.ChangeModeToWalkthrowMode, new StateChangeModeToWalkthrowMode(_stateManager, _param));
			_stateManager.AddState(HousingStateManager.EditStateId.SaveRoom, new StateSaveRoom(_stateManager, _param));
			_stateManager.AddState(HousingStateManager.EditStateId.WalkThrow, new StateWalkThrow(_stateManager, _param));
			_stateManager.ChangeState(housingManager.IsEditMode() ? HousingStateManager.EditStateId.Idle : HousingStateManager.EditStateId.WalkThrow);
		}

		void DestroyEditor()
		{
			if (_stateManager != null)
			{
				_context.housingManager.DestroyRoomGimmicks(_field);
			}
			if (_menu != null)
			{
				_menu.Destroy();
				_menu = null;
			}
			if (_param != null)
			{
				UnityEngine.Object.Destroy(_param.editCollider);
				_param = null;
			}
			_stateManager = null;
		}

		/// <summary>
		/// The housing pieces the player holds, for the block list.
		/// </summary>
		public void OnRecvHousingItemListEvent(HousingItemListEvent packet)
		{
			_housingItems = packet.HousingItemList ?? new ItemMstIdWithStackParameter[0];
			if (_param != null)
			{
				_param.aHousingInventoryItem = _housingItems;
			}
		}

		public void OnRecvHousingFixEditRoomEvent(HousingFixEditRoomEvent packet)
		{
			if (_param != null)
			{
				_param.fixEditRoomReply = packet;
			}
		}

		public bool IsFinished()
		{
			return _finished;
		}

		public void Destroy()
		{
			DestroyEditor();
		}
	}
}
