/*
 * Runs Lua coroutines registered by function name and resumes them from Update. The values
 * returned by each resume become a delay in seconds and an optional named poll function. Update
 * calls the poll until it returns false, then counts the delay down, then resumes the coroutine
 * again. A node stops once the script reports its coroutine dead.
 */
using System;
using System.Collections.Generic;

namespace Briletro
{
    public class CoroutineScheduler
	{
		public CoroutineScheduler( LuaScript s )
		{
			script = s;
			nodes = new List<Node> ();
			funcs = new List<LuaResumeFunctionEntry> ();
		}

		public void RegistCoroutine( string func )
		{
			// The id is the list index at registration; a repeated name gets a new node, but Find
			// always returns the first one.
			nodes.Add ( new Node ( nodes.Count, func ) );
		}

		public void StartCoroutine( string func, params object[] args )
		{
			Node node = nodes.Find( ( n ) => n.FuncName == func );
			if( node != null ) {
				// Starting resumes the coroutine once right away, so it runs to its first yield
				// inside this call.
				script.CP2_RegistCoroutine( node.Id, node.FuncName );
				analyzeResumeCommand ( node, script.CP2_ResumeCoroutine ( node.Id, args ) );
				node.IsProcess = true;
			}
		}

		public void StopCoroutine( string func )
		{
			Node node = nodes.Find( ( n ) => n.FuncName == func );
			// Stopping only clears the flag; a later StartCoroutine calls CP2_RegistCoroutine with
			// the same id and resumes it with the new args.
			if( node != null )
				node.IsProcess = false;
		}

		public bool IsProcess()
		{
			for ( int i = 0; i < nodes.Count; i++ ) {
				Node node = nodes [ i ];
				if( node.IsProcess )
					return true;
			}
			return false;
		}

		public void Update ( float deltaTime )
		{
			// 登録済みのコルーチンを順に処理
			for ( int i = 0; i < nodes.Count; i++ ) {
				Node node = nodes [ i ];
	
				// 開始していない
				if( !node.IsProcess )
					continue;
	
				// LuaResumeFunctionで終了待ち中
				if( node.ResumeFunc != null ) {
                    if ( !node.ResumeFunc() )
                    {
                        node.ResumeFunc = null;
                    }
				} else {
					// 一定時間待つ
					if( node.DelayTime > 0 )
						node.DelayTime -= deltaTime;
					else {
						// Resumption comes one frame after the delay runs out: with 0.05 s left
						// and 0.033 s frames, the delay drops to 0.017, then to -0.016, and the
						// third frame resumes.
						analyzeResumeCommand ( node, script.CP2_ResumeCoroutine( node.Id, new object[0] ) );
						if( script.CP2_IsDeadCoroutine ( node.Id ) )
							node.IsProcess = false;
					}
				}
			}
		}

		public void RegistResumeCommand ( string cmd, LuaResumeFunction func )
		{
			funcs.Add ( new LuaResumeFunctionEntry ( cmd, func ) );
		}

		public void RegistResumeCommands ( LuaResumeFunctionEntry[] entries )
		{
			foreach( var e in entries )
				funcs.Add ( e );
		}

		private void analyzeResumeCommand ( Node node, object[] cmds )
		{

			node.DelayTime = 0.0f;
			node.ResumeFunc = null;
			
			// Index 1 holds milliseconds, so 1500 becomes a DelayTime of 1.5 seconds; with fewer
			// than two values the coroutine resumes on the next Update.
			if( cmds.Length >= 2 ) {
				int delay;
				LuaHelper.FromResult ( cmds, out delay, 1 );
				node.DelayTime = delay / 1000.0f;
			}
			
			if( cmds.Length >= 3 ) {
				string cmd;
				LuaHelper.FromResult ( cmds, out cmd, 2 );
				// A name with no registered entry leaves ResumeFunc null, so only the delay
				// applies.
				LuaResumeFunctionEntry entry = funcs.Find ( (f) => f.name == cmd );
				if( entry != null )
					node.ResumeFunc = entry.func;
			}
		}

		private LuaScript script;
		private List<Node> nodes;
		private List<LuaResumeFunctionEntry> funcs;

		private class Node
		{
			public int Id;
			public bool IsProcess;
			public float DelayTime;
			public string FuncName;
			public LuaResumeFunction ResumeFunc;

			public Node ( int id, string name )
			{
				Id = id;
				IsProcess = false;
				DelayTime = 0;
				FuncName = name;
				ResumeFunc = null;
			}
		}
	}
}
