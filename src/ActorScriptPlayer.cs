/*
 * Runs one actor's script through a small state machine. Start records the character's network id
 * and script id and marks Load. The next Update asks the shared ScriptEventPlayer to start the
 * actor-activate script, and later Updates advance that player until it stops running. At that
 * point Destroy resets the state to Non and destroys the player.
 */
using UnityEngine;
using CidLib.Define;
using MathUtil;

namespace Briletro {
	public class ActorScriptPlayer {
		private enum ExecuteStateParameter {
			Non,
			Load,
			Run,
		};
		
		private ScriptEventPlayer scriptEventPlayer;
		
		private int scriptId = -1;
		private int actorId = -1;
		
		private ExecuteStateParameter state;
		
		public ActorScriptPlayer(ScriptEventPlayer scriptEventPlayer) {
			this.scriptEventPlayer = scriptEventPlayer;
		}
		
		public void Start(Character character) {
			actorId = character.NetworkId;
			scriptId = character.scriptId;
			state = ExecuteStateParameter.Load;
		}
		
		/// <summary>
		/// The early return on Non makes a repeat call do nothing, so the event player is destroyed
		/// at most once per Start.
		/// </summary>
		public void Destroy() {
			if (state == ExecuteStateParameter.Non) {
				return;
			}
			
			state = ExecuteStateParameter.Non;
			
			this.scriptEventPlayer.Destroy();
		}
		
		public void Update() {
			switch(state) {
			case ExecuteStateParameter.Load:		UpdateLoad();		break;
			case ExecuteStateParameter.Run:			UpdateRun();		break;
			}
		}
		
		public bool IsRun() {
			return (state != ExecuteStateParameter.Non);
		}
		
		public int GetActorId() {
			return actorId;
		}
		
		
		private void UpdateLoad() {
			scriptEventPlayer.StartScript(ScriptEventType.Actor, scriptId, ScriptEventTiming.ActorActivate, actorId, 0);
			
			state = ExecuteStateParameter.Run;
		}
		
		private void UpdateRun() {
			
			scriptEventPlayer.Update();
			
			if (!scriptEventPlayer.IsRun()) {
				Destroy();
			}
		}
		
		/// <summary>
		/// A script id of 0 sends no approach event. The actorId and scriptId parameters shadow the
		/// fields of the same name.
		/// </summary>
		public void ApproachEvent(int actorId, int scriptId) {
			if (scriptId == 0) {
				return;
			}
			scriptEventPlayer.ExecuteActorEvent(scriptId, ScriptEventTiming.ActorApproach, actorId, 0);
		}
		
		public bool IsActivate(int actorId, int scriptId) {
			return scriptEventPlayer.CheckExecuteActorEvent(scriptId, ScriptEventTiming.ActorActivate, actorId, 0);
		}
	}
}
