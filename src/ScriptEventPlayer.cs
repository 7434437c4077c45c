namespace Briletro
{
	/// <summary>
	/// Runs one script event at a time. The script of a type and id is the Lua file
	/// scripts/&lt;type&gt;/&lt;id&gt;.lua; the event is its coroutine named after the timing, called with
	/// the actor (or trigger) id and a parameter. StartScript loads the file; Update starts the
	/// coroutine once it has loaded, and the script manager runs it from then on. IsRun is true
	/// until the coroutine has ended; Destroy drops the script.
	/// Which scripts have an event for a timing is read from the script master given (none: no
	/// actor event is offered).
	/// </summary>
	public class ScriptEventPlayer
	{
		MasterScriptEventData _masterScriptEventData;
		ScriptContainer _container;
		string _functionName;
		object[] _args;
		bool _started;

		public ScriptEventPlayer(MasterScriptEventData masterScriptEventData)
		{
			_masterScriptEventData = masterScriptEventData;
		}

		public static string GetScriptFileName(ScriptEventType type, int scriptId)
		{
			return type.ToString().ToLowerInvariant() + "/" + scriptId;
		}

		/// <summary>
		/// Drops a script still running and loads the new one.
		/// </summary>
		public void StartScript(ScriptEventType type, int scriptId, ScriptEventTiming timing, int actorId, int param)
		{
			Destroy();
			_container = ScriptManager.GetContainer();
			_functionName = timing.ToString();
			_args = new object[] { actorId, param };
			_started = false;
			_container.RegistCoroutine(_functionName);
			_container.LoadExecute(GetScriptFileName(type, scriptId), FieldScriptCommands.Commands);	// screens: the field's commands
		}

		public void Update()
		{
			if (_container != null && !_started && !_container.IsLoading)
			{
				_started = true;
				_container.StartCoroutine(_functionName, _args);
			}
		}

		public bool IsRun()
		{
			return _container != null && (!_started || _container.IsProcess());
		}

		public void Destroy()
		{
			if (_container != null)
			{
				ScriptManager.ReleaseContainer(_container);
				_container = null;
			}
		}

		/// <summary>
		/// Starts the actor script's event for timing when the script has one.
		/// </summary>
		public void ExecuteActorEvent(int scriptId, ScriptEventTiming timing, int actorId, int param)
		{
			if (CheckExecuteActorEvent(scriptId, timing, actorId, param))
			{
				StartScript(ScriptEventType.Actor, scriptId, timing, actorId, param);
			}
		}

		public bool CheckExecuteActorEvent(int scriptId, ScriptEventTiming timing, int actorId, int param)
		{
			if (_masterScriptEventData == null)
			{
				return false;
			}
			return CheckExecuteScriptEvent(_masterScriptEventData.GetById(scriptId), scriptId, timing, actorId, param);
		}

		/// <summary>
		/// True when the script's record (null: none) has an event for timing.
		/// </summary>
		public bool CheckExecuteScriptEvent(ScriptEventData scriptEventData, int scriptId, ScriptEventTiming timing, int actorId, int param)
		{
			return scriptEventData != null && scriptEventData.HasTiming(timing);
		}
	}
}
