namespace Briletro
{
	/// <summary>
	/// The script of the present map (scripts/map/&lt;mapId&gt;.lua). A map trigger the player steps
	/// into runs its TriggerIn coroutine with the trigger's id; Update keeps it going and drops
	/// it when it has ended.
	/// </summary>
	public class MapScriptPlayer
	{
		ScriptEventPlayer _scriptEventPlayer = new ScriptEventPlayer(null);
		int _mapId;

		public void Load(int mapId)
		{
			_scriptEventPlayer.Destroy();
			_mapId = mapId;
		}

		public void TriggerInEvent(int triggerId)
		{
			_scriptEventPlayer.StartScript(ScriptEventType.Map, _mapId, ScriptEventTiming.TriggerIn, triggerId, 0);
		}

		public void Update()
		{
			_scriptEventPlayer.Update();
			if (!_scriptEventPlayer.IsRun())
			{
				_scriptEventPlayer.Destroy();
			}
		}

		public bool IsRun()
		{
			return _scriptEventPlayer.IsRun();
		}

		/// <summary>
		/// How the map shows a gimmick; the map script sets no other, so it is as placed.
		/// </summary>
		public VisualOption GetGimmickCondition(int gimmickId)
		{
			return VisualOption.Default;
		}
	}
}
