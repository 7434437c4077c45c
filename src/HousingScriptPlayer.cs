/*
 * Runs one housing script for an actor through three states. Start records the actor's network id
 * and script id and sets Load. The next Update starts that script with the activate timing and
 * moves to Run. Later Updates advance the script event player until it stops running, and then
 * destroy it. Approach events and activation checks go straight to the same player.
 */
namespace Briletro
{
	public class HousingScriptPlayer
	{
		private ScriptEventPlayer scriptEventPlayer;
		private ExecuteStateParameter state;
		private int scriptId = -1;
		private int actorId = -1;

		public HousingScriptPlayer(ScriptEventPlayer inScriptEventPlayer)
		{
			this.scriptEventPlayer = inScriptEventPlayer;
		}

		public void Start(Character character)
		{
			this.actorId = character.NetworkId;
			this.scriptId = character.scriptId;
			this.state = ExecuteStateParameter.Load;
		}

		public void Destroy()
		{
			// Repeat calls do nothing, so the shared script event player is destroyed at most once
			// per run.
			if (this.state == ExecuteStateParameter.None)
			{
				return;
			}
			this.state = ExecuteStateParameter.None;

			this.scriptEventPlayer.Destroy();
		}

		public void Update()
		{
			switch (this.state)
			{
				case ExecuteStateParameter.Load:
					this.UpdateLoad();
					break;
				case ExecuteStateParameter.Run:
					this.UpdateRun();
					break;
			}
		}

		public bool IsRun()
		{
			return this.state != ExecuteStateParameter.None;
		}

		public int GetActorId()
		{
			return this.actorId;
		}

		private void UpdateLoad()
		{
			scriptEventPlayer.StartScript( ScriptEventType.Housing, this.scriptId, ScriptEventTiming.ActorActivate, this.actorId, 0);
			this.state = ExecuteStateParameter.Run;
		}

		private void UpdateRun()
		{
			this.scriptEventPlayer.Update();
			if ( this.scriptEventPlayer.IsRun() == false )
			{
				this.Destroy();
			}
		}

		public void ApproachEvent(int actorId, int scriptId)
		{
			// A script id of zero means the actor has no approach script, so nothing runs.
			if (scriptId == 0)
			{
				return;
			}
			this.scriptEventPlayer.ExecuteActorEvent(scriptId, ScriptEventTiming.ActorApproach, actorId,0);
		}

		public bool IsActivate(MasterScriptEventData masterScriptEventData,int actorId, int scriptId)
		{
			return this.scriptEventPlayer.CheckExecuteScriptEvent(masterScriptEventData.GetById(scriptId), scriptId, ScriptEventTiming.ActorActivate, actorId,0);
		}

		private enum ExecuteStateParameter
		{
			None,
			Load,
			Run,
		}

	}

}
