/*
 * Pairs one Lua state with a CoroutineScheduler and loads script text through ResourceManager.
 * Create must run before the members that use the script or the scheduler, because it builds both.
 * While a load is pending, IsLoading is true, Invoke refuses to call and LoadExecute refuses a
 * second load. The load callback registers the given commands, executes the text, then unloads the
 * resource and clears the pending state.
 */
using System;
using KeraLua;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// CoroutineScheduler looks up this name when a coroutine yields a command string.
	/// </summary>
	public class LuaResumeFunctionEntry
	{
		public string name;
		public LuaResumeFunction func;

		public LuaResumeFunctionEntry ( string name, LuaResumeFunction func )
		{
			this.name = name;
			this.func = func;
		}
	}

	public class ScriptContainer
	{
		private LuaScript script;
		private IResource resource;
		private CoroutineScheduler scheduler;
		
		public bool IsLoading
		{
			get { return resource != null; }
		}

		public void Create ( ScriptContainer parent )
		{
			script = new LuaScript ();
			script.Create ();
			script.LoadCoroutinePackage2 ();
			scheduler = new CoroutineScheduler ( script );
		}

		public void Release ()
		{
			if ( script != null ) {
				script.Destroy ();
				script = null;
			}
			ResourceManager.UnloadImmidiate ( resource );
			resource = null;
		}

		public void Update( float deltaTime )
		{
			scheduler.Update ( deltaTime );
		}

		public bool LoadExecute( string fileName, LuaNativeFunctionEntry[] commands )
		{
			// Only one load runs at a time; a second call returns false without starting anything.
			if( resource != null )
				return false;
			
			// A fileName of "intro" loads "scripts/intro.lua". The commands are registered just
			// before the text runs, so the script can call them at top level.
			resource = ResourceManager.Load ( "scripts/" + fileName + ".lua",
				( object param, UnityEngine.Object res, Result result ) => {
					if ( result.GetCode () == ResultCode.Success ) {
						AddCommands ( commands );
						script.ExecuteString ( resource.GetResource () );
						ResourceManager.UnloadImmidiate ( resource );
						resource = null;
					}
				});

			return true;
		}

		public void AddCommands ( LuaNativeFunctionEntry[] commands )
		{
			script.SetRegister ( commands );
		}
		
		public void AddCommands ( LuaNativeFunctionEntry[][] commands )
		{
			// A null outer array is ignored; otherwise each inner array is registered in order.
			if ( commands == null )
				return;
			
			for( int i=0; i<commands.Length; i++ ) {
				script.SetRegister ( commands [ i ] );
			}
		}

		public bool Invoke( string func )
		{
			// Returns false while loading, so callers can retry after the script text has run.
			if( !IsLoading ) {
				script.ExecuteGlobalFunction ( func, new object[0] );
				return true;
			}
			return false;
		}

		public bool Invoke( string func, params object[] args )
		{
			if( !IsLoading ) {
				script.ExecuteGlobalFunction ( func, args );
				return true;
			}
			return false;
		}

		public void RegistCoroutine( string func )
		{
			scheduler.RegistCoroutine ( func );
		}

		public void StartCoroutine( string func, params object[] args )
		{
			scheduler.StartCoroutine ( func, args );
		}
		
		public void StopCoroutine( string func )
		{
			scheduler.StopCoroutine ( func );
		}

		public void RegistResumeCommand( string cmd, LuaResumeFunction func )
		{
			scheduler.RegistResumeCommand ( cmd, func );
		}

		public bool IsProcess()
		{
			return scheduler.IsProcess ();
		}
	}
}
