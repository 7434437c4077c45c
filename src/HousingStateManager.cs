using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// The room editor's state machine. ChangeState asks for a state; on the next Update the
	/// current state finishes, the new one initializes, and it is updated from then on. Finish
	/// ends the editor (IsFinished).
	/// </summary>
	public class HousingStateManager
	{
		public enum EditStateId
		{
			None,
			Idle,
			SelectUseBlock,
			WalkThrow,
			ChangeModeToEditMode,
			ChangeModeToWalkthrowMode,
			SaveRoom,
			Finish,
		}

		HousingGeneralParameter _param;
		Dictionary<EditStateId, EditState> _states = new Dictionary<EditStateId, EditState>();
		EditStateId _currentId = EditStateId.None;
		EditStateId _nextId = EditStateId.None;
		EditState _current;

		public HousingStateManager(HousingGeneralParameter param)
		{
			_param = param;
		}

		public void AddState(EditStateId id, EditState state)
		{
			_states[id] = state;
		}

		public EditStateId GetStateId()
		{
			return _currentId;
		}

		public bool IsFinished()
		{
			return _currentId == EditStateId.Finish;
		}

		public void ChangeState(EditStateId id)
		{
			_nextId = id;
		}

		/// <summary>
		/// The player picked a cell: the current state takes it.
		/// </summary>
		public void SelectGrid(HousingGridPosition pos)
		{
			if (_current != null)
			{
				_current.SelectGrid(pos);
			}
		}

		public void Update()
		{
			if (_nextId != EditStateId.None)
			{
				EditStateId id = _nextId;
				_nextId = EditStateId.None;
				if (_current != null)
				{
					_current.FinishState();
				}
				_currentId = id;
				_states.TryGetValue(id, out _current);
				if (_current != null)
				{
					_current.InitializeState();
				}
			}
			if (_current != null)
			{
				_current.Update();
			}
		}
	}
}
