/*
 * Wraps a UIScriptChoices in a Load, Init, Update, Release state machine, where each Update call
 * runs one state. Start stores the choices UI and enters Load. The Update state waits for the
 * choices UI's suspend flag and then moves to Release. Release drops the reference and sets the
 * state to Null, so IsFinished reports true.
 */
using UnityEngine;

namespace Briletro
{
	public class ScriptChoicesMenuMain : IScene
	{
		enum StateId
		{
			Null,
			Load,
			Init,
			Update,
			Release,
		}

		StateId			_state;
		UIScriptChoices	_uiScriptChoices;

		public ScriptChoicesMenuMain()
		{
		}

		public void Start(UIScriptChoices uiScriptChoices)
		{
			_uiScriptChoices = uiScriptChoices;
			SetState(StateId.Load);
		}

		public void Destroy()
		{
			Release();
		}

		public void Update()
		{
			switch(_state)
			{
			case StateId.Load:					StateLoad();					break;
			case StateId.Init:					StateInit();					break;
			case StateId.Update:				StateUpdate();					break;
			case StateId.Release:				StateRelease();					break;
			}
		}

		public bool IsFinished()
		{
			return (_state == StateId.Null);
		}

		private void SetState(StateId state)
		{
			_state = state;

			switch(_state)
			{
			case StateId.Load:					Load();							break;
			}
		}

		private void Load()
		{
		}

		private void Init()
		{
			// Each transition takes one Update call, so the suspend flag is first checked on the
			// third call after Start.
			SetState(StateId.Update);
		}

		private void Release()
		{
			if( _uiScriptChoices != null )
			{
				// Only the reference is dropped here; nothing is closed or destroyed on the
				// choices UI itself.
				_uiScriptChoices = null;
			}
		}

		private void StateLoad()
		{
			SetState(StateId.Init);
		}

		private void StateInit()
		{
			Init();
		}

		private void StateUpdate()
		{
			if( _uiScriptChoices.getSuspendFlag() == true )
			{
				BackRootMenu();
			}
		}

		private void StateRelease()
		{
			Release();
			SetState(StateId.Null);
		}

		private void BackRootMenu()
		{
			SetState(StateId.Release);
		}
	}
}
