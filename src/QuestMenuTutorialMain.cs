/*
 * Runs the tutorial as a state machine that advances only when Update is polled. Start stores the
 * input and context and begins loading. Later ticks wait for the context to be ready, then apply
 * and start it, then update it until it finishes. Finally they destroy the context, re-enable
 * character input and return to Null.
 */
using UnityEngine;

namespace Briletro {
	//----------------------------------------
	// 1.クエストメニューチュートリアル.
	//----------------------------------------
	public class QuestMenuTutorialMain : IScene {
		enum StateId {
			Null,
			Load,
			Init,
			Update,
			Release,
		}
		StateId _state;
		
		CharacterInput 				_characterInput;
		QuestMenuTutorialContext	_tutorialContext;

		//-------------------------------------------
		public void Start( CharacterInput characterInput, QuestMenuTutorialContext tutorialContext )
		{
			// コンテキスト.
			_characterInput		= characterInput;
			_tutorialContext	= tutorialContext;;
			SetState( StateId.Load );
		}
		//-------------------------------------------
		public void Destroy()
		{
			// Calls Release whatever the current state is, so the context is destroyed and input
			// re-enabled even mid-tutorial.
			Release();
		}
		
		//-------------------------------------------
		public void Update()
		{
			switch( _state )
			{
			case StateId.Load:		StateLoad();	break;
			case StateId.Init:		StateInit();	break;
			case StateId.Update:	StateUpdate();	break;
			case StateId.Release:	StateRelease();	break;
			}
		}

		//-------------------------------------------
		public bool IsFinished()
		{
			// _state defaults to Null, so this also returns true before Start has been called.
			return (_state == StateId.Null);	
		}
		//-------------------------------------------
		public QuestMenuTutorialContext GetContext()
		{
			return _tutorialContext;
		}

		

		//===========================================.
		private void SetState( StateId state )
		{
			_state = state;
			// Only Load has an entry action here; every other state's work runs on the next Update
			// tick.
			switch( state )
			{
			case StateId.Load:
				Load();
				break;
			}
		}
		//-------------------------------------------.
		private void Load()
		{
			_tutorialContext.Load();
		}
		//-------------------------------------------.
		private void Init()
		{
			_tutorialContext.Apply();
			_tutorialContext.Start();
		}
		//-------------------------------------------.
		private void Release()
		{
			_tutorialContext.Destroy();
			_characterInput.SetEnabled(true);
		}

		//===========================================.
		private void StateLoad()
		{
			if( !_tutorialContext.IsReady() )		return;
			SetState( StateId.Init );
		}
		//-------------------------------------------.
		private void StateInit()
		{
			// This runs one tick after StateLoad saw the context ready, and only once, because the
			// state moves straight on to Update.
			Init();
			SetState( StateId.Update );
		}
		//-------------------------------------------.
		private void StateUpdate()
		{
			_tutorialContext.Update();
			
			if( _tutorialContext.IsFinished() ) {
				SetState( StateId.Release );
			}
		}
		//-------------------------------------------.
		private void StateRelease()
		{
			Release();
			SetState( StateId.Null );
		}
	}
}
